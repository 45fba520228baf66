using System;
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Items.Data;

namespace ElleLia.VF.Items.Inventory.Logic
{
    /// <summary>
    /// Item stacks of an object. A guid argument is the guid of an item with its own state; null, ""
    /// and an empty guid all mean the shared stack of items without one.
    /// </summary>
    public interface IInventoryObjectManager : ILogicManager<IObjectContainer>
    {
        event Action OnInventoryUpdate;

        event Action OnAddWeightConditionFailed;

        /// <summary>
        /// Stacks by item id, then by the item's guid key ("" for items without their own guid).
        /// </summary>
        Dictionary<UlongID, Dictionary<string, ItemStack>> ItemStacksLookup { get; }

        IEnumerable<ItemStack> Stacks { get; }

        ItemStack GetStack(Item p_item);

        ItemStack GetStack(UlongID p_id);

        ItemStack GetStack(ItemSchemeSO p_scheme);

        IEnumerable<ItemStack> GetStacks(ItemCategorySO p_category);

        int GetItemAmount(ItemSchemeSO p_scheme);

        bool HasItem(ItemSchemeSO p_scheme, string p_guid, int p_amount);

        bool Add(Item p_item, int p_amount);

        bool Add(ItemReference p_reference);

        bool Add(ItemSchemeSO p_scheme, string p_guid = "", int p_amount = 1);

        bool Add(UlongID p_id, string p_guid, int p_amount);

        bool Remove(Item p_item, int p_amount = 1);

        bool Remove(ItemSchemeSO p_scheme, string p_guid, int p_amount);

        bool Remove(UlongID p_id, string p_guid, int p_amount);
    }
}
