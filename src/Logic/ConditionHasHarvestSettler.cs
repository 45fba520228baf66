/*
 * Condition that tells whether any settler currently holds the farmshed's harvest slot, whoever it
 * is. InstructionFarmshedHarvestField empties that slot once no fields remain to harvest, and from
 * then on this condition is false.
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
    [Title("Has Harvest Settler")]
    [Category("EVVOVO/Farmshed/Has Harvest Settler")]
    [Image(typeof(IconVector3), ColorTheme.Type.TextLight)]
    
    public class ConditionHasHarvestSettler : ObjectContainerCondition<IWorkplaceAiManager>
    {
        protected override string Summary => $"Has Harvest Settler {_character}";

        protected override bool Result(Args p_args, IObjectContainer p_container, IWorkplaceAiManager p_manager)
        {
            if (p_manager?.Workplace is not FarmshedObjectManager farmshed)
            {
                return false;
            }

            return farmshed.FieldsController.HarvestSettler != null;
        }
    }
}
