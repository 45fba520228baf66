using System;

namespace ElleLia.VF.Interaction.Logic
{
    /// <summary>
    /// One interaction of an instigator with an interactable. The instigator's manager starts it; the
    /// interactable (or whoever ends it) finishes it, which lets the instigator drop it.
    /// </summary>
    public class Interaction
    {
        public Interaction(IInteractionObjectManager p_instigator, IInteractableObjectManager p_interactable)
        {
            Instigator = p_instigator;
        }

        public event Action OnStartInteraction;
        public event Action<Interaction> OnFinishInteraction;

        public IInteractionObjectManager Instigator { get; }

        /// <summary>
        /// Set while the interaction waits for something (the instigator's animation) before it takes effect.
        /// </summary>
        public bool IsDelayed { get; set; }
        public bool IsFinished { get; private set; }

        public void StartInteraction()
        {
            if (IsFinished)
            {
                return;
            }

            OnStartInteraction?.Invoke();
        }

        public void FinishInteraction()
        {
            if (IsFinished)
            {
                return;
            }

            IsFinished = true;
            OnFinishInteraction?.Invoke(this);
        }
    }
}
