/*
 * Installer that, on Install, constructs an AgricultureInteractableManager from the inherited
 * Container and the agriculture object references assigned in the Inspector.
 */
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Agriculture.Data;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic
{
    public class AgricultureInteractableInstaller : ObjectContainerInstaller
    {
        [SerializeField] private AgricultureObjectReferences _references;

        public override void Install()
        {
            new AgricultureInteractableManager(Container, _references);
        }
    }
}
