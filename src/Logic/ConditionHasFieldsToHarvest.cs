/*
 * Condition that is true when the character's farmshed reports at least one field ready to
 * harvest. A missing manager, or a workplace that is not a farmshed, gives false.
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
    [Title("Has Fields To Harvest")]
    [Category("EVVOVO/Farmshed/Has Fields To Harvest")]
    [Image(typeof(IconVector3), ColorTheme.Type.TextLight)]
    public class ConditionHasFieldsToHarvest : ObjectContainerCondition<IWorkplaceAiManager>
    {
        protected override string Summary => "Has Fields To Harvest";

        protected override bool Result(Args p_args, IObjectContainer p_container, IWorkplaceAiManager p_manager)
        {
            if (p_manager?.Workplace is not FarmshedObjectManager farmshed)
            {
                return false;
            }

            // A count of zero means there is nothing to harvest, so the result is false.
            return farmshed.FieldsController.GetFieldsToHarvestCount() > 0;
        }
    }
}
