using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using Zenject;

namespace ElleLia.Core.Architecture.Logic
{
    /// <summary>
    /// The scene: its managers, the object containers living in it and the scene's Zenject container.
    /// </summary>
    public class SceneContainer : ElementsContainer<ISceneContainer>, ISceneContainer
    {
        private readonly ProjectContainer _project;
        private readonly List<ObjectContainer> _objects = new List<ObjectContainer>();

        public SceneContainer(ProjectContainer p_project)
        {
            _project = p_project;
        }

        public IProjectContainer Project => _project;

        public DiContainer DiContainer { get; } = new DiContainer();

        public IReadOnlyList<ObjectContainer> Objects => _objects;

        public T ResolveFromZenject<T>()
        {
            return DiContainer.Resolve<T>();
        }

        /// <summary>
        /// Binds the scene, runs its installers and builds their non-lazy bindings, then starts every scene element.
        /// </summary>
        public void Install(params ScriptableObjectInstaller[] p_installers)
        {
            DiContainer.BindInstance<ISceneContainer>(this);
            foreach (var installer in p_installers)
            {
                DiContainer.Install(installer);
            }

            DiContainer.ResolveRoots();
            InitializeElements();
            EnableElements();
        }

        internal void AddObject(ObjectContainer p_object)
        {
            _objects.Add(p_object);
            if (p_object.IsPlayer)
            {
                _project.Player = p_object;
            }
        }

        internal void RemoveObject(ObjectContainer p_object)
        {
            _objects.Remove(p_object);
        }
    }
}
