using ElleLia.Core.Architecture.Logic;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Logic
{
    public class InventoryObjectInstaller : ObjectContainerInstaller
    {
        /// <summary>
        /// Greatest total item weight the inventory holds; 0 for no limit.
        /// </summary>
        [SerializeField, Min(0)] private float _weightLimit;

        public override void Install()
        {
            new InventoryObjectManager(Container, _weightLimit);
        }
    }
}
