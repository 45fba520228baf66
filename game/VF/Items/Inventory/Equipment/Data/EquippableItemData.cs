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
        [SerializeField] private GameObject _femalePrefab;
        [SerializeField] private GameObject _playerPrefab;
        [SerializeField] private StatModifiersReference[] _statModifiers;

        public EquipmentSlotDefinitionSO Slot => _slot;

        public StatModifiersReference[] StatModifiers => _statModifiers;

        /// <summary>
        /// The player's prefab when one is set and asked for, else the female one for a female
        /// character when set, else the common prefab.
        /// </summary>
        public GameObject GetPrefab(Gender p_gender, bool p_forPlayer)
        {
            if (p_forPlayer && _playerPrefab != null)
            {
                return _playerPrefab;
            }

            if (p_gender == Gender.Female && _femalePrefab != null)
            {
                return _femalePrefab;
            }

            return _prefab;
        }
    }
}
