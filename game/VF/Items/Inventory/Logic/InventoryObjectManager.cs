/*
 * Holds an object's items as stacks in a two-level lookup: item id first, then a guid key. The
 * empty key is the shared stack for items without their own guid, and every other key holds the
 * stack of one guid in D format. All adds funnel into one AddToStack, which checks the amount and
 * the optional weight limit, creates the stack and its item lazily and raises OnInventoryUpdate.
 * All removes funnel into RemoveFromStack, which deletes emptied stacks and emptied id entries.
 * Scheme entry points turn the scheme into an id with GetItemID, so scheme-based and id-based
 * calls share keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Items.Data;

namespace ElleLia.VF.Items.Inventory.Logic
{
    public class InventoryObjectManager : LogicManager<IObjectContainer>, IInventoryObjectManager
    {
        /// <summary>
        /// Zero or negative disables the weight check in HasRoomFor.
        /// </summary>
        private readonly float _weightLimit;

        /// <param name="p_weightLimit">Greatest total weight held; 0 for no limit.</param>
        public InventoryObjectManager(IObjectContainer p_container, float p_weightLimit = 0) : base(p_container)
        {
            _weightLimit = p_weightLimit;
        }

        public event Action OnInventoryUpdate;

        public event Action OnAddWeightConditionFailed;

        public Dictionary<UlongID, Dictionary<string, ItemStack>> ItemStacksLookup { get; } = new Dictionary<UlongID, Dictionary<string, ItemStack>>();

        /// <summary>
        /// Copied into a new list on every read, so callers may add or remove while enumerating it,
        /// at the cost of an allocation.
        /// </summary>
        public IEnumerable<ItemStack> Stacks => ItemStacksLookup.Values.SelectMany(p_stacks => p_stacks.Values).ToList();

        public ItemStack GetStack(Item p_item)
        {
            return p_item == null ? null : FindStack(p_item.ID, GetGuidKey(p_item.Guid));
        }

        /// <summary>
        /// The shared stack of that id when there is one, else the first stack of it.
        /// </summary>
        public ItemStack GetStack(UlongID p_id)
        {
            if (!ItemStacksLookup.TryGetValue(p_id, out Dictionary<string, ItemStack> stacks))
            {
                return null;
            }

            // Example: with stacks under the shared key and under one guid, the shared one is
            // returned; with only guid keys, the result is whichever the dictionary enumerates
            // first.
            return stacks.TryGetValue(string.Empty, out ItemStack shared) ? shared : stacks.Values.FirstOrDefault();
        }

        public ItemStack GetStack(ItemSchemeSO p_scheme)
        {
            return p_scheme == null ? null : GetStack(GetItemID(p_scheme));
        }

        public IEnumerable<ItemStack> GetStacks(ItemCategorySO p_category)
        {
            return Stacks.Where(p_stack => p_stack.Item.ItemCategory == p_category).ToList();
        }

        public int GetItemAmount(ItemSchemeSO p_scheme)
        {
            if (p_scheme == null || !ItemStacksLookup.TryGetValue(GetItemID(p_scheme), out Dictionary<string, ItemStack> stacks))
            {
                return 0;
            }

            // Sums every stack of the id, shared and per-guid alike; a shared stack of 3 and two
            // guid stacks of 1 give 5.
            return stacks.Values.Sum(p_stack => p_stack.Amount);
        }

        public bool HasItem(ItemSchemeSO p_scheme, string p_guid, int p_amount)
        {
            if (p_scheme == null)
            {
                return false;
            }

            // Checks one stack only, unlike GetItemAmount: with two guid stacks of 1 each, asking
            // for 2 under the empty guid gives false. A malformed guid text throws from
            // GetGuidKey.
            ItemStack stack = FindStack(GetItemID(p_scheme), GetGuidKey(p_guid));

            return stack != null && stack.Amount >= p_amount;
        }

        public bool Add(Item p_item, int p_amount)
        {
            if (p_item == null)
            {
                return false;
            }

            // The passed item becomes the stack's item only when no stack exists yet; otherwise it
            // is not kept and only the amount is added.
            return AddToStack(p_item.ID, GetGuidKey(p_item.Guid), p_item.Data, () => p_item, p_amount);
        }

        public bool Add(ItemReference p_reference)
        {
            // Always targets the shared stack.
            return p_reference != null && Add(p_reference.ItemScheme, string.Empty, p_reference.GetAmount());
        }

        public bool Add(ItemSchemeSO p_scheme, string p_guid = "", int p_amount = 1)
        {
            if (p_scheme == null)
            {
                return false;
            }

            return AddToStack(GetItemID(p_scheme), p_scheme, p_guid, p_amount);
        }

        public bool Add(UlongID p_id, string p_guid, int p_amount)
        {
            string guidKey = GetGuidKey(p_guid);
            ItemStack stack = FindStack(p_id, guidKey);
            // An existing stack supplies its own item and data, so the database is consulted only
            // when a new stack is needed.
            if (stack != null)
            {
                return AddToStack(p_id, guidKey, stack.Item.Data, () => stack.Item, p_amount);
            }

            ItemsDatabaseSO database = Container.Scene.Project.Databases.GetElement<ItemsDatabaseSO>(true);

            return AddToStack(p_id, database.GetElementByID(p_id.Uint1, true), p_guid, p_amount);
        }

        public bool Remove(Item p_item, int p_amount = 1)
        {
            // Removal is all-or-nothing per stack; see RemoveFromStack.
            return p_item != null && RemoveFromStack(p_item.ID, GetGuidKey(p_item.Guid), p_amount);
        }

        public bool Remove(ItemSchemeSO p_scheme, string p_guid, int p_amount)
        {
            return p_scheme != null && RemoveFromStack(GetItemID(p_scheme), GetGuidKey(p_guid), p_amount);
        }

        public bool Remove(UlongID p_id, string p_guid, int p_amount)
        {
            return RemoveFromStack(p_id, GetGuidKey(p_guid), p_amount);
        }

        internal static UlongID GetItemID(ItemSchemeSO p_scheme)
        {
            return new UlongID(p_scheme.ElementID.Value);
        }

        internal static string GetGuidKey(Guid p_guid)
        {
            // Guid.Empty maps to the shared key; any other guid becomes its lowercase hyphenated D
            // form, so keys built from a Guid and from text agree.
            return p_guid == Guid.Empty ? string.Empty : p_guid.ToString("D");
        }

        /// <exception cref="FormatException">The text is neither empty nor a guid.</exception>
        internal static string GetGuidKey(string p_guid)
        {
            return GetGuidKey(ItemsUtils.ParseGuid(p_guid));
        }

        private ItemStack FindStack(UlongID p_id, string p_guidKey)
        {
            return ItemStacksLookup.TryGetValue(p_id, out Dictionary<string, ItemStack> stacks)
                && stacks.TryGetValue(p_guidKey, out ItemStack stack)
                ? stack
                : null;
        }

        private bool AddToStack(UlongID p_id, ItemSchemeSO p_scheme, string p_guid, int p_amount)
        {
            Guid guid = ItemsUtils.ParseGuid(p_guid);

            // The factory defers CreateEntity until AddToStack knows a new stack is needed, so
            // refused or merged adds create no item.
            return AddToStack(p_id, GetGuidKey(guid), p_scheme.Data, () => p_scheme.CreateEntity(p_id, guid), p_amount);
        }

        /// <summary>
        /// Adds to the stack under the id and guid key; <paramref name="p_createItem"/> gives the item of
        /// a new stack.
        /// </summary>
        private bool AddToStack(UlongID p_id, string p_guidKey, ItemData p_data, Func<Item> p_createItem, int p_amount)
        {
            // Zero or negative amounts are refused before any event fires or any entry is created.
            if (p_amount <= 0)
            {
                return false;
            }

            // Weight is checked before the lookup is touched, so a refused add leaves no empty id
            // entry behind.
            if (!HasRoomFor(p_data, p_amount))
            {
                OnAddWeightConditionFailed?.Invoke();
                return false;
            }

            if (!ItemStacksLookup.TryGetValue(p_id, out Dictionary<string, ItemStack> stacks))
            {
                stacks = new Dictionary<string, ItemStack>();
                ItemStacksLookup.Add(p_id, stacks);
            }

            if (!stacks.TryGetValue(p_guidKey, out ItemStack stack))
            {
                // The stack is created at 0 and raised below, so new and existing stacks share one
                // increment path.
                stack = new ItemStack(p_createItem(), 0);
                stacks.Add(p_guidKey, stack);
            }

            stack.Amount += p_amount;
            OnInventoryUpdate?.Invoke();

            return true;
        }

        private bool RemoveFromStack(UlongID p_id, string p_guidKey, int p_amount)
        {
            ItemStack stack = FindStack(p_id, p_guidKey);
            // Refuses rather than clamps: removing 5 from a stack of 3 changes nothing and returns
            // false.
            if (p_amount <= 0 || stack == null || stack.Amount < p_amount)
            {
                return false;
            }

            stack.Amount -= p_amount;
            // Dropping emptied stacks, then emptied id entries, keeps the lookup and Stacks free
            // of zero-amount entries.
            if (stack.Amount == 0)
            {
                Dictionary<string, ItemStack> stacks = ItemStacksLookup[p_id];
                stacks.Remove(p_guidKey);
                if (stacks.Count == 0)
                {
                    ItemStacksLookup.Remove(p_id);
                }
            }

            OnInventoryUpdate?.Invoke();

            return true;
        }

        private bool HasRoomFor(ItemData p_data, int p_amount)
        {
            if (_weightLimit <= 0 || p_data == null)
            {
                return true;
            }

            // Recomputed from all stacks on every add; items without data count as weight 0.
            float weight = Stacks.Sum(p_stack => (p_stack.Item.Data?.Weight ?? 0) * p_stack.Amount);

            // Example: with a limit of 10 and 6 already held, adding 2 items of weight 2 gives 10
            // and passes; adding 3 gives 12 and fails.
            return weight + p_data.Weight * p_amount <= _weightLimit;
        }
    }
}
