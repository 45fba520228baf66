using UnityEngine;

namespace ElleLia.Core.Animator.Data
{
    /// <summary>
    /// An animation a character can be told to play; the engine knows it by the asset.
    /// </summary>
    [CreateAssetMenu(menuName = "Animator/Animation Action")]
    public class AnimationActionSO : ScriptableObject
    {
    }
}
