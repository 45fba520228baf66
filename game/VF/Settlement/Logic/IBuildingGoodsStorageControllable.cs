namespace ElleLia.VF.Settlement.Logic
{
    public interface IBuildingGoodsStorageControllable
    {
        BuildingGoodsStorageController GoodsStorageController { get; }
    }
}
