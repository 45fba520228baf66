/*
 * Describes one crop: its localized name and icon, the plant and seed item schemes, the seasons it
 * may be planted in, and a table that maps stage definitions to the stage configs this crop uses.
 * Stage configs are found either by the stage definition asset or by the config's concrete type.
 * Each lookup returns the first match in table order, or null.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.DateTime.Data;
using ElleLia.VF.Items.Data;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Agriculture.Data
{
    [CreateAssetMenu(menuName = "Schemes/Agriculture/Agriculture Scheme", fileName = "Agriculture_Scheme")]
    public class AgricultureSchemeSO : DatabaseElementSO
    {
        #region ScriptableObject

        /// <summary>
        /// Example: an asset named "Wheat_Scheme" becomes "Wheat Scheme" and then "Wheat ", since
        /// every "Scheme" substring is removed.
        /// </summary>
        public override string ElementName => name.Replace("_", " ").Replace("Scheme", "");

        #endregion

        #region Fields

        #region Serialize

        [SerializeField] private LocalizedString _name = null;

        [SerializeField] private Sprite _icon = null;

        [SerializeField] private ItemSchemeSO _plantScheme = null;

        [SerializeField] private SeedItemSchemeSO _seedScheme = null;

        [SerializeField] private Season[] _plantSeasons = null;

        [SerializeField] private AgricultureStageTuple[] _stagesConfigs = null;

        #endregion

        #endregion


        #region Properties

        public string Name => _name.GetLocalizedString();

        public Sprite Icon => _icon;

        public ItemSchemeSO PlantScheme => _plantScheme;

        public SeedItemSchemeSO SeedScheme => _seedScheme;

        public Season[] PlantSeasons => _plantSeasons;

        #endregion


        #region Public Methods

        /// <summary>
        /// Matches by asset reference, not by type, so two different definition assets of the same
        /// class map to separate configs.
        /// </summary>
        public AgricultureStageConfigSO GetStageConfig(AgricultureStageDefinitionSO p_stage)
        {
            foreach (AgricultureStageTuple config in _stagesConfigs)
            {
                if (config.Stage == p_stage)
                {
                    return config.Config;
                }
            }

            return null;
        }

        /// <summary>
        /// Ignores the stage key entirely and returns the first config assignable to TStageConfig.
        /// If a scheme holds two configs of one type, this only ever yields the earlier one.
        /// </summary>
        public TStageConfig GetStageConfig<TStageConfig>()
        where TStageConfig : class
        {
            foreach (AgricultureStageTuple config in _stagesConfigs)
            {
                if (config.Config is TStageConfig converterdConfig)
                {
                    return converterdConfig;
                }
            }

            return null;
        }

        #endregion
    }

    [Serializable]
    public class AgricultureStageTuple
    {
        #region Fields

        #region Serialize

        public AgricultureStageDefinitionSO Stage;

        public AgricultureStageConfigSO Config;

        #endregion

        #endregion
    }
}
