/*
 * Install creates a WorkplaceAiManager, passing the installer's Container to it.
 */
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Settlement.Logic
{
    public class WorkplaceAiInstaller : ObjectContainerInstaller
    {
        public override void Install()
        {
            new WorkplaceAiManager(Container);
        }
    }
}
