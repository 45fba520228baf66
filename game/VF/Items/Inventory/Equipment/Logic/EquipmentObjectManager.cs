using System;
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Data;

namespace ElleLia.VF.Items.Inventory.Equipment.Logic
{
    /// <summary>
    /// Equipment of a character: one slot per slot definition and the rig bones equipment attaches to.
    /// </summary>
    public class EquipmentObjectManager : LogicManager<IObjectContainer>, IEquipmentObjectManager
    {
        private readonly List<EquipmentSlot> _slots = new List<EquipmentSlot>();
        private readonly List<EquipmentBone> _bones = new List<EquipmentBone>();

        public EquipmentObjectManager(IObjectContainer p_container, IEnumerable<EquipmentSlotDefinitionSO> p_slots, IEnumerable<EquipmentBoneReference> p_bones)
            : base(p_container)
        {
            if (p_slots != null)
            {
                foreach (EquipmentSlotDefinitionSO definition in p_slots)
                {
                    if (definition != null && GetSlotByDefinition(definition) == null)
                    {
                        _slots.Add(new EquipmentSlot(definition));
                    }
                }
            }

            if (p_bones != null)
            {
                foreach (EquipmentBoneReference bone in p_bones)
                {
                    if (bone?.Definition != null && GetBone(bone.Definition) == null)
                    {
                        _bones.Add(new EquipmentBone(bone.Definition, bone.Transform));
                    }
                }
            }
        }

        public event Action<EquipmentSlot> OnEquipped;

        public event Action<EquipmentSlot, Item> OnUnequipped;

        public event Func<Item, bool> OnCanEquip;

        /// <summary>
        /// Puts the stack in the slot its item's equippable data names, replacing what the slot held.
        /// Refused (nothing changes) when the item is not equippable, this object has no such slot or
        /// an <see cref="OnCanEquip"/> handler says false. An item already in its slot only takes the
        /// given stack, without events.
        /// </summary>
        public void Equip(ItemStack p_itemStack)
        {
            if (p_itemStack?.Item is not IEquippableItem equippable || equippable.EquippableData?.Slot == null)
            {
                return;
            }

            EquipmentSlot slot = GetSlotByDefinition(equippable.EquippableData.Slot);
            if (slot == null)
            {
                return;
            }

            if (slot.ItemStack?.Item == p_itemStack.Item)
            {
                slot.ItemStack = p_itemStack;
                return;
            }

            if (!CanEquip(p_itemStack.Item))
            {
                return;
            }

            if (slot.HasItem)
            {
                Empty(slot);
            }

            slot.ItemStack = p_itemStack;
            OnEquipped?.Invoke(slot);
        }

        /// <summary>
        /// Empties the slot that holds the item; the two flags are accepted as callers pass them and
        /// do not change the result.
        /// </summary>
        public void UnEquip(Item p_item, bool p_flag1, bool p_flag2)
        {
            if (p_item == null)
            {
                return;
            }

            EquipmentSlot slot = _slots.Find(p_slot => p_slot.ItemStack?.Item == p_item);
            if (slot != null)
            {
                Empty(slot);
            }
        }

        public EquipmentBone GetBone(EquipmentBoneDefinitionSO p_definition)
        {
            return _bones.Find(p_bone => p_bone.Definition == p_definition);
        }

        public Item GetItemInSlot(EquipmentSlotDefinitionSO p_slot)
        {
            return GetSlotByDefinition(p_slot)?.ItemStack?.Item;
        }

        public EquipmentSlot GetSlotByDefinition(EquipmentSlotDefinitionSO p_slot)
        {
            return _slots.Find(p_candidate => p_candidate.Definition == p_slot);
        }

        private bool CanEquip(Item p_item)
        {
            if (OnCanEquip == null)
            {
                return true;
            }

            foreach (Delegate handler in OnCanEquip.GetInvocationList())
            {
                if (!((Func<Item, bool>)handler)(p_item))
                {
                    return false;
                }
            }

            return true;
        }

        private void Empty(EquipmentSlot p_slot)
        {
            Item item = p_slot.ItemStack.Item;
            p_slot.ItemStack = null;
            OnUnequipped?.Invoke(p_slot, item);
        }
    }
}
