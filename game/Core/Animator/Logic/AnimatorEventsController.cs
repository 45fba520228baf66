using System;

namespace ElleLia.Core.Animator.Logic
{
    /// <summary>
    /// The named events that the playing animations raise.
    /// </summary>
    public class AnimatorEventsController
    {
        public event Action<string> OnAnimationEvent;

        internal void Raise(string p_eventName)
        {
            OnAnimationEvent?.Invoke(p_eventName);
        }
    }
}
