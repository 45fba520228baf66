using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Settlement.Logic
{
    /// <summary>
    /// The workplace of the settler on the same object. The workplace's settlers controller sets it when the settler
    /// is hired and clears it when the settler is dismissed.
    /// </summary>
    public class WorkplaceAiManager : LogicManager<IObjectContainer>, IWorkplaceAiManager
    {
        private IWorkplaceBuilingManager _workplace;

        public WorkplaceAiManager(IObjectContainer p_container) : base(p_container)
        {
        }

        public IWorkplaceBuilingManager Workplace => _workplace;

        public ISettlerAiManager Settler => Container.GetElement<ISettlerAiManager>();

        public void SetWorkplace(IWorkplaceBuilingManager p_workplace)
        {
            _workplace = p_workplace;
        }
    }
}
