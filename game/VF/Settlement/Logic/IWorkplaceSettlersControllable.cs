namespace ElleLia.VF.Settlement.Logic
{
    /// <summary>
    /// Implemented by workplaces that expose a settlers controller.
    /// </summary>
    public interface IWorkplaceSettlersControllable
    {
        WorkplaceSettlersController SettlersController { get; }
    }
}
