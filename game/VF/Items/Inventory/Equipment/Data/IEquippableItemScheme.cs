using ElleLia.Core.Statistics.Data;

namespace ElleLia.VF.Items.Inventory.Equipment.Data
{
    public interface IEquippableItemScheme
    {
        EquippableItemData EquippableData { get; }

        StatModifiersReference[] StatModifiers { get; }
    }
}
