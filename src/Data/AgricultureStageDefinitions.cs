/*
 * Declares the concrete stage definition assets: empty, fertillized, ploughed, sowed, growing,
 * growth and spoiled. All of them inherit the success, failure and tool data from the base class.
 * Most add a decal material, and the fertillized stage also adds a notification text. Growth and
 * spoiled add nothing and exist only as distinct asset types.
 */
using ElleLia.VF.Items.Data;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Agriculture.Data
{
    /// <summary>
    /// The order values only sort entries in the create-asset menu; empty and ploughed share order
    /// 2.
    /// </summary>
    [CreateAssetMenu(menuName = "Definitions/Agriculture/Empty Stage Definition", fileName = "Empty_Stage_Definition", order = 2)]
    public class AgricultureEmptyStageDefinitionSO : AgricultureStageDefinitionSO
    {
        #region Fields

        #region Serialize

        [SerializeField] private Material _decalMaterial = null;

        #endregion

        #endregion


        #region Properties

        public Material DecalMaterial => _decalMaterial;

        #endregion
    }

    [CreateAssetMenu(menuName = "Definitions/Agriculture/Fertillized Stage Definition", fileName = "Fertillized_Stage_Definition", order = 1)]
    public class AgricultureFertillizedStageDefinitionSO : AgricultureStageDefinitionSO
    {
        [SerializeField] private Material _decalMaterial = null;

        [SerializeField] private LocalizedString _equipFertilizerNotification = null;


        public Material DecalMaterial => _decalMaterial;

        /// <summary>
        /// Resolves the localized text on every read, using the locale that is current at that
        /// call.
        /// </summary>
        public string EquipFertilizerNotificationText => _equipFertilizerNotification.GetLocalizedString();
    }

    [CreateAssetMenu(menuName = "Definitions/Agriculture/Ploughed Stage Definition", fileName = "Ploughed_Stage_Definition", order = 2)]
    public class AgriculturePloughedStageDefinitionSO : AgricultureStageDefinitionSO
    {
        #region Fields

        #region Serialize

        [SerializeField] private Material _decalMaterial = null;

        #endregion

        #endregion


        #region Properties

        public Material DecalMaterial => _decalMaterial;

        #endregion
    }

    [CreateAssetMenu(menuName = "Definitions/Agriculture/Sowed Stage Definition", fileName = "Sowed_Stage_Definition", order = 3)]
    public class AgricultureSowedStageDefinitionSO : AgricultureStageDefinitionSO
    {
        #region Fields

        #region Serialize

        [SerializeField] private Material _decalMaterial = null;

        #endregion

        #endregion


        #region Properties

        public Material DecalMaterial => _decalMaterial;

        #endregion
    }

    /// <summary>
    /// Has the same decal field as the other decal stages; it lacks region markers but serializes
    /// the same way.
    /// </summary>
    [CreateAssetMenu(menuName = "Definitions/Agriculture/Growing Stage Definition", fileName = "Growing_Stage_Definition", order = 4)]
    public class AgricultureGrowingStageDefinitionSO : AgricultureStageDefinitionSO
    {
        [SerializeField] private Material _decalMaterial = null;


        public Material DecalMaterial => _decalMaterial;
    }

    /// <summary>
    /// Has no members of its own; the separate type lets a growth stage asset be told apart from
    /// other stages by a type check.
    /// </summary>
    [CreateAssetMenu(menuName = "Definitions/Agriculture/Growth Stage Definition", fileName = "Growth_Stage_Definition", order = 5)]
    public class AgricultureGrowthStageDefinitionSO : AgricultureStageDefinitionSO
    {
    }

    [CreateAssetMenu(menuName = "Definitions/Agriculture/Spoiled Stage Definition", fileName = "Spoiled_Stage_Definition", order = 6)]
    public class AgricultureSpoiledStageDefinitionSO : AgricultureStageDefinitionSO
    {
    }
}
