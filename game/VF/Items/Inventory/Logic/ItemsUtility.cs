/*
 * Helpers that find the first stack whose item is of a given type, searching a single inventory, a
 * workplace's chest, or every registered storage in turn.
 */
using System.Linq;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Settlement.Logic;

namespace ElleLia.VF.Items.Inventory.Logic
{
    public static class ItemsUtility
    {
        /// <summary>
        /// The first stack in the workplace's chest whose item is <typeparamref name="TItem"/>; null
        /// when the workplace has no chest (yet) or none.
        /// </summary>
        public static ItemStack GetItemOfTypeFromWorkplace<TItem>(IWorkplaceBuilingManager p_workplace) where TItem : Item
        {
            // A null workplace, or one that is not chestable, fails the type test and gives null.
            return p_workplace is IBuildingChestable chestable ? GetItemOfType<TItem>(chestable.Chest?.Inventory) : null;
        }

        public static ItemStack GetItemOfTypeFromStorages<TItem>(IStorageSceneManager p_storages) where TItem : Item
        {
            if (p_storages == null)
            {
                return null;
            }

            // Storage order decides which match wins; the first storage holding any matching stack
            // is returned.
            foreach (IInventoryObjectManager storage in p_storages.Storages)
            {
                ItemStack stack = GetItemOfType<TItem>(storage);
                if (stack != null)
                {
                    return stack;
                }
            }

            return null;
        }

        internal static ItemStack GetItemOfType<TItem>(IInventoryObjectManager p_inventory) where TItem : Item
        {
            // The is test also matches subclasses of TItem.
            return p_inventory?.Stacks.FirstOrDefault(p_stack => p_stack.Item is TItem);
        }
    }
}
