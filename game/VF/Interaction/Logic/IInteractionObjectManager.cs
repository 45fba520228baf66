using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Interaction.Logic
{
    /// <summary>
    /// An instigator of interactions.
    /// </summary>
    public interface IInteractionObjectManager : ILogicManager<IObjectContainer>
    {
        /// <summary>
        /// True while the instigator acts from one of its own animation events, so the interactable plays no
        /// animation of its own.
        /// </summary>
        bool FromAnimationEvent { get; }
    }
}
