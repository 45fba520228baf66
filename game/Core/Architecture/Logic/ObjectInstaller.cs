using System;
using UnityEngine;

namespace ElleLia.Core.Architecture.Logic
{
    /// <summary>
    /// Owns the container of its GameObject: builds it, runs every installer on the GameObject, and drives the
    /// elements' lifecycle with the GameObject's. Installers are added before the GameObject first becomes active.
    /// </summary>
    public class ObjectInstaller : MonoBehaviour
    {
        [SerializeField] private SceneContainer _scene;
        [SerializeField] private bool _isPlayer;
        [SerializeField] private string _guid;

        private ObjectContainer _container;

        public ObjectContainer ObjectContainer => _container;

        private void Awake()
        {
            var guid = string.IsNullOrEmpty(_guid) ? Guid.NewGuid() : Guid.Parse(_guid);
            _container = new ObjectContainer(gameObject, _scene, _isPlayer, guid);
            _scene.AddObject(_container);

            foreach (var installer in GetComponents<ObjectContainerInstaller>())
            {
                installer.Install();
            }

            _container.InitializeElements();
        }

        private void OnEnable()
        {
            _container.EnableElements();
        }

        private void OnDisable()
        {
            _container.DisableElements();
        }

        private void OnDestroy()
        {
            _container.DisposeElements();
            _scene.RemoveObject(_container);
        }
    }
}
