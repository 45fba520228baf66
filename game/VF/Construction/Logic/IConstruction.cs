using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Construction.Data;
using UnityEngine;

namespace ElleLia.VF.Construction.Logic
{
    public interface IConstruction : ILogicManager<IObjectContainer>
    {
        ConstructionState State { get; }

        IConstructionImplementer Implementer { get; }

        ConstructionBlueprintSO Blueprint { get; }

        GameObject GameObject { get; }

        ConstructionVisualizerReferences VisualizerReferences { get; }

        ConstructionSite Site { get; }

        event Action<IConstruction> OnStateChanged;

        /// <summary>
        /// The listener receives the definition of every upgrade of the site that is a <typeparamref name="TUpgrade"/>
        /// and is built, including those built before the listener was added.
        /// </summary>
        void AddBuiltUpgradeListener<TUpgrade>(Action<TUpgrade> p_listener);
    }
}
