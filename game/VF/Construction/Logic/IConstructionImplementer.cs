using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Construction.Logic
{
    /// <summary>
    /// The element that gives a construction its function (a building), on the construction's container.
    /// </summary>
    public interface IConstructionImplementer : ILogicManager<IObjectContainer>
    {
        IConstruction Construction { get; }
    }
}
