/*
 * Groups the text and icons for a board that splits fields into all, empty, sowed and destroyed,
 * plus the labels of its farmshed and building tabs. Every property returns its serialized value
 * unchanged, so what is set on the asset is exactly what callers read. The strings are kept as
 * LocalizedString references rather than resolved text, so each reader chooses when to resolve
 * them and in which locale.
 */
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Agriculture.Data
{
    [CreateAssetMenu(menuName = "Configs/Agriculture/Agriculture Board Config", fileName = "Agriculture_Board_UI_Config")]
    public class AgricultureBoardUIConfigSO : ScriptableObject
    {
        #region Fields

        #region Serialize

        /// <summary>
        /// The four text fields list the categories in the same order as the four icon fields that
        /// follow them.
        /// </summary>
        [SerializeField] private LocalizedString _fieldsLocalizedString = null;

        [SerializeField] private LocalizedString _emptyFieldsLocalizedString = null;

        [SerializeField] private LocalizedString _sowedFieldsLocalizedString = null;

        [SerializeField] private LocalizedString _destroyedFieldsLocalizedString = null;

        [SerializeField] private Sprite _fieldsIcon = null;

        [SerializeField] private Sprite _emptyFieldsIcon = null;

        [SerializeField] private Sprite _sowedFieldsIcon = null;

        [SerializeField] private Sprite _destroyedFieldsIcon = null;

        /// <summary>
        /// The tab labels are separate from the field categories and have no icon paired with them.
        /// </summary>
        [SerializeField] private LocalizedString _farmshedTabLabel = null;


        [SerializeField] private LocalizedString _buildingTabLabel = null;

        #endregion

        #endregion


        #region Properties

        public LocalizedString FieldsLocalizedString => _fieldsLocalizedString;

        public LocalizedString EmptyFieldsLocalizedString => _emptyFieldsLocalizedString;

        public LocalizedString SowedFieldsLocalizedString => _sowedFieldsLocalizedString;

        public LocalizedString DestroyedFieldsLocalizedString => _destroyedFieldsLocalizedString;

        public Sprite FieldsIcon => _fieldsIcon;

        public Sprite EmptyFieldsIcon => _emptyFieldsIcon;

        public Sprite SowedFieldsIcon => _sowedFieldsIcon;

        public Sprite DestroyedFieldsIcon => _destroyedFieldsIcon;


        public LocalizedString FarmshedTabLabel => _farmshedTabLabel;

        public LocalizedString BuildingTabLabel => _buildingTabLabel;

        #endregion
    }
}
