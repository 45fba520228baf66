/*
 * Base for the logic of one achievement. The scene comes from the args, and subclasses supply
 * lifecycle, event wiring and saving, then call Unlock once their condition is met.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Save.Logic;

namespace ElleLia.VF.Achievements.Logic
{
    /// <summary>
    /// Tracks one achievement in a scene until it is unlocked.
    /// </summary>
    public abstract class AchievementController
    {
        protected AchievementController(AchievementControllerArgs p_args)
        {
            Container = p_args.Scene;
        }

        /// <summary>
        /// Raised once, when the achievement is first unlocked.
        /// </summary>
        public event Action<AchievementController> OnUnlocked;

        public bool IsUnlocked { get; private set; }

        protected ISceneContainer Container { get; }

        public abstract void Initialize();

        public abstract void Dispose();

        public abstract void AttachEvents();

        public abstract void DetachEvents();

        public abstract string GetSaveRegisterID();

        public abstract void Save(ISaveRegisterController p_register);

        public abstract void Load(ILoadRegisterController p_register);

        protected void Unlock()
        {
            // Repeat calls return here, so OnUnlocked is raised at most once per controller.
            if (IsUnlocked)
            {
                return;
            }

            // The flag is set before the event is raised, so handlers already see IsUnlocked as
            // true.
            IsUnlocked = true;
            OnUnlocked?.Invoke(this);
        }
    }
}
