/*
 * Contract for an AI that links a workplace building with a settler.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Settlement.Logic
{
    public interface IWorkplaceAiManager : ILogicManager<IObjectContainer>
    {
        IWorkplaceBuilingManager Workplace { get; }

        ISettlerAiManager Settler { get; }
    }
}
