/*
 * Holds per-scene agriculture settings: the farmshed fields radius, the item categories treated as
 * fertilizer and seeds, the radial-menu prompt texts and tutorial notes, and two tables keyed by
 * tool tier. Callers read the tables through the two lookup methods. Each method scans its
 * serialized list for the first entry whose tier matches. When no entry matches, it logs an error
 * and returns a neutral value. The two internal entry classes exist only to be serialized in those
 * lists, and their constructors seed neutral defaults for a new tier.
 */
using ElleLia.VF.Construction.Data;
using ElleLia.VF.DateTime.Data;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Tutorial.Notes.Logic;
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Agriculture.Data
{
    [CreateAssetMenu(menuName = "Configs/Agriculture/Agriculture Scene Config", fileName = "Agriculture_Scene_Config")]
    public class AgricultureSceneConfigSO : SerializedScriptableObject
    {
        #region Fields

        #region Serialize

        [SerializeField] private float _farmshedFieldsRadius = 0;

        [SerializeField] private ItemCategorySO _fertilizerItemCategory = null;

        [SerializeField] private ItemCategorySO _seedItemCategory = null;

        /// <summary>
        /// Looked up by tier; if a tier appears twice, only the earlier entry is ever read.
        /// </summary>
        [SerializeField] private List<AgricultureHoeTierMultiplier> _hoeTierMultipliers = null;

        [SerializeField] private LocalizedString _selectFertilizerText;

        [SerializeField] private LocalizedString _selectSeedsText;

        /// <summary>
        /// One entry per tier, each carrying a list of chances rather than a single value.
        /// </summary>
        [SerializeField] private List<AgricultureShoeTierAdditionalProductChance> _additionalProductChances = null;

        [SerializeField] private TutorialNoteSO _seedsRadialNote = null;

        [SerializeField] private TutorialNoteSO _fertilizerRadialNote = null;

        #endregion

        #endregion


        #region Properties

        public float FarmshedFieldsRadius => _farmshedFieldsRadius;

        public ItemCategorySO FertilizerItemCategory => _fertilizerItemCategory;

        public ItemCategorySO SeedItemCategory => _seedItemCategory;

        public LocalizedString SelectFertilizerText => _selectFertilizerText;

        public LocalizedString SelectSeedsText => _selectSeedsText;

        public TutorialNoteSO SeedsRadialNote => _seedsRadialNote;

        public TutorialNoteSO FertilizerRadialNote => _fertilizerRadialNote;

        #endregion


        #region Public Methods

        /// <summary>
        /// Linear search in list order. Example: with entries whose multipliers are 1 and 1.5,
        /// asking for the second entry's tier returns 1.5. A tier with no entry logs an error and
        /// returns 1.
        /// </summary>
        public float GetHoeTierGrowMultiplier(ToolData.Tier p_tier)
        {
            foreach (var multiplier in _hoeTierMultipliers)
            {
                if (multiplier.Tier == p_tier)
                {
                    return multiplier.GrowMultiplier;
                }
            }

            Debug.LogError($"Failed to get multiplier for tier \"{p_tier}\"!");

            return 1;
        }

        /// <summary>
        /// Returns the list stored on the matching entry itself, so changes a caller makes to it
        /// alter this asset's data. With no match it logs an error and returns a new one-element
        /// list holding 0.
        /// </summary>
        public List<float> GetShowTierAdditionProductsChances(ToolData.Tier p_tier)
        {
            foreach (var chance in _additionalProductChances)
            {
                if (chance.Tier == p_tier)
                {
                    return chance.ChanceForAdditionalProduct;
                }
            }

            Debug.LogError($"Failed to get multiplier for tier \"{p_tier}\"!");

            return new List<float> { 0 };
        }

        #endregion
    }

    [Serializable]
    internal class AgricultureHoeTierMultiplier
    {
        #region Fields

        [SerializeField] private ToolData.Tier _tier;

        [SerializeField] private float _growMultiplier;

        #endregion


        #region Properties

        public ToolData.Tier Tier => _tier;

        public float GrowMultiplier => _growMultiplier;

        #endregion


        #region Constructors

        /// <summary>
        /// A new entry starts at multiplier 1, the same value the lookup returns when a tier is
        /// missing.
        /// </summary>
        public AgricultureHoeTierMultiplier(ToolData.Tier p_tier)
        {
            _tier = p_tier;
            _growMultiplier = 1;
        }

        #endregion
    }

    [Serializable]
    internal class AgricultureShoeTierAdditionalProductChance
    {
        #region Fields

        [SerializeField] private ToolData.Tier _tier;

        [SerializeField] private List<float> _chanceForAdditionalProduct;

        #endregion


        #region Properties

        public ToolData.Tier Tier => _tier;

        public List<float> ChanceForAdditionalProduct => _chanceForAdditionalProduct;

        #endregion


        #region Constructors

        public AgricultureShoeTierAdditionalProductChance(ToolData.Tier p_tier)
        {
            _tier = p_tier;
            _chanceForAdditionalProduct = new List<float> { 0 };
        }

        #endregion
    }
}
