/*
 * Zenject installer asset that binds the agriculture scene config as a single instance, and binds
 * IAgricultureSceneManager to one AgricultureSceneManager constructed with that config. NonLazy
 * makes the container create both bindings eagerly.
 */
using ElleLia.VF.Agriculture.Data;
using UnityEngine;
using Zenject;

namespace ElleLia.VF.Agriculture.Logic {
    [CreateAssetMenu(fileName = "Agriculture_Scene_Installer",
        menuName = "Installers/Agriculture/Agriculture Scene Installer")]
    public class AgricultureSceneInstaller : ScriptableObjectInstaller {
        [SerializeField] private AgricultureSceneConfigSO _config;

        public override void InstallBindings() {
            Container.BindInstance(_config).AsSingle().NonLazy();
            Container.Bind<IAgricultureSceneManager>().To<AgricultureSceneManager>().AsSingle().WithArguments(_config)
                .NonLazy();
        }
    }
}
