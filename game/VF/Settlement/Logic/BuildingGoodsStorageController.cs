using System;
using System.Linq;
using ElleLia.Core.Architecture.Data;

namespace ElleLia.VF.Settlement.Logic
{
    /// <summary>
    /// Tells whether a building's goods need carrying to storage; the building decides through
    /// <see cref="OnGetNeedToStore"/>.
    /// </summary>
    public class BuildingGoodsStorageController
    {
        /// <summary>
        /// The arguments name the building it serves; the answer comes from the handlers alone, so none is kept
        /// (the third is null from every caller).
        /// </summary>
        public BuildingGoodsStorageController(IObjectContainer p_container, IBuildingChestable p_building, object p_unknown, WorkplaceSettlersController p_settlers)
        {
        }

        public event Func<bool> OnGetNeedToStore;

        /// <summary>
        /// True when any handler says the goods need storing.
        /// </summary>
        public bool NeedToStore =>
            OnGetNeedToStore != null
            && OnGetNeedToStore.GetInvocationList().Any(p_handler => ((Func<bool>)p_handler)());

        public void Dispose()
        {
            OnGetNeedToStore = null;
        }
    }
}
