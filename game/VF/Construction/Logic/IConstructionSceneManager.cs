using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Construction.Data;

namespace ElleLia.VF.Construction.Logic
{
    public interface IConstructionSceneManager : ILogicManager<ISceneContainer>
    {
        ConstructionSceneConfigSO Config { get; }

        event Action<IConstruction> OnConstructionAdded;

        event Action<IConstruction> OnConstructionRemoved;

        /// <summary>
        /// Called by a construction when it is enabled.
        /// </summary>
        void AddConstruction(IConstruction p_construction);

        /// <summary>
        /// Called by a construction when it is disabled.
        /// </summary>
        void RemoveConstruction(IConstruction p_construction);
    }
}
