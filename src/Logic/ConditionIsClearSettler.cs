/*
 * Condition that is true only when the character's own settler is the one holding the farmshed's
 * clear slot. InstructionFarmshedSetClearSettler fills the slot and InstructionFarmshedClearField
 * empties it.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Extensions;
using ElleLia.VF.Settlement.Logic;
using GameCreator.Runtime.Common;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic
{
    [Serializable]
    [Version(1, 0, 2)]
    [Title("Is Clear Settler")]
    [Category("EVVOVO/Farmshed/Is Clear Settler")]
    [Image(typeof(IconVector3), ColorTheme.Type.TextLight)]

    public class ConditionIsClearSettler : ObjectContainerCondition<IWorkplaceAiManager>
    {
        protected override string Summary => $"Is {_character} Clear Settler";

        protected override bool Result(Args p_args, IObjectContainer p_container, IWorkplaceAiManager p_manager)
        {
            if (p_manager?.Workplace is not FarmshedObjectManager farmshed)
            {
                return false;
            }

            // While another settler holds the slot, this is false for every other worker of the
            // same farmshed.
            return farmshed.FieldsController.ClearSettler == p_manager.Settler;
        }
    }
}
