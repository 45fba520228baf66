/*
 * Publishes three bool flags describing the work waiting at the character's farmshed, for
 * visual-script conditions to branch on. Field counts come from the fields controller and the
 * order count from the orders controller, and each flag is true when its count is above zero. When
 * the character has no farmshed workplace, no flag is written and each keeps its previous value.
 */
namespace ElleLia.VF.Agriculture.Logic
{
    using System;
    using System.Threading.Tasks;
    using ElleLia.Core.Extensions;
    using ElleLia.VF.Settlement.Logic;
    using GameCreator.Runtime.Characters;
    using GameCreator.Runtime.Common;
    using GameCreator.Runtime.Variables;
    using GameCreator.Runtime.VisualScripting;
    using UnityEngine;

    [Title("Farmshed Update Informations")]
    [Category("EVVOVO/Farmshed/Farmshed Update Informations")]
    [Image(typeof(IconVector3), ColorTheme.Type.Purple)]
    [Version(1, 0, 2)]
    [System.Serializable]
    public class InstructionFarmshedUpdateInformation : Instruction
    {
        [SerializeField]
        protected PropertyGetGameObject _character = GetGameObjectPlayer.Create();
        [SerializeField]
        protected PropertySetBool _hasFieldsToSow = SetBoolGlobalName.Create;
        [SerializeField]
        protected PropertySetBool _hasFieldsToHarvest = SetBoolGlobalName.Create;
        [SerializeField]
        protected PropertySetBool _hasFieldsToClear = SetBoolGlobalName.Create;

        public override string Title => $"Update {this._character} information about Farmshed work";

        protected override Task Run(Args p_args)
        {
            var container = this._character.GetContainer(p_args);

            var aiManager = container.GetElement<IWorkplaceAiManager>();

            if (aiManager?.Workplace is not FarmshedObjectManager farmshedManager)
            {
                return DefaultResult;
            }

            FieldsInformation fieldInfo = farmshedManager.FieldsController.GetFieldsInformation();
            var ordersAmount = farmshedManager.OrdersController.GetTotalOrdersAmount();

            // The sow flag is driven by the total number of orders, not by a field count. For
            // example, 3 orders and 0 growing fields set it true and the harvest flag false.
            this._hasFieldsToSow.Set(ordersAmount > 0, p_args);
            // Growing fields signal harvest work and spoiled fields signal clearing work.
            this._hasFieldsToHarvest.Set(fieldInfo.GrowthAmount > 0, p_args);
            this._hasFieldsToClear.Set(fieldInfo.SpoiledAmount > 0, p_args);

            return DefaultResult;
        }
    }
}
