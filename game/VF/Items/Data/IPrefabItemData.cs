/*
 * An empty interface that item data types can implement as a marker.
 */
namespace ElleLia.VF.Items.Data
{
    public interface IPrefabItemData
    {
    }
}
