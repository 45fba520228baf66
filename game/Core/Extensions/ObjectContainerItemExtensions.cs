using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;

namespace ElleLia.Core.Extensions
{
    public static class ObjectContainerItemExtensions
    {
        /// <summary>
        /// The first stack whose item is <typeparamref name="TItem"/> in the container's own inventory,
        /// else in the scene's storages; null when neither has one.
        /// </summary>
        public static ItemStack GetItemOfTypeFromInventoryOrStorages<TItem>(this IObjectContainer p_container) where TItem : Item
        {
            return ItemsUtility.GetItemOfType<TItem>(p_container.GetElement<IInventoryObjectManager>())
                ?? ItemsUtility.GetItemOfTypeFromStorages<TItem>(p_container.Scene?.GetElement<IStorageSceneManager>());
        }
    }
}
