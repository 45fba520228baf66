/*
 * Abstract equippable item built from material data; its equipment settings are read once from
 * that data in the constructor.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Data;

namespace ElleLia.VF.Production.Data
{
    public abstract class MaterialItem : Item, IEquippableItem
    {
        protected MaterialItem(UlongID p_id, Guid p_guid, MaterialData p_data) : base(p_id, p_guid, p_data)
        {
            EquippableData = p_data.EquippableData;
        }

        public EquippableItemData EquippableData { get; }
    }
}
