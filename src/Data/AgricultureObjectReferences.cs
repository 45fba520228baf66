using System;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Data
{
    /// <summary>
    /// Object representing the override data and the stage references of an agriculture object.
    /// </summary>
    [Serializable]
    public class AgricultureObjectReferences
    {
        #region Fields

        #region Serialize

        /// <summary>
        /// Fallback scheme. Will be used if the scheme is not defined in the controller container.
        /// </summary>
        [SerializeField] private AgricultureSchemeSO _overrideScheme = null;

        /// <summary>
        /// Fallback stage definition. Will be used if the stage definition is not defined in the interactable configuration.
        /// </summary>
        [SerializeField] private AgricultureStageDefinitionSO _overrideStageDefinition = null;

        /// <summary>
        /// Fallback stage config. Will be used if the stage config is not defined in the scheme.
        /// </summary>
        [SerializeField] private AgricultureStageConfigSO _overrideStageConfig = null;

        /// <summary>
        /// Disables the update controller tick.
        /// </summary>
        [SerializeField] private bool _overrideDisableTick = false;

        /// <summary>
        /// Scene objects for each stage. Each entry binds a stage definition to the decal or game
        /// object that is shown while the field is in that stage.
        /// </summary>
        [SerializeField] private AgricultureStageReferences _emptyStageReferences = null;

        [SerializeField] private AgricultureStageReferences _fertillizedStageReferences = null;

        [SerializeField] private AgricultureStageReferences _ploughtStageReferences = null;

        [SerializeField] private AgricultureStageReferences _sowedStageReferences = null;

        [SerializeField] private AgricultureStageReferences _growingStageReferences = null;

        [SerializeField] private AgricultureStageReferences _growthStageReferences = null;

        [SerializeField] private AgricultureStageReferences _spoiledStageReferences = null;

        #endregion

        #endregion


        #region Properties

        public AgricultureSchemeSO OverrideScheme => _overrideScheme;

        public AgricultureStageDefinitionSO OverrideStageDefinition => _overrideStageDefinition;

        public AgricultureStageConfigSO OverrideStageConfig => _overrideStageConfig;

        /// <summary>
        /// When true, the update controller does not tick for this object.
        /// </summary>
        public bool OverrideDisableTick => _overrideDisableTick;

        public AgricultureStageReferences EmptyStageReferences => _emptyStageReferences;

        public AgricultureStageReferences FertillizedStageReferences => _fertillizedStageReferences;

        public AgricultureStageReferences PloughtStageReferences => _ploughtStageReferences;

        public AgricultureStageReferences SowedStageReferences => _sowedStageReferences;

        public AgricultureStageReferences GrowingStageReferences => _growingStageReferences;

        public AgricultureStageReferences GrowthStageReferences => _growthStageReferences;

        public AgricultureStageReferences SpoiledStageReferences => _spoiledStageReferences;

        #endregion
    }
}
