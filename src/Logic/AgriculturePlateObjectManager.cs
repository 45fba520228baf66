/*
 * Makes an object selectable as an agriculture plate and hands out a plate-specific interaction
 * when asked. The constructor looks up the interaction definition in the project's interactions
 * database. Enable and Disable toggle CanBeSelected, which starts out false. No farmshed is stored
 * here: GetFarmshed asks whoever has subscribed to OnGetFarmshed and returns null when no one has.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Detection.Data;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Interaction.Data;
using ElleLia.VF.Interaction.Logic;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic {
    internal class PlateInteraction : Interaction.Logic.Interaction {
        internal PlateInteraction(IInteractionObjectManager p_instigator, IInteractableObjectManager p_interactable)
            : base(p_instigator, p_interactable) { }
    }

    internal class AgriculturePlateObjectManager : LogicManager<IObjectContainer>, IAgriculturePlateObjectManager {
        /// <summary>
        /// The ID is taken from the Farmshed entry of the definition list, so plates use the
        /// farmshed interaction definition.
        /// </summary>
        private const uint PlateInteractionId = (uint)InteractionDefinitionList.Farmshed;

        private readonly AgriculturePlateObjectData _data;
        private Interaction.Logic.Interaction _interaction;

        public InteractionDefinitionSO InteractionDefinition { get; set; }
        public Transform DetectableTransform => Container.GameObject.transform;
        public string InteractableName => _data.Name;
        /// <summary>
        /// False until Enable is called.
        /// </summary>
        public bool CanBeSelected { get; private set; }
        public AgriculturePlateObjectData Data => _data;

        public event Action OnInteractableUpdate;
        public event Func<IFarmshedObjectManager> OnGetFarmshed;

        public AgriculturePlateObjectManager(IObjectContainer p_container, AgriculturePlateObjectData p_data) : base(
            p_container) {
            _data = p_data;

            SetupInteractionDefinition();
        }

        public void Enable() {
            CanBeSelected = true;
        }

        public void Disable() {
            CanBeSelected = false;
        }

        public IFarmshedObjectManager GetFarmshed() {
            return OnGetFarmshed?.Invoke();
        }

        public void AssignToInteraction() {
        }

        public bool TryCreateInteraction(IInteractionObjectManager p_instigator, RaycastHit p_hitData,
            out Interaction.Logic.Interaction p_interaction) {
            // Always succeeds and ignores the hit data. Each call replaces the cached interaction
            // with a new one.
            _interaction = new PlateInteraction(p_instigator, this);
            p_interaction = _interaction;

            return true;
        }

        private void SetupInteractionDefinition() {
            InteractionsDatabaseSO interactionsDatabase = Container.Scene.Project.Databases
                .GetElement<InteractionsDatabaseSO>(true);

            // The true argument is passed to both lookups here, as it is for every GetElement call
            // in these files.
            InteractionDefinition = interactionsDatabase.GetElementByID(PlateInteractionId, true);
        }
    }
}
