/*
 * Tracks items an AI worker has collected and moves them into the storage of its workplace.
 * InitializeElement fetches the workplace and inventory managers from the same container, and it
 * must run before TransferItemsToWorkplace. Callers record pickups with AddCollectedItem. A
 * transfer moves each recorded entry from the worker's inventory into the farmshed chest, then
 * empties the list.
 */
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Save.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Settlement.Logic;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic
{
    public class AgricultureAiManager : LogicManager<IObjectContainer>, IAgricultureAiManager
    {
        /// <summary>
        /// Exposes the live list, not a copy, so callers see later additions and clears.
        /// </summary>
        public List<(Item item, int amount)> CollectedItems => _collectedItems;

        private IWorkplaceAiManager _workplaceManager;
        private IInventoryObjectManager _inventoryManager;
        private readonly List<(Item item, int amount)> _collectedItems = new List<(Item item, int amount)>();

        public AgricultureAiManager(IObjectContainer p_container) : base(p_container)
        {

        }

        public void InitializeElement()
        {
            _workplaceManager = Container.GetElement<IWorkplaceAiManager>();
            _inventoryManager = Container.GetElement<IInventoryObjectManager>();
        }

        public void TransferItemsToWorkplace()
        {
            var farmshedObjectManager = _workplaceManager.Workplace as FarmshedObjectManager;
            // When the workplace is not a farmshed, nothing moves and the recorded list is kept
            // for a later call.
            if (farmshedObjectManager == null)
            {
                return;
            }

            // Entries are not merged, so the same item recorded twice is added and removed twice,
            // once per entry.
            foreach (var (item, amount) in _collectedItems)
            {
                farmshedObjectManager.Chest.Inventory.Add(item, amount);
                _inventoryManager.Remove(item, amount);
            }
            ClearCollectedItems();
        }

        public void AddCollectedItem(Item p_item, int p_amount = 1)
        {
            _collectedItems.Add((p_item, p_amount));
        }

        public void ClearCollectedItems()
        {
            _collectedItems.Clear();
        }
    }
}
