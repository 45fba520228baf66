/*
 * Keeps the scene's list of storage inventories and answers item queries across them. Every query
 * searches in registration order and stops at the first storage that can answer. Registration
 * ignores null and duplicates, and removing an unlisted storage does nothing.
 */
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Items.Data;

namespace ElleLia.VF.Items.Inventory.Logic
{
    public class StorageSceneManager : LogicManager<ISceneContainer>, IStorageSceneManager
    {
        private readonly List<IInventoryObjectManager> _storages = new List<IInventoryObjectManager>();

        public StorageSceneManager(ISceneContainer p_scene) : base(p_scene)
        {
        }

        public IReadOnlyList<IInventoryObjectManager> Storages => _storages;

        public void AddStorage(IInventoryObjectManager p_storage)
        {
            if (p_storage != null && !_storages.Contains(p_storage))
            {
                _storages.Add(p_storage);
            }
        }

        public void RemoveStorage(IInventoryObjectManager p_storage)
        {
            _storages.Remove(p_storage);
        }

        public ItemStack GetStack(ItemSchemeSO p_scheme)
        {
            foreach (IInventoryObjectManager storage in _storages)
            {
                ItemStack stack = storage.GetStack(p_scheme);
                if (stack != null)
                {
                    return stack;
                }
            }

            return null;
        }

        public bool Remove(ItemSchemeSO p_scheme, string p_guid, int p_amount)
        {
            foreach (IInventoryObjectManager storage in _storages)
            {
                // Each storage is asked for the whole amount, and amounts are not split across
                // storages; with InventoryObjectManager storages holding 2 and 3, removing 4
                // returns false and removes nothing.
                if (storage.Remove(p_scheme, p_guid, p_amount))
                {
                    return true;
                }
            }

            return false;
        }

        public bool Remove(Item p_item, int p_amount)
        {
            foreach (IInventoryObjectManager storage in _storages)
            {
                // Same first-success rule; the item's id and guid pick the stack inside each
                // storage.
                if (storage.Remove(p_item, p_amount))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
