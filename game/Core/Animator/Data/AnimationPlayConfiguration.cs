/*
 * Options for playing an animation; PlaySetMode is its only setting.
 */
namespace ElleLia.Core.Animator.Data
{
    public class AnimationPlayConfiguration
    {
        public PlaySetMode PlaySetMode { get; set; }
    }
}
