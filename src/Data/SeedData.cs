/*
 * Serializable seed item data that holds equipment settings and equip and unequip audio events,
 * and supplies a prefab for a given gender and player flag.
 */
using AK.Wwise;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Data;
using UnityEngine;
using UnityEngine.Analytics;

namespace ElleLia.VF.Agriculture.Data
{
    [System.Serializable]
    public class SeedData : ItemData, IPrefabItemData
    {
        public EquippableItemData EquippableData => _equippableData;

        [SerializeField]
        private EquipmentBoneDefinitionSO _boneDefinition;
        [SerializeField]
        private GameObject _prefab;
        [SerializeField]
        private EquippableItemData _equippableData;
        [SerializeField]
        private AK.Wwise.Event _equipEvent;
        [SerializeField]
        private AK.Wwise.Event _unequipEvent;

        /// <summary>
        /// The prefab is resolved by the equippable data, not by the serialized _prefab field, so
        /// seeds with missing equippable data cannot return one.
        /// </summary>
        public GameObject GetPrefab(Gender p_gender, bool p_forPlayer) => _equippableData.GetPrefab(p_gender, p_forPlayer);
    }
}
