/*
 * Runtime tool instance. It starts at its data's maximum durability and loses durability through
 * TakeDurability; its tier and equippable data come straight from the shared ToolData.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Save.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Data;
using UnityEngine;

namespace ElleLia.VF.Construction.Data
{
    public class ToolItem : Item, IEquippableItem
    {
        private readonly ToolData _data;

        public ToolItem(UlongID p_id, Guid p_guid, ToolData p_data) : base(p_id, p_guid, p_data)
        {
            _data = p_data;
            Durability = p_data.MaxDurability;
        }

        public ToolData.Tier Tier => _data.ToolTier;

        public float Durability { get; private set; }

        public EquippableItemData EquippableData => _data.EquippableData;

        public void TakeDurability(int p_amount)
        {
            // Clamped at zero: a tool at 30 durability that takes 50 ends at 0, not -20.
            Durability = Mathf.Max(0f, Durability - p_amount);
        }

        protected override void OnSave(ISaveRegisterController p_register)
        {
        }

        protected override void OnLoad(ILoadRegisterController p_register)
        {
        }
    }
}
