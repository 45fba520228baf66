namespace ElleLia.VF.Items.Data
{
    /// <summary>
    /// An amount of one item. Inventories own their stacks and change the amount; equipment slots
    /// hold the inventory's stack itself, so they see the same amount.
    /// </summary>
    public class ItemStack
    {
        public ItemStack(Item p_item, int p_amount)
        {
            Item = p_item;
            Amount = p_amount;
        }

        public Item Item { get; }

        public int Amount { get; internal set; }
    }
}
