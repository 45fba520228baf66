/*
 * Defines the per-stage data a crop scheme attaches to its stages. An empty abstract base lets a
 * scheme keep any stage config in one table, and concrete configs cover the growing, growth, sown
 * and spoiled stages. The growing and growth configs convert their time references to minutes as
 * floats. The other members expose serialized prefabs, items and materials as they are.
 */
using ElleLia.VF.DateTime.Data;
using ElleLia.VF.Items.Data;
using System;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Data
{
    /// <summary>
    /// Has no members; it only serves as the common type for AgricultureStageTuple.Config and for
    /// type-based config lookups.
    /// </summary>
    public abstract class AgricultureStageConfigSO : ScriptableObject
    {
    }

    [Serializable]
    [CreateAssetMenu(menuName = "Configs/Agriculture/Stages/Growing Stage Config", fileName = "Growing_Stage_Config")]
    public class AgricultureGrowingStageConfigSO : AgricultureStageConfigSO
    {
        [SerializeField] private TimeReference _timeToGrow = null;

        [SerializeField] private GameObject[] _growStagesPrefabs = null;

        [SerializeField] private ItemReference[] _itemsToAddAfterDestroyingStage0 = null;

        [SerializeField] private ItemReference[] _itemsToAddAfterDestroyingStage1 = null;


        /// <summary>
        /// Casts TotalMinutes to float on each read, so the value is in minutes; for example, an
        /// hour and a half reads as 90.
        /// </summary>
        public float Time => (float)_timeToGrow.TotalMinutes;

        public GameObject[] GrowStages => _growStagesPrefabs;

        public ItemReference[] ItemsToAddAfterDestroyingStage0 => _itemsToAddAfterDestroyingStage0;

        public ItemReference[] ItemsToAddAfterDestroyingStage1 => _itemsToAddAfterDestroyingStage1;
    }

    [Serializable]
    [CreateAssetMenu(menuName = "Configs/Agriculture/Stages/Growth Stage Config", fileName = "Growth_Stage_Config")]
    public class AgricultureGrowthStageConfigSO : AgricultureStageConfigSO
    {
        [SerializeField] private GameObject _growthPrefab = null;

        [SerializeField] private ItemReference _cropsReference = null;

        [SerializeField] private ItemReference[] _additionalLoot = null;

        [SerializeField] private TimeReference _spoilTime = null;


        public GameObject GrowthPrefab => _growthPrefab;

        public ItemSchemeSO CropsScheme => _cropsReference.ItemScheme;

        public ItemReference[] AdditionalLoot => _additionalLoot;

        /// <summary>
        /// Calls GetAmount on the crops reference on every read; nothing is cached here.
        /// </summary>
        public int CropsAmount => _cropsReference.GetAmount();

        /// <summary>
        /// The spoil delay in minutes, cast to float the same way as the growing time.
        /// </summary>
        public float TimeToSpoil => (float)_spoilTime.TotalMinutes;
    }

    [Serializable]
    [CreateAssetMenu(menuName = "Configs/Agriculture/Stages/Sown Stage Config", fileName = "Sown_Stage_Config")]
    public class AgricultureSownStageConfigSO : AgricultureStageConfigSO
    {
        [SerializeField] private Material _decalMaterial = null;

        public Material DecalMaterial => _decalMaterial;
    }

    [Serializable]
    [CreateAssetMenu(menuName = "Configs/Agriculture/Stages/Spoiled Stage Config", fileName = "Spoiled_Stage_Config")]
    public class AgricultureSpoiledStageConfigSO : AgricultureStageConfigSO
    {
        [SerializeField] private GameObject _spoiledPrefab = null;

        [SerializeField] private ItemReference _plantWasteReference = null;


        public GameObject SpoiledPrefab => _spoiledPrefab;

        public ItemReference PlantWasteReference => _plantWasteReference;
    }
}
