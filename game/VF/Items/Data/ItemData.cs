using System;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Items.Data
{
    [Serializable]
    public class ItemData
    {
        [SerializeField] private LocalizedString _localizedName = new LocalizedString();
        [SerializeField] private LocalizedString _localizedDescription;
        [SerializeField] private Sprite _icon;
        [SerializeField] private ItemCategorySO _category;
        [SerializeField, Min(0)] private float _weight;

        public LocalizedString LocalizedName => _localizedName;

        /// <summary>
        /// Optional; null when the item has no description.
        /// </summary>
        public LocalizedString LocalizedDescription => _localizedDescription;

        public Sprite Icon => _icon;

        public ItemCategorySO Category => _category;

        /// <summary>
        /// Weight of one unit; inventories with a weight limit count it per unit held.
        /// </summary>
        public float Weight => _weight;
    }
}
