/*
 * Player equipment adds equipping an item taken from an inventory stack.
 */
using ElleLia.VF.Items.Data;

namespace ElleLia.VF.Items.Inventory.Equipment.Logic
{
    public interface IEquipmentPlayerManager : IEquipmentObjectManager
    {
        void Equip(ItemStack p_itemStack);
    }
}
