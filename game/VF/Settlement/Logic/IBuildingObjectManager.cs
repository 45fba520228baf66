/*
 * Object-level contract for a building, typed by the config asset that describes it.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Settlement.Data;

namespace ElleLia.VF.Settlement.Logic
{
    public interface IBuildingObjectManager<TConfig> : ILogicManager<IObjectContainer> where TConfig : BuildingConfigSO
    {
        TConfig Config { get; }
    }
}
