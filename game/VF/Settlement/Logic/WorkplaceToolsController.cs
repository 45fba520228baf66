using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Items.Data;

namespace ElleLia.VF.Settlement.Logic
{
    /// <summary>
    /// Picks tools from the chest of the building on the given container.
    /// </summary>
    public class WorkplaceToolsController
    {
        private readonly IObjectContainer _container;

        public WorkplaceToolsController(IObjectContainer p_container)
        {
            _container = p_container;
        }

        /// <summary>
        /// Among the chest's tools of <paramref name="p_category"/> with at least <paramref name="p_minDurability"/>,
        /// the highest tier, then the most durable; null when there is none (or no chest yet).
        /// </summary>
        public ToolItem GetBestTool(ItemCategorySO p_category, float p_minDurability)
        {
            var inventory = _container.GetElement<IBuildingChestable>()?.Chest?.Inventory;
            if (inventory == null)
            {
                return null;
            }

            return inventory.Stacks
                .Select(p_stack => p_stack.Item)
                .OfType<ToolItem>()
                .Where(p_tool => p_tool.ItemCategory == p_category && p_tool.Durability >= p_minDurability)
                .OrderByDescending(p_tool => p_tool.Tier)
                .ThenByDescending(p_tool => p_tool.Durability)
                .FirstOrDefault();
        }
    }
}
