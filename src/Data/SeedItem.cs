/*
 * Defines a seed as an item that can be equipped. When it is built it takes its equippable data
 * from the seed data and derives stat modifiers from that data. Its save and load hooks persist
 * nothing.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Save.Logic;
using ElleLia.Core.Statistics.Data;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Data;
using System;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Data
{
    public class SeedItem : Item, IEquippableItem
    {
        /// <summary>
        /// Lets IEquippableItem callers get back to the underlying item without a cast.
        /// </summary>
        public Item Item => this;
        public EquippableItemData EquippableData { get; }
        public StatModifiersReference[] StatModifiers { get; }
        /// <summary>
        /// Explicit implementation that forwards the interface icon to the icon inherited from
        /// Item.
        /// </summary>
        Sprite IEquippableItem.Icon => Icon;

        public SeedItem(UlongID p_id, Guid p_guid, SeedData p_data) : base(p_id, p_guid, p_data)
        {
            EquippableData = p_data.EquippableData;
            // Uses EquippableData, which is assigned on the line above, so swapping these two
            // lines would read an unset property.
            StatModifiers = ItemsUtils.CopyStatModifiers(EquippableData.StatModifiers);
        }

        protected override void OnSave(ISaveRegisterController p_register)
        {

        }

        protected override void OnLoad(ILoadRegisterController p_register)
        {

        }
    }
}
