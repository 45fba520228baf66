/*
 * Implemented by workplaces that expose an efficiency controller.
 */
namespace ElleLia.VF.Settlement.Logic
{
    public interface IWorkplaceEfficiencyControllable
    {
        WorkplaceEfficiencyController EfficiencyController { get; }
    }
}
