using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Items.Inventory.Logic
{
    /// <summary>
    /// Makes the object a storage of the scene; the object also needs an <see cref="InventoryObjectInstaller"/>.
    /// </summary>
    public class StorageObjectInstaller : ObjectContainerInstaller
    {
        public override void Install()
        {
            new StorageObjectManager(Container);
        }
    }
}
