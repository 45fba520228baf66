/*
 * Immutable pairing of an equipment bone definition with the scene transform it resolves to; only
 * this assembly can construct one.
 */
using ElleLia.VF.Items.Inventory.Equipment.Data;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Equipment.Logic
{
    public class EquipmentBone
    {
        internal EquipmentBone(EquipmentBoneDefinitionSO p_definition, Transform p_boneTransform)
        {
            Definition = p_definition;
            BoneTransform = p_boneTransform;
        }

        public EquipmentBoneDefinitionSO Definition { get; }

        public Transform BoneTransform { get; }
    }
}
