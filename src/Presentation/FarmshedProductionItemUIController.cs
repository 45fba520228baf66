/*
 * One crop row of the farmshed production view: icon, plant name, fields to sow, per-field and
 * combined yield, destroyed fields, growing and ready field counts, and seed amount.
 * InitializeValues sets the scheme, icon and name once, then delegates every number to UpdateData.
 * Later refreshes can call UpdateData alone, or UpdateFieldsToSow when only the sow count changed.
 * The sow, growing and ready counts go through child controllers, which also expose their buttons.
 */
using ElleLia.VF.Items.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Agriculture.Presentation
{
    public class FarmshedProductionItemUIController : MonoBehaviour
    {
        /// <summary>
        /// Set by InitializeValues and null before it, so callers can tell which crop this row
        /// shows.
        /// </summary>
        public ItemSchemeSO CurrentScheme => _currentScheme;

        public FarmshedFieldAmountUIController FieldsToSow => _fieldsToSow;
        public FarmshedFieldRemovalUIController GrowingFields => _growingFields;
        public FarmshedFieldRemovalUIController ReadyFields => _readyFields;

        [SerializeField] private Image _icon;
        [SerializeField] private TextMeshProUGUI _plantName;
        [SerializeField] private FarmshedFieldAmountUIController _fieldsToSow;
        [SerializeField] private TextMeshProUGUI _singleFieldYield;
        [SerializeField] private TextMeshProUGUI _combinedFieldsYield;
        [SerializeField] private TextMeshProUGUI _destroyedFields;
        [SerializeField] private FarmshedFieldRemovalUIController _growingFields;
        [SerializeField] private FarmshedFieldRemovalUIController _readyFields;
        [SerializeField] private TextMeshProUGUI _seedAmount;

        private ItemSchemeSO _currentScheme;

        public void InitializeValues(Sprite p_icon, ItemSchemeSO p_itemScheme, int p_fieldsToSow, int p_singleFieldYield,
            int p_combinedFieldsYield, int p_destroyedFields, int p_growingFields, int p_readyFields, int p_seedAmount)
        {
            _currentScheme = p_itemScheme;
            _icon.sprite = p_icon;
            // The plant name comes from the scheme's data and is localized at this call only.
            _plantName.text = p_itemScheme.Data.LocalizedName.GetLocalizedString();

            UpdateData(p_fieldsToSow, p_singleFieldYield, p_combinedFieldsYield, p_destroyedFields, p_growingFields, p_readyFields, p_seedAmount);
        }

        public void UpdateData(int p_fieldsToSow, int p_singleFieldYield, int p_combinedFieldsYield,
            int p_destroyedFields, int p_growingFields, int p_readyFields, int p_seedAmount)
        {
            // The sow count goes through the same single path that UpdateFieldsToSow offers on its
            // own.
            UpdateFieldsToSow(p_fieldsToSow);

            _singleFieldYield.text = p_singleFieldYield.ToString();
            _combinedFieldsYield.text = p_combinedFieldsYield.ToString();
            _destroyedFields.text = p_destroyedFields.ToString();
            _growingFields.UpdateAmount(p_growingFields);
            _readyFields.UpdateAmount(p_readyFields);
            _seedAmount.text = p_seedAmount.ToString();
        }

        /// <summary>
        /// Updates the sow counter without rewriting the other values.
        /// </summary>
        public void UpdateFieldsToSow(int p_fieldsToSow)
        {
            _fieldsToSow.UpdateAmount(p_fieldsToSow);
        }
    }
}
