/*
 * Serializable equipment settings of an item: the slot it fills, the prefab handed out for it and
 * the stat modifiers it carries.
 */
using System;
using ElleLia.Core.Statistics.Data;
using UnityEngine;
using UnityEngine.Analytics;

namespace ElleLia.VF.Items.Inventory.Equipment.Data
{
    [Serializable]
    public class EquippableItemData
    {
        [SerializeField] private EquipmentSlotDefinitionSO _slot;
        [SerializeField] private GameObject _prefab;
        [SerializeField] private StatModifiersReference[] _statModifiers;

        public EquipmentSlotDefinitionSO Slot => _slot;

        public StatModifiersReference[] StatModifiers => _statModifiers;

        public GameObject GetPrefab(Gender p_gender, bool p_forPlayer)
        {
            return _prefab;
        }
    }
}
