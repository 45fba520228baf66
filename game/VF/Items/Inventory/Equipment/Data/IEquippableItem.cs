/*
 * Contract for items that can be equipped: their equipment settings and their icon.
 */
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Equipment.Data
{
    public interface IEquippableItem
    {
        EquippableItemData EquippableData { get; }

        Sprite Icon { get; }
    }
}
