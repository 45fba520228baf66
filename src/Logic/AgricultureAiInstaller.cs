/*
 * Creates an agriculture AI manager for this installer's container when Install runs.
 */
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Agriculture.Logic
{
    public class AgricultureAiInstaller : ObjectContainerInstaller
    {
        public override void Install()
        {
            new AgricultureAiManager(Container);
        }
    }
}
