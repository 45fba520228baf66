/*
 * Instruction that makes the character clear one spoiled field of its farmshed. Afterwards it
 * gives up the farmshed's clear slot once no fields are left to clear. The field object is mapped
 * to the farmshed's field manager. Only when that field's active controller is a spoiled
 * controller does the character interact with it, using the best tool the farmshed picks for the
 * required category and the definition's durability cost. The field's scheme is then reset to
 * none.
 */
using System;
using System.Threading.Tasks;
using ElleLia.Core.Extensions;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Settlement.Logic;
using GameCreator.Runtime.Characters;
using GameCreator.Runtime.Common;
using GameCreator.Runtime.VisualScripting;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic
{
    [Serializable]
    [Version(1, 0, 2)]
    [Title("Farmshed Clear Field")]
    [Category("EVVOVO/Farmshed/Farmshed Clear Field")]
    [Image(typeof(IconVector3), ColorTheme.Type.TextLight)]
    public class InstructionFarmshedClearField : Instruction
    {
        [SerializeField] protected PropertyGetGameObject _character = GetGameObjectPlayer.Create();
        [SerializeField] protected PropertyGetGameObject _field = new();
        /// <summary>
        /// Tool category passed to the tool lookup, together with the durability reduction taken
        /// from the spoiled controller's definition.
        /// </summary>
        [SerializeField] protected ItemCategorySO _requiredToolCategory;

        public override string Title => $"Farmshed {_character} Clear Field";

        protected override Task Run(Args p_args)
        {
            var container = _character.GetContainer(p_args);

            if (container.GetElement<IWorkplaceAiManager>(false)?.Workplace is not FarmshedObjectManager farmshed) return DefaultResult;

            var field = _field.Get(p_args);
            var fieldManager = farmshed.FieldsController.GetField(field);

            if (fieldManager?.CurrentController is AgricultureSpoiledController spoiledController)
            {
                int toolDurabilityReduction = spoiledController.Definition.ToolDurabilityReduction;

                ToolItem bestTool = farmshed.ToolsController.GetBestTool(_requiredToolCategory, toolDurabilityReduction);

                spoiledController.Interact(container, null, bestTool);
                fieldManager.SetCurrentScheme(null);
            }

            // Checked even when the field was not found or not spoiled, so the claim is still
            // released once clearing is done.
            if (farmshed.FieldsController.GetFieldsToClearCount() <= 0)
            {
                farmshed.FieldsController.ClearSettler = null;
            }

            return DefaultResult;
        }
    }
}
