using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Data;

namespace ElleLia.VF.Items.Inventory.Equipment.Logic
{
    public class EquipmentSlot
    {
        internal EquipmentSlot(EquipmentSlotDefinitionSO p_definition)
        {
            Definition = p_definition;
        }

        public EquipmentSlotDefinitionSO Definition { get; }

        public bool HasItem => ItemStack != null;

        /// <summary>
        /// The inventory stack of the equipped item; equipping does not take the item out of the
        /// inventory.
        /// </summary>
        public ItemStack ItemStack { get; internal set; }
    }
}
