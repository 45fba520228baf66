/*
 * Quest step assets with a fixed call contract: Initialize caches the localization manager before
 * OnInitialize, Enable and Disable toggle a flag so their hooks fire only on a state change, and
 * Save, Load and Reset pass straight to abstract hooks, while subclasses raise the events through
 * the Publish methods.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Localization.Logic;
using ElleLia.Core.Save.Logic;
using UnityEngine;

namespace ElleLia.Core.Quests.Logic
{
    /// <summary>
    /// A step of a quest. The quest system initializes it with the player, enables it while the step is active,
    /// and listens to <see cref="OnUpdate"/> (progress changed) and <see cref="OnProcess"/> (objective met).
    /// </summary>
    public abstract class QuestNode : ScriptableObject
    {
        /// <summary>
        /// Not serialized, as Unity only serializes public or SerializeField fields, so it exists
        /// only on the in-memory asset.
        /// </summary>
        private bool _isEnabled;

        public event Action<QuestNode> OnUpdate;
        public event Action<QuestNode> OnProcess;

        /// <summary>
        /// Computed on every read by calling SaveRegisterGuid.
        /// </summary>
        public string SaveRegisterID => SaveRegisterGuid();

        protected ILocalizationProjectManager LocalizationManager { get; private set; }

        public void Initialize(IObjectContainer p_playerContainer)
        {
            // Requested without p_required, so with ProjectContainer's lookup a missing manager
            // doesn't throw and leaves this null.
            LocalizationManager = p_playerContainer.Scene.Project.GetElement<ILocalizationProjectManager>();
            // Set before OnInitialize so the hook can already use LocalizationManager.
            OnInitialize(p_playerContainer);
        }

        public void Enable(IObjectContainer p_playerContainer)
        {
            if (_isEnabled)
            {
                return;
            }

            // Flag set before the hook, so a nested Enable from inside OnEnabled returns at once.
            _isEnabled = true;
            OnEnabled(p_playerContainer);
        }

        public void Disable(IObjectContainer p_playerContainer)
        {
            if (!_isEnabled)
            {
                return;
            }

            _isEnabled = false;
            OnDisabled(p_playerContainer);
        }

        /// <summary>
        /// Leaves the enabled flag as it is; only the subclass data is reset.
        /// </summary>
        public void Reset()
        {
            ResetData();
        }

        public void Save(ISaveRegisterController p_register)
        {
            OnSave(p_register);
        }

        public void Load(ILoadRegisterController p_register)
        {
            OnLoad(p_register);
        }

        public abstract string GetObjectiveText();

        protected abstract void OnInitialize(IObjectContainer p_playerContainer);

        protected abstract void OnEnabled(IObjectContainer p_playerContainer);

        protected abstract void OnDisabled(IObjectContainer p_playerContainer);

        protected abstract void ResetData();

        protected abstract string SaveRegisterGuid();

        protected abstract void OnSave(ISaveRegisterController p_register);

        protected abstract void OnLoad(ILoadRegisterController p_register);

        protected void PublishOnUpdate()
        {
            OnUpdate?.Invoke(this);
        }

        protected void PublishOnProcess()
        {
            OnProcess?.Invoke(this);
        }
    }
}
