/*
 * A serializable block of sowing settings, filled in the Unity inspector and exposed read-only. It
 * holds the seeds visual effect prefab, the bone definition paired with that effect, and the
 * animation events that mark when sowing starts and ends.
 */
using System;
using UnityEngine;
using ElleLia.Core.Animator.Data;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Items.Inventory.Equipment.Data;
using UnityEngine.VFX;

namespace ElleLia.VF.Agriculture.Logic
{
    [Serializable]
    public class AgricultureObjectData
    {
        /// <summary>
        /// Each private field carries SerializeField so the inspector can fill it, while other code
        /// only reads it through its getter.
        /// </summary>
        [SerializeField]
        private VisualEffect _seedsVfxPrefab;
        public VisualEffect SeedsVfxPrefab => _seedsVfxPrefab;

        [SerializeField]
        private EquipmentBoneDefinitionSO _seedsVfxBoneDefinition;
        public EquipmentBoneDefinitionSO SeedsVfxBoneDefinition => _seedsVfxBoneDefinition;

        [SerializeField]
        private AnimationEventDefinitionSO _startSowingEventDefinition;
        public AnimationEventDefinitionSO StartSowingEventDefinition => _startSowingEventDefinition;

        [SerializeField]
        private AnimationEventDefinitionSO _endSowingEventDefinition;
        public AnimationEventDefinitionSO EndSowingEventDefinition => _endSowingEventDefinition;
    }
}
