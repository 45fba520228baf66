using ElleLia.Core.Statistics.Data;
using ElleLia.VF.Items.Data;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Equipment.Data
{
    public interface IEquippableItem
    {
        Item Item { get; }

        EquippableItemData EquippableData { get; }

        StatModifiersReference[] StatModifiers { get; }

        Sprite Icon { get; }
    }
}
