/*
 * An achievement scheme asset, created from the Unity asset menu. It holds a required harvest
 * count and the growth configs whose crops must each reach that count. OnCreateController hands
 * both to a new HarvestCropsAchievementController.
 */
using ElleLia.VF.Achievements.Data;
using ElleLia.VF.Achievements.Logic;
using ElleLia.VF.Agriculture.Data;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic
{
    [CreateAssetMenu(menuName = "Schemes/Agriculture/Harvest Plants Achievement")]
    public class HarvestCropsAchievementSchemeSO : AchievementSchemeSO
    {
        [SerializeField]
        private int _cropsToCollect;
        [SerializeField]
        private AgricultureGrowthStageConfigSO[] _cropsToHarvest;

        protected override AchievementController OnCreateController(AchievementControllerArgs p_args)
        {
            return new HarvestCropsAchievementController(p_args, _cropsToCollect, _cropsToHarvest);
        }
    }
}
