using ElleLia.Core.Architecture.Data;

namespace ElleLia.VF.Achievements.Logic
{
    public class AchievementControllerArgs
    {
        public AchievementControllerArgs(ISceneContainer p_scene)
        {
            Scene = p_scene;
        }

        /// <summary>
        /// The scene the achievement is tracked in.
        /// </summary>
        public ISceneContainer Scene { get; }
    }
}
