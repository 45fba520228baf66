/*
 * Runs one step of a field's current agricultural stage for the settler working at a farmshed. The
 * character's workplace AI manager supplies the farmshed, the game object read from _field is
 * mapped to its field record, and the settler's order supplies the scheme. The field's current
 * state controller decides whether the order may interact. If it may, a tool is picked from the
 * farmshed's tools and the controller performs the interaction.
 */
namespace ElleLia.VF.Agriculture.Logic
{
    using System.Threading.Tasks;
    using ElleLia.Core.Extensions;
    using ElleLia.VF.Items.Data;
    using ElleLia.VF.Settlement.Logic;
    using GameCreator.Runtime.Characters;
    using GameCreator.Runtime.Common;
    using GameCreator.Runtime.VisualScripting;
    using UnityEngine;

    [Title("Farmshed Execute Field Stage From Order")]
    [Category("EVVOVO/Farmshed/Farmshed Execute Field Stage From Order")]
    [Image(typeof(IconVector3), ColorTheme.Type.Purple)]
    [Version(1, 0, 2)]
    [System.Serializable]
    public class InstructionFarmshedExecuteFieldStage : Instruction
    {
        [SerializeField]
        [HideInInspector]
        protected PropertyGetGameObject _character = GetGameObjectSelf.Create();
        [SerializeField]
        protected PropertySetGameObject _field = new();
        [SerializeField]
        protected ItemCategorySO _requiredToolCategory;

        public override string Title => "Farmshed Execute Field Stage From Order";

        protected override Task Run(Args p_args)
        {
            var container = this._character.GetContainer(p_args);

            var aiManager = container.GetElement<IWorkplaceAiManager>();

            // A character without a workplace AI manager, or one whose workplace is not a
            // farmshed, stops here and nothing changes.
            if (aiManager?.Workplace is not FarmshedObjectManager farmshedManager)
            {
                return DefaultResult;
            }

            GameObject gameObject = this._field.Get(p_args);
            var field = farmshedManager.FieldsController.GetField(gameObject);

            var order = farmshedManager.OrdersController.GetOrder(aiManager.Settler);

            var objectContainer = aiManager.Container;
            var stateController = field.CurrentController;

            if (!stateController.CanInteract(order))
            {
                return DefaultResult;
            }

            // In the sowed state, the field's current scheme is set to the order's scheme before
            // the interaction runs.
            if (stateController is AgricultureSowedController)
            {
                field.SetCurrentScheme(order.Scheme);
            }

            // The durability reduction from the current stage's definition and the required tool
            // category together choose the best tool in the farmshed.
            var maxDurabilityReduction = stateController.Definition.ToolDurabilityReduction;
            var tool = farmshedManager.ToolsController.GetBestTool(this._requiredToolCategory, maxDurabilityReduction);

            // The interaction gets the AI manager's container, not the container read from
            // _character, plus the order's scheme and the chosen tool.
            stateController.Interact(objectContainer, order.Scheme, tool);

            return DefaultResult;
        }
    }
}
