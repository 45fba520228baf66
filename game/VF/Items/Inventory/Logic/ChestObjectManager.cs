using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Items.Inventory.Logic
{
    public class ChestObjectManager : LogicManager<IObjectContainer>, IChestObjectManager
    {
        private IInventoryObjectManager _inventory;

        public ChestObjectManager(IObjectContainer p_container) : base(p_container)
        {
        }

        /// <summary>
        /// Found on first use, so the inventory installer may run after the chest's.
        /// </summary>
        public IInventoryObjectManager Inventory => _inventory ??= Container.GetElement<IInventoryObjectManager>(true);
    }
}
