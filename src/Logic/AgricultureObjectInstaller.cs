/*
 * Creates an agriculture object manager for the container, passing it the sowing settings assigned
 * in the inspector.
 */
using ElleLia.Core.Architecture.Logic;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic
{
    public class AgricultureObjectInstaller : ObjectContainerInstaller
    {
        [SerializeField]
        private AgricultureObjectData _data;

        public override void Install()
        {
            new AgricultureObjectManager(Container, _data);
        }
    }
}
