/*
 * Makes a bag an equippable item scheme. Its item data, equippable data and stat modifiers all
 * come from one serialized ToolData, and each item it creates is a BagItem constructed from that
 * same data object.
 */
using UnityEngine;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Statistics.Data;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Data;

namespace ElleLia.VF.Agriculture.Data
{
    /// <summary>
    /// Definition SO defining a bag item scheme.
    /// </summary>
    [CreateAssetMenu(menuName = "Schemes/Items/Bag Item Scheme")]
    public class BagSchemeSO : ItemSchemeSO, IEquippableItemScheme
    {
        #region ItemSchemeSO

        public override ItemData Data => _data;

        public EquippableItemData EquippableData => _data.EquippableData;

        public StatModifiersReference[] StatModifiers => _data.StatModifiers;

        protected override Item CreateItem(UlongID p_id, System.Guid p_guid) => new BagItem(p_id, p_guid, _data);

        #endregion

        #region Fields

        #region Serialize

        /// <summary>
        /// Representation of the item stored in data.
        /// </summary>
        [SerializeField] private ToolData _data = new ToolData();

        #endregion

        #endregion
    }
}
