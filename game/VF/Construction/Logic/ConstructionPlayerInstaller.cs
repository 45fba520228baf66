/*
 * Installer that adds a ConstructionPlayerManager to its object container.
 */
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Construction.Logic
{
    public class ConstructionPlayerInstaller : ObjectContainerInstaller
    {
        public override void Install()
        {
            new ConstructionPlayerManager(Container);
        }
    }
}
