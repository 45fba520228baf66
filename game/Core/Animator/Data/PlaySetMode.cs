/*
 * Ways an animation play request is applied; OverwriteCurrent is the only member.
 */
namespace ElleLia.Core.Animator.Data
{
    public enum PlaySetMode
    {
        OverwriteCurrent = 0,
    }
}
