using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Detection.Data;
using ElleLia.VF.Interaction.Data;
using UnityEngine;

namespace ElleLia.VF.Interaction.Logic
{
    public interface IInteractableObjectManager : ILogicManager<IObjectContainer>, IDetectable
    {
        event Action OnInteractableUpdate;

        InteractionDefinitionSO InteractionDefinition { get; }
        string InteractableName { get; }
        bool CanBeSelected { get; }

        bool TryCreateInteraction(IInteractionObjectManager p_instigator, RaycastHit p_hitData, out Interaction p_interaction);

        /// <summary>
        /// Called on the interactable right after its interaction became the instigator's current one, before the
        /// interaction starts: the moment to hook OnStartInteraction.
        /// </summary>
        void AssignToInteraction();
    }
}
