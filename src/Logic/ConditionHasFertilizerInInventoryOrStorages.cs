/*
 * Condition that is true when the container's inventory-or-storages lookup finds an item of type
 * FertilizerItem. The lookup returns null when nothing matches, which makes the result false.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Extensions;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Settlement.Logic;
using GameCreator.Runtime.Common;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic
{
    [Serializable]
    [Version(1, 0, 2)]
    [Title("Has Fertilizer In Inventory Or Storages")]
    [Category("EVVOVO/Farmshed/Has Fertilizer In Inventory Or Storages")]
    [Image(typeof(IconVector3), ColorTheme.Type.TextLight)]
    public class ConditionHasFertilizerInInventoryOrStorages : ObjectContainerCondition<IAgricultureAiManager>
    {
        protected override string Summary => "Has Fertilizer In Inventory Or Storages";

        protected override bool Result(Args p_args, IObjectContainer p_container, IAgricultureAiManager p_manager)
        {
            // Only whether an item was found matters; the item itself is not kept.
            return p_container.GetItemOfTypeFromInventoryOrStorages<FertilizerItem>() != null;
        }
    }
}
