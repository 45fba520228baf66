/*
 * Holds one construction's state, site and visuals, and relays its events. The State setter only
 * moves forward, one step at a time, and builds the site's functional objects on reaching Built.
 * EnableElement applies the starting state and registers with the scene's construction manager,
 * DisableElement unregisters, and DisposeElement unhooks from the site. Upgrade listeners are
 * wrapped to filter by type; each one receives the upgrades already built and every upgrade built
 * afterwards.
 */
using System;
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Construction.Data;
using UnityEngine;

namespace ElleLia.VF.Construction.Logic
{
    /// <summary>
    /// A construction on its object. The starting state is applied when the object is first enabled, after every
    /// element of the container has been initialized, so their state listeners see it (unless the state was
    /// already moved past it).
    /// </summary>
    public class Construction : LogicManager<IObjectContainer>, IConstruction
    {
        private readonly ConstructionBlueprintSO _blueprint;
        private readonly ConstructionSite _site;
        private readonly ConstructionVisualizerReferences _visualizerReferences;
        private readonly ConstructionState _startingState;
        private readonly List<Action<ScriptableObject>> _upgradeListeners = new List<Action<ScriptableObject>>();

        private ConstructionState _state = ConstructionState.Placing;

        public Construction(
            IObjectContainer p_container,
            ConstructionBlueprintSO p_blueprint,
            ConstructionSite p_site,
            ConstructionVisualizerReferences p_visualizerReferences,
            ConstructionState p_startingState
        ) : base(p_container)
        {
            _blueprint = p_blueprint;
            // A null site or null visualizer references is replaced by an empty default, so later
            // calls need no null checks.
            _site = p_site ?? new ConstructionSite();
            _visualizerReferences = p_visualizerReferences ?? new ConstructionVisualizerReferences();
            _startingState = p_startingState;

            // Subscribed here and removed only in DisposeElement, so upgrades built while the
            // element is disabled still reach listeners.
            _site.OnUpgradeBuilt += UpgradeBuiltHandler;
        }

        /// <summary>
        /// Moving forward goes through every state in between, raising <see cref="OnStateChanged"/> for each;
        /// reaching Built first builds the site's functional objects.
        /// </summary>
        public ConstructionState State
        {
            get => _state;
            set
            {
                // A value at or below the current state does nothing, so the state never goes
                // back. Setting a value two states ahead raises OnStateChanged twice, once per
                // step.
                while (_state < value)
                {
                    _state++;
                    if (_state == ConstructionState.Built)
                    {
                        // Built before the event is raised, so handlers for the Built step already
                        // find the functional objects.
                        _site.BuildFunctionalObjects();
                    }

                    OnStateChanged?.Invoke(this);
                }
            }
        }

        public IConstructionImplementer Implementer => Container.GetElement<IConstructionImplementer>();

        public ConstructionBlueprintSO Blueprint => _blueprint;

        public GameObject GameObject => Container.GameObject;

        public ConstructionVisualizerReferences VisualizerReferences => _visualizerReferences;

        public ConstructionSite Site => _site;

        public event Action<IConstruction> OnStateChanged;

        public void EnableElement()
        {
            // Forward only: a state that was already moved past the starting one is kept.
            if (_startingState > _state)
            {
                State = _startingState;
            }

            // If the scene has no construction manager, the null-conditional skips registration.
            // AddConstruction ignores duplicates, so enabling again does not register twice.
            Container.Scene.GetElement<IConstructionSceneManager>()?.AddConstruction(this);
        }

        public void DisableElement()
        {
            Container.Scene.GetElement<IConstructionSceneManager>()?.RemoveConstruction(this);
        }

        public void DisposeElement()
        {
            _site.OnUpgradeBuilt -= UpgradeBuiltHandler;
        }

        public void AddBuiltUpgradeListener<TUpgrade>(Action<TUpgrade> p_listener)
        {
            // The wrapper filters by type: an upgrade that is not a TUpgrade never reaches
            // p_listener.
            Action<ScriptableObject> listener = p_upgrade =>
            {
                if (p_upgrade is TUpgrade upgrade)
                {
                    p_listener(upgrade);
                }
            };
            _upgradeListeners.Add(listener);

            // Replays the upgrades built so far, so a listener added late still receives them.
            foreach (var element in _site.GetUpgradesElements())
            {
                if (element.IsBuilt)
                {
                    listener(element.Upgrade);
                }
            }
        }

        private void UpgradeBuiltHandler(ConstructionStageElement p_element)
        {
            // Loops over a copy, so a listener that adds another listener during the call does not
            // change the list being enumerated.
            foreach (var listener in _upgradeListeners.ToArray())
            {
                listener(p_element.Upgrade);
            }
        }
    }
}
