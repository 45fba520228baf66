/*
 * Drives the interaction prompt panel from the player's selection events. OnStart hides every
 * panel element, gives each subcontroller its element by index, and subscribes to the player's
 * interaction manager. A selection picks the subcontroller whose definition ID matches the
 * interactable's, sets it up, and shows its element and the panel. A deselection or an unmatched
 * selection hides the panel. At most one subcontroller is active, and it is disabled before
 * another takes over.
 */
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Interaction.Logic;
using UnityEngine;

namespace ElleLia.VF.Interaction.Presentation
{
    /// <summary>
    /// The interaction prompt: while the player looks at an interactable, the panel element of the subcontroller
    /// that matches the interactable's definition is shown and filled by it.
    /// </summary>
    public class InteractionUIController : PanelController
    {
        private readonly IInteractionSubcontroller[] _subcontrollers;

        private IInteractionPlayerManager _interactionPlayerManager;
        private IInteractionSubcontroller _activeSubcontroller;

        public InteractionUIController(ref PanelControllerBaseData p_baseData,
            IEnumerable<IInteractionSubcontroller> p_subcontrollers) : base(ref p_baseData)
        {
            // Null subcontrollers are dropped and a null sequence becomes an empty array.
            _subcontrollers = p_subcontrollers?.Where(p_subcontroller => p_subcontroller != null).ToArray()
                ?? new IInteractionSubcontroller[0];
        }


        public override void OnStart()
        {
            foreach (UiElement element in PanelReferences.PanelElements)
            {
                // Hidden up front, so only the active subcontroller's element is ever visible.
                element.gameObject.SetActive(false);
            }

            foreach (IInteractionSubcontroller subcontroller in _subcontrollers)
            {
                subcontroller.Initialize(GetElement(subcontroller), SceneContainer);
            }

            _interactionPlayerManager = SceneContainer.Project.Player.GetElement<IInteractionPlayerManager>(true);
            _interactionPlayerManager.OnSelect += SelectHandler;
            _interactionPlayerManager.OnDeselect += DeselectHandler;
        }

        public override void OnDispose()
        {
            _interactionPlayerManager.OnSelect -= SelectHandler;
            _interactionPlayerManager.OnDeselect -= DeselectHandler;
            DisableActiveSubcontroller();
        }

        private void SelectHandler(IInteractableObjectManager p_interactable, RaycastHit p_raycastHit)
        {
            DisableActiveSubcontroller();

            // Null when the interactable has no interaction definition.
            uint? definitionID = p_interactable.InteractionDefinition?.ElementID.Value;
            IInteractionSubcontroller subcontroller = _subcontrollers
                .FirstOrDefault(p_subcontroller => p_subcontroller.InteractionDefinitionID == definitionID);
            // No match hides the panel, for example when looking at something whose definition no
            // subcontroller handles.
            if (subcontroller == null)
            {
                ShowHidePanel(false, false);
                return;
            }

            _activeSubcontroller = subcontroller;
            subcontroller.Setup(p_interactable, p_raycastHit);
            // Setup runs before the element is shown, so the element appears already filled.
            GetElement(subcontroller).gameObject.SetActive(true);
            ShowHidePanel(true, false);
        }

        private void DeselectHandler(IInteractableObjectManager p_interactable)
        {
            DisableActiveSubcontroller();
            ShowHidePanel(false, false);
        }

        private void DisableActiveSubcontroller()
        {
            if (_activeSubcontroller == null)
            {
                return;
            }

            // Cleared before Disable, so a reentrant call finds no active subcontroller to disable
            // again.
            IInteractionSubcontroller subcontroller = _activeSubcontroller;
            _activeSubcontroller = null;
            subcontroller.Disable();
            GetElement(subcontroller).gameObject.SetActive(false);
        }

        private UiElement GetElement(IInteractionSubcontroller p_subcontroller)
        {
            // InteractionUIPanelIndex is cast to an index into PanelElements; two subcontrollers
            // with the same index share one element.
            return PanelReferences.PanelElements[(int)p_subcontroller.InteractionUIPanelIndex];
        }
    }
}
