/*
 * Declares the farmshed building manager. It joins building, chest, workplace, settler,
 * efficiency, tool and goods-storage contracts with controllers for its fields and its orders.
 * OnDisposed passes the manager itself to subscribers.
 */
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Settlement.Logic;
using System;

namespace ElleLia.VF.Agriculture.Logic
{
    public interface IFarmshedObjectManager : IBuildingObjectManager<FarmshedConfigSO>, IConstructionImplementer, IBuildingChestable, IWorkplaceBuilingManager, IWorkplaceSettlersControllable, IWorkplaceEfficiencyControllable, IWorkplaceToolsControllable, IBuildingGoodsStorageControllable
    {
        FarmshedFieldsController FieldsController { get; }
        FarmshedOrdersController OrdersController { get; }

        event Action<IFarmshedObjectManager> OnDisposed;
    }
}
