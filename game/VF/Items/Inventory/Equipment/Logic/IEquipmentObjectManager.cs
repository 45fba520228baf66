/*
 * Contract for an object's equipment. Listeners hear about equips and unequips, OnCanEquip
 * handlers can veto an equip, and callers look up bones by definition, and slots or the items in
 * them by slot definition.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Data;

namespace ElleLia.VF.Items.Inventory.Equipment.Logic
{
    public interface IEquipmentObjectManager : ILogicManager<IObjectContainer>
    {
        /// <summary>
        /// Raised with the slot that received an item.
        /// </summary>
        event Action<EquipmentSlot> OnEquipped;

        /// <summary>
        /// Also passes the item that left the slot.
        /// </summary>
        event Action<EquipmentSlot, Item> OnUnequipped;

        /// <summary>
        /// Every handler is asked before an item is equipped; one false refuses it.
        /// </summary>
        event Func<Item, bool> OnCanEquip;

        void UnEquip(Item p_item, bool p_flag1, bool p_flag2);

        EquipmentBone GetBone(EquipmentBoneDefinitionSO p_definition);

        Item GetItemInSlot(EquipmentSlotDefinitionSO p_slot);

        EquipmentSlot GetSlotByDefinition(EquipmentSlotDefinitionSO p_slot);
    }
}
