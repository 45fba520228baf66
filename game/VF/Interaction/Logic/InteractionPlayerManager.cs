/*
 * Keeps the player's one current interaction and one selected interactable, raising events as
 * either changes. Interact asks the target to create an interaction, records it and hooks its
 * finish event, so the reference clears when it ends. Select and Deselect swap the selection and
 * notify listeners such as the interaction prompt. Disabling drops the selection; disposing
 * finishes the running interaction.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine;

namespace ElleLia.VF.Interaction.Logic
{
    /// <summary>
    /// The player as an instigator: what it looks at (Select/Deselect) and what it interacts with (Interact).
    /// </summary>
    public class InteractionPlayerManager : LogicManager<IObjectContainer>, IInteractionPlayerManager
    {
        public InteractionPlayerManager(IObjectContainer p_container) : base(p_container)
        {
        }

        public event Action<IInteractableObjectManager, RaycastHit> OnStartInteraction;
        public event Action<IInteractableObjectManager, RaycastHit> OnSelect;
        public event Action<IInteractableObjectManager> OnDeselect;

        public Interaction CurrentInteraction { get; private set; }
        public IInteractableObjectManager SelectedInteractable { get; private set; }
        /// <summary>
        /// True only while Interact runs, so code called during it can tell an animation-event
        /// start apart; the finally block resets it even if a call throws.
        /// </summary>
        public bool FromAnimationEvent { get; private set; }

        public void DisableElement()
        {
            Deselect();
        }

        public void DisposeElement()
        {
            CurrentInteraction?.FinishInteraction();
        }

        /// <summary>
        /// Refused while the current interaction is delayed (its animation is running); a current interaction
        /// that is not delayed is finished first.
        /// </summary>
        public bool Interact(IInteractableObjectManager p_target, RaycastHit p_hit, bool p_fromAnimationEvent = false)
        {
            // A target that cannot be selected cannot be interacted with either.
            if (p_target == null || !p_target.CanBeSelected)
            {
                return false;
            }

            if (CurrentInteraction != null)
            {
                if (CurrentInteraction.IsDelayed)
                {
                    return false;
                }

                CurrentInteraction.FinishInteraction();
            }

            FromAnimationEvent = p_fromAnimationEvent;
            try
            {
                // On failure or a null interaction this returns false, and by then any previous
                // interaction has already been finished.
                if (!p_target.TryCreateInteraction(this, p_hit, out Interaction interaction) || interaction == null)
                {
                    return false;
                }

                CurrentInteraction = interaction;
                // Hooked before StartInteraction, so an interaction that finishes immediately
                // still clears CurrentInteraction.
                interaction.OnFinishInteraction += InteractionFinishedHandler;
                p_target.AssignToInteraction();

                // Listeners hear of the start before the interaction itself starts.
                OnStartInteraction?.Invoke(p_target, p_hit);
                interaction.StartInteraction();
                return true;
            }
            finally
            {
                FromAnimationEvent = false;
            }
        }

        /// <summary>
        /// Selecting another target deselects the previous one first; a target that cannot be selected only
        /// clears the selection.
        /// </summary>
        public bool Select(IInteractableObjectManager p_target, RaycastHit p_hit)
        {
            // Selecting the same target again returns true without raising OnSelect a second time.
            if (p_target != null && p_target == SelectedInteractable)
            {
                return true;
            }

            // Deselects first, so OnDeselect for the old target comes before OnSelect for the new
            // one.
            Deselect();
            if (p_target == null || !p_target.CanBeSelected)
            {
                return false;
            }

            SelectedInteractable = p_target;
            OnSelect?.Invoke(p_target, p_hit);
            return true;
        }

        public void Deselect()
        {
            if (SelectedInteractable == null)
            {
                return;
            }

            IInteractableObjectManager deselected = SelectedInteractable;
            // Cleared before the event is raised, so handlers already see no selection.
            SelectedInteractable = null;
            OnDeselect?.Invoke(deselected);
        }

        private void InteractionFinishedHandler(Interaction p_interaction)
        {
            p_interaction.OnFinishInteraction -= InteractionFinishedHandler;
            // Only clears the reference if it still points at this interaction, so a newer
            // interaction is not lost when an older one finishes.
            if (CurrentInteraction == p_interaction)
            {
                CurrentInteraction = null;
            }
        }
    }
}
