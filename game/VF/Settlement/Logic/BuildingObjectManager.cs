/*
 * Base for buildings that live on a construction. On initialize it finds the object's construction
 * and listens for its state changes and for functional objects built on its site; on dispose it
 * stops listening. The chest is captured from the first built functional object whose container
 * has a chest manager, then announced through OnChestInstantiated. Subclasses supply the
 * profession and may override the hooks.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Settlement.Data;

namespace ElleLia.VF.Settlement.Logic
{
    /// <summary>
    /// A building on a construction's object. Its chest is the first chest among the site's functional objects,
    /// known once that functional object is built.
    /// </summary>
    public abstract class BuildingObjectManager<TConfig> : LogicManager<IObjectContainer>, IBuildingObjectManager<TConfig>, IConstructionImplementer, IBuildingChestable
        where TConfig : BuildingConfigSO
    {
        private readonly TConfig _config;
        private IConstruction _construction;
        private IChestObjectManager _chest;

        protected BuildingObjectManager(IObjectContainer p_container, TConfig p_config) : base(p_container)
        {
            _config = p_config;
        }

        public TConfig Config => _config;

        public IConstruction Construction => _construction;

        public IChestObjectManager Chest => _chest;

        public abstract SettlerProfessionDefinitionSO SettlersProfession { get; }

        /// <summary>
        /// Raised with this building and its chest when the chest is found.
        /// </summary>
        public event Action<object, object> OnChestInstantiated;

        public virtual void InitializeElement()
        {
            _construction = Container.GetElement<IConstruction>(true);
            // InitializeElement must run before DisposeElement, which reads the construction
            // fetched here.
            _construction.OnStateChanged += StateChangedHandler;
            _construction.Site.OnFunctionalObjectBuilt += FunctionalObjectBuilt;
        }

        public virtual void DisposeElement()
        {
            _construction.OnStateChanged -= StateChangedHandler;
            _construction.Site.OnFunctionalObjectBuilt -= FunctionalObjectBuilt;
        }

        protected virtual void FunctionalObjectBuilt(FunctionalObject p_fo, ObjectInstaller p_objInstaller)
        {
            // Once a chest is known, later functional objects are ignored, so the base code raises
            // the event at most once.
            if (_chest != null)
            {
                return;
            }

            var chest = p_objInstaller.ObjectContainer.GetElement<IChestObjectManager>();
            // A functional object without a chest is skipped, and the building keeps waiting for
            // one.
            if (chest == null)
            {
                return;
            }

            _chest = chest;
            OnChestInstantiated?.Invoke(this, chest);
        }

        /// <summary>
        /// Empty hook that subclasses override to react to construction state changes.
        /// </summary>
        protected virtual void StateChangedHandler(IConstruction p_construction)
        {
        }
    }
}
