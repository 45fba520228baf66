/*
 * Installer that builds a Construction on its object container from the serialized blueprint,
 * site, visualizer references and starting state.
 */
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Construction.Data;
using UnityEngine;

namespace ElleLia.VF.Construction.Logic
{
    public class ConstructionInstaller : ObjectContainerInstaller
    {
        [SerializeField] private ConstructionBlueprintSO _blueprint;
        [SerializeField] private ConstructionSite _site;
        [SerializeField] private ConstructionVisualizerReferences _visualizerReferences;
        /// <summary>
        /// Applied the first time the construction is enabled, and only when it is ahead of the
        /// current state.
        /// </summary>
        [SerializeField] private ConstructionState _startingState;

        public override void Install()
        {
            new Construction(Container, _blueprint, _site, _visualizerReferences, _startingState);
        }
    }
}
