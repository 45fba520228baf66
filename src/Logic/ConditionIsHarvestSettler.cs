/*
 * Condition that is true only when the character's own settler holds the farmshed's harvest slot.
 * InstructionFarmshedHarvestField empties the slot once no fields remain to harvest.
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
    [Title("Is Harvest Settler")]
    [Category("EVVOVO/Farmshed/Is Harvest Settler")]
    [Image(typeof(IconVector3), ColorTheme.Type.TextLight)]

    public class ConditionIsHarvestSettler : ObjectContainerCondition<IWorkplaceAiManager>
    {
        protected override string Summary => $"Is Harvest Settler {_character}";

        protected override bool Result(Args p_args, IObjectContainer p_container, IWorkplaceAiManager p_manager)
        {
            if (p_manager?.Workplace is not FarmshedObjectManager farmshed)
            {
                return false;
            }

            // While another settler holds the slot, this is false for every other worker of the
            // same farmshed.
            return farmshed.FieldsController.HarvestSettler == p_manager.Settler;
        }
    }
}
