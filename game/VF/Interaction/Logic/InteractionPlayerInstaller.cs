/*
 * Installer that adds an InteractionPlayerManager to its object container.
 */
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Interaction.Logic
{
    public class InteractionPlayerInstaller : ObjectContainerInstaller
    {
        public override void Install()
        {
            new InteractionPlayerManager(Container);
        }
    }
}
