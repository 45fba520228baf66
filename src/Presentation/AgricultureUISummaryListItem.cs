/*
 * Row in the agriculture summary list that shows a field type's localized name, a quantity and an
 * icon.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

namespace ElleLia.VF.Agriculture.Presentation
{
    public class AgricultureUISummaryListItem : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI _fieldTypeText;
        [SerializeField] private TextMeshProUGUI _quantityText;
        [SerializeField] private Image _icon;

        private LocalizedString _fieldTypeLocalizedString;

        /// <summary>
        /// The name text is resolved once per call, and the localized string is also kept in a
        /// field; nothing here re-resolves it later.
        /// </summary>
        public void UpdateValues(LocalizedString p_fieldTypeLocalizedString, int p_quantity, Sprite p_icon)
        {
            _fieldTypeLocalizedString = p_fieldTypeLocalizedString;
            _fieldTypeText.text = _fieldTypeLocalizedString.GetLocalizedString();
            _quantityText.text = p_quantity.ToString();
            _icon.sprite = p_icon;
        }
    }
}
