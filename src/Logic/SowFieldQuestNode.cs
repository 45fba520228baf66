/*
 * Quest objective that counts fields the player sows with a chosen scheme. While the node is
 * enabled it watches interaction starts. For an agriculture interactable whose current stage is an
 * AgricultureSowedController, it subscribes once to that controller's OnExecuted. The scheme is
 * checked only when the execute arrives, against the player's current AgricultureInteraction
 * rather than the plot. A match increments the counter, publishes an update, and publishes
 * completion once the amount is reached.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Quests.Logic;
using ElleLia.Core.Save.Logic;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Interaction.Data;
using ElleLia.VF.Interaction.Logic;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic
{
    [NodeGroup("Agriculture")]
    internal class SowFieldQuestNode : QuestNode
    {
        private static uint _interactionId = (uint)InteractionDefinitionList.Agriculture;
        private static readonly string _key = "sow_field";

        /// <summary>
        /// Scheme the player must sow; its name also appears in the objective text.
        /// </summary>
        [SerializeField] private AgricultureSchemeSO _scheme;
        [SerializeField] private int _amount = 1;

        private IInteractionPlayerManager _interactionManager;
        private int _counter;

        protected override void OnInitialize(IObjectContainer p_playerContainer)
        {
            _interactionManager = p_playerContainer.GetElement<IInteractionPlayerManager>(true);
        }

        protected override void OnEnabled(IObjectContainer p_playerContainer)
        {
            _interactionManager.OnStartInteraction += InteractionStartedHandler;
        }

        protected override void OnDisabled(IObjectContainer p_playerContainer)
        {
            _interactionManager.OnStartInteraction -= InteractionStartedHandler;
        }

        protected override void ResetData()
        {
            _counter = 0;
        }

        private void InteractionStartedHandler(IInteractableObjectManager p_interactable, RaycastHit p_raycastHit)
        {
            if (p_interactable.InteractionDefinition.ElementID.Value != _interactionId)
            {
                return;
            }

            if (p_interactable is not AgricultureInteractableManager  agricultureInteractable)
            {
                return;
            }

            if (agricultureInteractable.CurrentController is not AgricultureSowedController sowedController)
            {
                return;
            }

            // Removing before adding keeps a single subscription even if the interaction starts
            // again before executing.
            sowedController.OnExecuted -= ControllerExecutedHandler;
            sowedController.OnExecuted += ControllerExecutedHandler;
        }

        private void ControllerExecutedHandler(IAgricultureStageController p_controller, IObjectContainer p_objectContainer, bool p_result)
        {
            // The handler unsubscribes before the scheme check, so an execute with the wrong
            // scheme still ends this subscription.
            p_controller.OnExecuted -= ControllerExecutedHandler;

            // If the player's current interaction is not an agriculture interaction, or uses
            // another scheme, the execute is not counted.
            if (_interactionManager.CurrentInteraction is not AgricultureInteraction agricultureInteraction || agricultureInteraction.Scheme != _scheme)
            {
                return;
            }

            _counter++;

            PublishOnUpdate();

            // For example, with _amount 2 the first match publishes only an update, and the second
            // also publishes completion.
            if (_counter >= _amount)
            {
                PublishOnProcess();
            }
        }

        public override string GetObjectiveText()
        {
            // The scheme name, clamped progress and target fill the localized template in that
            // order.
            return string.Format(LocalizationManager.GetLocalizedText("Quests", _key), _scheme.Name, Mathf.Min(_counter, _amount), _amount);
        }

        protected override string SaveRegisterGuid()
        {
            return "b3178da7-9fbf-4b16-89ef-90e10b95af71";
        }

        protected override void OnSave(ISaveRegisterController p_register)
        {
            p_register.SetValue(0, _counter);
        }

        protected override void OnLoad(ILoadRegisterController p_register)
        {
            _counter = p_register.GetValue<int>(0);
        }
    }
}
