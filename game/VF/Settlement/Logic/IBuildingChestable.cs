/*
 * Implemented by buildings that expose a chest, which workplace item lookups search.
 */
using ElleLia.VF.Items.Inventory.Logic;

namespace ElleLia.VF.Settlement.Logic
{
    public interface IBuildingChestable
    {
        IChestObjectManager Chest { get; }
    }
}
