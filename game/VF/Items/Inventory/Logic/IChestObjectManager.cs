using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Items.Inventory.Logic
{
    public interface IChestObjectManager : ILogicManager<IObjectContainer>
    {
        /// <summary>
        /// The inventory on the chest's own object.
        /// </summary>
        IInventoryObjectManager Inventory { get; }
    }
}
