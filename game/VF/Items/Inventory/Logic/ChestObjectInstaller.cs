using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Items.Inventory.Logic
{
    /// <summary>
    /// Makes the object a chest; the object also needs an <see cref="InventoryObjectInstaller"/>.
    /// </summary>
    public class ChestObjectInstaller : ObjectContainerInstaller
    {
        public override void Install()
        {
            new ChestObjectManager(Container);
        }
    }
}
