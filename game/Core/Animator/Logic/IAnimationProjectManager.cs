using ElleLia.Core.Animator.Data;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.Core.Animator.Logic
{
    public interface IAnimationProjectManager : ILogicManager<IProjectContainer>
    {
        /// <summary>
        /// The event at which an action animation does its work (e.g. the moment a tool hits the ground).
        /// </summary>
        AnimationEventDefinitionSO DefaultActionEvent { get; }
    }
}
