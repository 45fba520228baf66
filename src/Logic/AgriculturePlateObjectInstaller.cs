/*
 * Creates an AgriculturePlateObjectManager for this container from the plate data asset assigned
 * in the inspector.
 */
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Agriculture.Data;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic {
    internal class AgriculturePlateObjectInstaller : ObjectContainerInstaller {
        [SerializeField] private AgriculturePlateObjectData _data;

        public override void Install() {
            new AgriculturePlateObjectManager(Container, _data);
        }
    }
}
