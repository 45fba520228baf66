using System;
using ElleLia.Core.Animator.Data;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.Core.Animator.Logic
{
    /// <summary>
    /// The animator of an object. It keeps the action it was told to play; the engine reports the animation's
    /// events and its end through <see cref="RaiseAnimationEvent"/> and <see cref="EndAnimation"/>.
    /// </summary>
    public class AnimatorObjectManager : LogicManager<IObjectContainer>, IAnimatorObjectManager
    {
        public AnimatorObjectManager(IObjectContainer p_container) : base(p_container)
        {
        }

        public event Action<string> OnAnimationEnded;

        public AnimatorEventsController Events { get; } = new AnimatorEventsController();

        public AnimationActionSO CurrentAction { get; private set; }

        public void Play(AnimationActionSO p_action, AnimationPlayConfiguration p_configuration)
        {
            CurrentAction = p_action;
        }

        public void RaiseAnimationEvent(string p_eventName)
        {
            Events.Raise(p_eventName);
        }

        /// <summary>
        /// The current action is cleared before the listeners hear of the end, so they may play the next one.
        /// </summary>
        public void EndAnimation(string p_animation)
        {
            CurrentAction = null;
            OnAnimationEnded?.Invoke(p_animation);
        }
    }
}
