using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Equipment.Data
{
    /// <summary>
    /// Names an equipment slot (hands, back, ...); slots and equippable items refer to the same asset.
    /// </summary>
    [CreateAssetMenu(menuName = "Items/Equipment/Slot Definition", fileName = "Equipment_Slot")]
    public class EquipmentSlotDefinitionSO : ScriptableObject
    {
    }
}
