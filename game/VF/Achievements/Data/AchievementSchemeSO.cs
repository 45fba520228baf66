/*
 * Asset base that builds an achievement controller: CreateController forwards to
 * OnCreateController, which each concrete scheme implements.
 */
using ElleLia.VF.Achievements.Logic;
using UnityEngine;

namespace ElleLia.VF.Achievements.Data
{
    public abstract class AchievementSchemeSO : ScriptableObject
    {
        public AchievementController CreateController(AchievementControllerArgs p_args)
        {
            return OnCreateController(p_args);
        }

        protected abstract AchievementController OnCreateController(AchievementControllerArgs p_args);
    }
}
