using ElleLia.Core.Animator.Data;
using UnityEngine;

namespace ElleLia.VF.Interaction.Logic
{
    [CreateAssetMenu(menuName = "Interaction/Interaction Scene Config")]
    public class InteractionSceneConfigSO : ScriptableObject
    {
        [SerializeField] private AnimationActionSO _interactionAnimDefinition;

        /// <summary>
        /// The animation an instigator plays when its interaction uses a tool.
        /// </summary>
        public AnimationActionSO InteractionAnimDefinition => _interactionAnimDefinition;
    }
}
