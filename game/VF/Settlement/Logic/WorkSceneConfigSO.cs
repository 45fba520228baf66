/*
 * Scene-wide work tuning: the experience given for each agriculture task, per-seed experience
 * multipliers, the missing-tools message and the efficiency numbers. Only the seed lookup has
 * logic; every other member returns its inspector value unchanged.
 */
using System.Linq;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Settlement.Data;
using UnityEngine;

namespace ElleLia.VF.Settlement.Logic
{
    [CreateAssetMenu(menuName = "Configs/Settlement/Work Scene Config", fileName = "Work_Scene_Config")]
    public class WorkSceneConfigSO : ScriptableObject
    {
        [SerializeField] private float _agricultureCollectingExperience;
        [SerializeField] private float _agricultureClearingExperience;
        [SerializeField] private float _agricultureFertilizingExperience;
        [SerializeField] private float _agriculturePloughingExperience;
        [SerializeField] private float _agricultureSowingExperience;
        /// <summary>
        /// Each entry is matched to a seed by its scheme reference; a seed without an entry falls
        /// back to a multiplier of 1.
        /// </summary>
        [SerializeField] private SeedExperienceMultiplier[] _agricultureSeedsExpMultipliers;
        [SerializeField] private string _missingToolsText;
        [SerializeField] private float _baseEfficiency;
        [SerializeField] private float _efficiencyPerAttributeLevel;

        public float AgricultureCollectingExperience => _agricultureCollectingExperience;

        public float AgricultureClearingExperience => _agricultureClearingExperience;

        public float AgricultureFertilizingExperience => _agricultureFertilizingExperience;

        public float AgriculturePloughingExperience => _agriculturePloughingExperience;

        public float AgricultureSowingExperience => _agricultureSowingExperience;

        /// <summary>
        /// A format string; {0} is the missing tool's category name.
        /// </summary>
        public string MissingToolsText => _missingToolsText;

        public float BaseEfficiency => _baseEfficiency;

        public float EfficiencyPerAttributeLevel => _efficiencyPerAttributeLevel;

        /// <summary>
        /// The experience multiplier listed for the seed, 1 for a seed not listed.
        /// </summary>
        public float GetExpMultiplierForAgricultureSeed(ItemSchemeSO p_seedScheme)
        {
            // A null seed or an unset list gives the neutral multiplier 1.
            if (p_seedScheme == null || _agricultureSeedsExpMultipliers == null)
            {
                return 1f;
            }

            // The first entry for the scheme wins and null entries are skipped, so entries A×1.5
            // then A×2 give 1.5 for A.
            var entry = _agricultureSeedsExpMultipliers
                .FirstOrDefault(p_entry => p_entry != null && p_entry.SeedScheme == p_seedScheme);

            // Only a missing entry falls back to 1; a listed multiplier of 0 is returned as 0.
            return entry?.Multiplier ?? 1f;
        }
    }
}
