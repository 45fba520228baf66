/*
 * Empty marker interface for item schemes whose items can be equipped.
 */
namespace ElleLia.VF.Items.Inventory.Equipment.Data
{
    public interface IEquippableItemScheme
    {
    }
}
