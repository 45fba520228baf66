using System;
using UnityEngine;

namespace ElleLia.VF.Interaction.Logic
{
    public interface IInteractionPlayerManager : IInteractionObjectManager
    {
        /// <summary>
        /// Raised when an interaction of the player has been created, just before it starts.
        /// </summary>
        event Action<IInteractableObjectManager, RaycastHit> OnStartInteraction;
        event Action<IInteractableObjectManager, RaycastHit> OnSelect;
        event Action<IInteractableObjectManager> OnDeselect;

        Interaction CurrentInteraction { get; }

        bool Interact(IInteractableObjectManager p_target, RaycastHit p_hit, bool p_fromAnimationEvent = false);
        bool Select(IInteractableObjectManager p_target, RaycastHit p_hit);
    }
}
