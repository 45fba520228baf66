/*
 * Defines the abstract base for agriculture stage definitions and the database that lists them.
 * Each definition links to the stage reached on success and the one reached on failure, so the
 * stage assets form a graph. Each one also names the tool category and equipment slot its action
 * needs, its visual and sound effects, its requirement text and its tool durability cost.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Data;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Agriculture.Data
{
    public abstract class AgricultureStageDefinitionSO : DatabaseElementSO
    {
        #region ScriptableObject

        /// <summary>
        /// Example: "Growing_SO" becomes "Growing "; every uppercase "SO" substring is removed,
        /// including one inside a longer word.
        /// </summary>
        public override string ElementName => name.Replace("_", " ").Replace("SO", "");

        #endregion

        #region Fields

        #region Serialize

        [SerializeField] private AgricultureStageDefinitionSO _successStage = null;

        [SerializeField] private AgricultureStageDefinitionSO _failureStage = null;

        [SerializeField] private ItemCategorySO _toolCategory = null;

        [SerializeField] private EquipmentSlotDefinitionSO _toolSlot = null;

        [SerializeField] private GameObject _vfx = null;

        [SerializeField] private AK.Wwise.Event _sfx = null;

        [SerializeField] private LocalizedString _requirementLocalizedString = null;

        /// <summary>
        /// Defaults to 0, so the stage takes no durability unless the asset sets a value.
        /// </summary>
        [SerializeField] private int _toolDurabilityReduction = 0;

        #endregion

        #endregion


        #region Properties

        public AgricultureStageDefinitionSO SuccessStage => _successStage;

        public AgricultureStageDefinitionSO FailureStage => _failureStage;

        public ItemCategorySO ToolCategory => _toolCategory;

        public EquipmentSlotDefinitionSO ToolSlot => _toolSlot;

        public GameObject Vfx => _vfx;

        public AK.Wwise.Event Sfx => _sfx;

        public LocalizedString RequirementLocalizedString => _requirementLocalizedString;

        public int ToolDurabilityReduction => _toolDurabilityReduction;

        #endregion
    }

    [CreateAssetMenu(menuName = "Databases/Agriculture/Agriculture Stage Database", fileName = "Agriculture_Stage_Database")]
    public class AgricultureStagesDatabaseSO : DatabaseSO<AgricultureStageDefinitionSO>
    {
        #region Fields

        #region Serialize

        [field: SerializeField] public override AgricultureStageDefinitionSO[] Elements { get; set; }

        #endregion

        #endregion
    }
}
