using ElleLia.Core.Architecture.Data;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Interaction.Logic;
using UnityEngine;

namespace ElleLia.VF.Interaction.Presentation
{
    /// <summary>
    /// Fills the interaction prompt for the interactables of one interaction definition.
    /// </summary>
    public interface IInteractionSubcontroller
    {
        /// <summary>
        /// Index of this subcontroller's element in the prompt panel's PanelElements.
        /// </summary>
        uint InteractionUIPanelIndex { get; }
        uint InteractionDefinitionID { get; }

        void Initialize(UiElement p_uiElement, ISceneContainer p_container);
        void Setup(IInteractableObjectManager p_interactable, RaycastHit p_raycastHit);
        void Disable();
    }
}
