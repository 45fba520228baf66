/*
 * Project-wide animator manager that hands its container to LogicManager and holds the default
 * action event supplied when it is built, unchanged afterwards.
 */
using ElleLia.Core.Animator.Data;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.Core.Animator.Logic
{
    public class AnimationProjectManager : LogicManager<IProjectContainer>, IAnimationProjectManager
    {
        public AnimationProjectManager(IProjectContainer p_container, AnimationEventDefinitionSO p_defaultActionEvent) : base(p_container)
        {
            DefaultActionEvent = p_defaultActionEvent;
        }

        public AnimationEventDefinitionSO DefaultActionEvent { get; }
    }
}
