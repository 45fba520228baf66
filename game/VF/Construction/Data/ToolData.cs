/*
 * Serialized item data for tools: a tier, the durability a new ToolItem starts with, and
 * equippable data whose stat modifiers the tool passes through.
 */
using System;
using ElleLia.Core.Statistics.Data;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Data;
using UnityEngine;

namespace ElleLia.VF.Construction.Data
{
    [Serializable]
    public class ToolData : ItemData
    {
        public enum Tier
        {
            Tier1,
            Tier2,
            Tier3,
            Tier4
        }

        [SerializeField] private Tier _tier;
        /// <summary>
        /// Min keeps the inspector value at zero or above, and 100 is the default for a new asset.
        /// </summary>
        [SerializeField, Min(0)] private float _maxDurability = 100;
        [SerializeField] private EquippableItemData _equippableData;

        public Tier ToolTier => _tier;

        public float MaxDurability => _maxDurability;

        public EquippableItemData EquippableData => _equippableData;

        /// <summary>
        /// The modifiers of the equippable data, so a tool has one list of them.
        /// </summary>
        public StatModifiersReference[] StatModifiers => _equippableData?.StatModifiers;
    }
}
