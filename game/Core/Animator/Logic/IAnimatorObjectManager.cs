/*
 * Per-object animator contract: plays an action with a play configuration, exposes its events
 * controller, and reports ended animations by string through OnAnimationEnded.
 */
using System;
using ElleLia.Core.Animator.Data;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.Core.Animator.Logic
{
    public interface IAnimatorObjectManager : ILogicManager<IObjectContainer>
    {
        event Action<string> OnAnimationEnded;

        AnimatorEventsController Events { get; }

        void Play(AnimationActionSO p_action, AnimationPlayConfiguration p_configuration);
    }
}
