/*
 * A category asset that gives items a shared icon and a localized display name.
 */
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Items.Data
{
    [CreateAssetMenu(menuName = "Items/Item Category", fileName = "Item_Category")]
    public class ItemCategorySO : ScriptableObject
    {
        [SerializeField] private Sprite _icon;
        [SerializeField] private LocalizedString _localizedName = new LocalizedString();

        public Sprite Icon => _icon;

        /// <summary>
        /// Looks the string up again on every read, in the currently selected locale.
        /// </summary>
        public string LocalizedName => _localizedName.GetLocalizedString();
    }
}
