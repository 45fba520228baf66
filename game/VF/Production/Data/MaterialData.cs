using System;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Data;
using UnityEngine;

namespace ElleLia.VF.Production.Data
{
    [Serializable]
    public class MaterialData : ItemData
    {
        [SerializeField] private EquippableItemData _equippableData;

        /// <summary>
        /// Optional: a material can be held in an equipment slot only
        /// when this names a slot.
        /// </summary>
        public EquippableItemData EquippableData => _equippableData;
    }
}
