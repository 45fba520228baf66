using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Equipment.Data
{
    /// <summary>
    /// Names a bone of a character rig that equipment and effects attach to.
    /// </summary>
    [CreateAssetMenu(menuName = "Items/Equipment/Bone Definition", fileName = "Equipment_Bone")]
    public class EquipmentBoneDefinitionSO : ScriptableObject
    {
    }
}
