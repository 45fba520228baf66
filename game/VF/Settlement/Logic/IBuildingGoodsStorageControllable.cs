/*
 * Empty marker interface for buildings with goods storage control.
 */
namespace ElleLia.VF.Settlement.Logic
{
    public interface IBuildingGoodsStorageControllable
    {
    }
}
