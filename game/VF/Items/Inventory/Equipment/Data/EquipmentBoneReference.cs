using System;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Equipment.Data
{
    /// <summary>
    /// Pairs a bone definition with the rig transform that plays it on one object.
    /// </summary>
    [Serializable]
    public class EquipmentBoneReference
    {
        [SerializeField] private EquipmentBoneDefinitionSO _definition;
        [SerializeField] private Transform _transform;

        public EquipmentBoneDefinitionSO Definition => _definition;

        public Transform Transform => _transform;
    }
}
