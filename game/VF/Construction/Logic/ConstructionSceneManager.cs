/*
 * Registry of the scene's enabled constructions, together with the scene's construction config. A
 * Construction adds itself when enabled and removes itself when disabled, and each actual change
 * raises the matching event.
 */
using System;
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Construction.Data;

namespace ElleLia.VF.Construction.Logic
{
    public class ConstructionSceneManager : LogicManager<ISceneContainer>, IConstructionSceneManager
    {
        private readonly ConstructionSceneConfigSO _config;
        private readonly List<IConstruction> _constructions = new List<IConstruction>();

        public ConstructionSceneManager(ISceneContainer p_container, ConstructionSceneConfigSO p_config) : base(p_container)
        {
            _config = p_config;
        }

        public ConstructionSceneConfigSO Config => _config;

        public event Action<IConstruction> OnConstructionAdded;

        public event Action<IConstruction> OnConstructionRemoved;

        public void AddConstruction(IConstruction p_construction)
        {
            // Duplicates are ignored, so OnConstructionAdded fires once per construction until it
            // is removed.
            if (_constructions.Contains(p_construction))
            {
                return;
            }

            _constructions.Add(p_construction);
            OnConstructionAdded?.Invoke(p_construction);
        }

        public void RemoveConstruction(IConstruction p_construction)
        {
            // Remove returns false for a construction that is not listed, so no removal event
            // fires for it.
            if (_constructions.Remove(p_construction))
            {
                OnConstructionRemoved?.Invoke(p_construction);
            }
        }
    }
}
