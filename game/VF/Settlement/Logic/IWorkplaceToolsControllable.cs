using ElleLia.VF.Items.Data;

namespace ElleLia.VF.Settlement.Logic
{
    public interface IWorkplaceToolsControllable
    {
        /// <summary>
        /// The tool categories the workplace needs and has no tool of with at least
        /// <paramref name="p_minDurability"/>.
        /// </summary>
        ItemCategorySO[] GetMissingTools(float p_minDurability = 1);
    }
}
