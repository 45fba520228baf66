using UnityEngine;

namespace ElleLia.Core.Animator.Data
{
    [CreateAssetMenu(menuName = "Animator/Animation Event Definition")]
    public class AnimationEventDefinitionSO : ScriptableObject
    {
        [SerializeField] private string _name;

        /// <summary>
        /// The name the animation clips raise the event with.
        /// </summary>
        public string Name => _name;
    }
}
