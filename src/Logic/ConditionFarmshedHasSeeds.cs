/*
 * Condition that checks whether the character's inventory holds the seed named by its settler's
 * current farmshed order. The farmshed and the order are resolved first, and the order's scheme
 * supplies the seed scheme. Without a farmshed workplace or an order, the result is false.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Extensions;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Settlement.Logic;
using GameCreator.Runtime.Common;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic
{
    [Serializable]
    [Version(1, 0, 2)]
    [Title("Farmshed Has Seeds")]
    [Category("EVVOVO/Farmshed/Farmshed Has Seeds")]
    [Image(typeof(IconVector3), ColorTheme.Type.TextLight)]
    public class ConditionFarmshedHasSeeds : ObjectContainerCondition<IWorkplaceAiManager>
    {
        protected override string Summary => $"Has {_character} Seeds";

        protected override bool Result(Args p_args, IObjectContainer p_container, IWorkplaceAiManager p_manager)
        {

            if (p_manager?.Workplace is not FarmshedObjectManager farmshed)
            {
                return false;
            }

            FarmshedOrderController order = farmshed.OrdersController.GetOrder(p_manager.Settler);

            if (order == null)
            {
                return false;
            }

            IInventoryObjectManager inventory = p_container.GetElement<IInventoryObjectManager>(true);

            var seedScheme = order.Scheme.SeedScheme;

            // A required count of 1 means a single matching seed is enough.
            return inventory.HasItem(seedScheme, "", 1);
        }
    }
}
