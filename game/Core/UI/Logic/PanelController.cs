using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.UI.Controllers;
using ElleLia.Core.UI.Data;
using UnityEngine;

namespace ElleLia.Core.UI.Logic
{
    /// <summary>
    /// The logic of one panel. The scene's UI manager creates it from its scheme, calls OnStart once the scene's
    /// objects exist and OnDispose when the scene goes away.
    /// </summary>
    public abstract class PanelController
    {
        private bool _isVisible;

        protected PanelController(ref PanelControllerBaseData p_baseData)
        {
            SceneContainer = p_baseData.Scene;
            PanelReferences = p_baseData.PanelReferences;
            Tooltips = p_baseData.Tooltips ?? new Dictionary<string, TooltipController>();
        }

        public bool IsVisible => _isVisible;

        protected ISceneContainer SceneContainer { get; }
        protected PanelReferences PanelReferences { get; }
        protected IReadOnlyDictionary<string, TooltipController> Tooltips { get; }

        public virtual void OnStart()
        {
        }

        public virtual void OnDispose()
        {
        }

        public virtual void PreActivationLogic()
        {
        }

        public virtual void ActivationLogic()
        {
        }

        public virtual void DeactivationLogic()
        {
        }

        /// <summary>
        /// Showing a shown panel (or hiding a hidden one) does nothing unless p_force is set, so the activation
        /// logic never runs twice in a row.
        /// </summary>
        public void ShowHidePanel(bool p_show, bool p_force)
        {
            if (p_show == _isVisible && !p_force)
            {
                return;
            }

            _isVisible = p_show;
            if (p_show)
            {
                PreActivationLogic();
                PanelReferences.PanelTransform.gameObject.SetActive(true);
                ActivationLogic();
            }
            else
            {
                DeactivationLogic();
                PanelReferences.PanelTransform.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// An available cursor is shown and free to point at the panel; otherwise it is hidden and locked.
        /// </summary>
        protected void SetCursorAvailability(bool p_available)
        {
            Cursor.visible = p_available;
            Cursor.lockState = p_available ? CursorLockMode.None : CursorLockMode.Locked;
        }
    }
}
