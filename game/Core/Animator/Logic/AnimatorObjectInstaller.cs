/*
 * Installs animator logic by creating an AnimatorObjectManager for the object container this
 * component's GameObject provides.
 */
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.Core.Animator.Logic
{
    public class AnimatorObjectInstaller : ObjectContainerInstaller
    {
        public override void Install()
        {
            new AnimatorObjectManager(Container);
        }
    }
}
