using System;
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Interaction.Logic;

namespace ElleLia.VF.Construction.Logic
{
    /// <summary>
    /// A part of a construction (chest, plate...) on a child GameObject with its own ObjectInstaller. It is an
    /// installer itself only to learn when that container is initialized: a construction can be built while the
    /// child has not woken yet, and the build completes then.
    /// </summary>
    public class FunctionalObject : ObjectContainerInstaller
    {
        private bool _containerInitialized;
        private Action<FunctionalObject> _pendingBuild;

        public IEnumerable<IInteractableObjectManager> Interactables =>
            _containerInitialized
                ? Installer.ObjectContainer.GetElements<IInteractableObjectManager>()
                : Enumerable.Empty<IInteractableObjectManager>();

        internal ObjectInstaller Installer => GetComponent<ObjectInstaller>();

        public override void Install()
        {
            new InitializationListener(Container, this);
        }

        /// <summary>
        /// Activates the object and calls <paramref name="p_onBuilt"/> once its container is initialized.
        /// </summary>
        internal void Build(Action<FunctionalObject> p_onBuilt)
        {
            _pendingBuild = p_onBuilt;
            gameObject.SetActive(true);
            CompletePendingBuild();
        }

        private void ContainerInitialized()
        {
            _containerInitialized = true;
            CompletePendingBuild();
        }

        private void CompletePendingBuild()
        {
            if (!_containerInitialized || _pendingBuild == null)
            {
                return;
            }

            var onBuilt = _pendingBuild;
            _pendingBuild = null;
            onBuilt(this);
        }

        private class InitializationListener : LogicManager<IObjectContainer>, ILogicManager<IObjectContainer>
        {
            private readonly FunctionalObject _functionalObject;

            public InitializationListener(IObjectContainer p_container, FunctionalObject p_functionalObject) : base(p_container)
            {
                _functionalObject = p_functionalObject;
            }

            public void InitializeElement()
            {
                _functionalObject.ContainerInitialized();
            }
        }
    }
}
