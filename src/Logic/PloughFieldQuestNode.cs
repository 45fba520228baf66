/*
 * Quest objective that counts fields the player ploughs, whatever the scheme. While the node is
 * enabled it watches interaction starts. For an agriculture interactable whose current stage
 * controller is an AgriculturePloughedController, it subscribes once to that controller's
 * OnExecuted. Each execute, whatever its result, increments the counter, publishes an update, and
 * publishes completion when the count reaches the amount.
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
    internal class PloughFieldQuestNode : QuestNode
    {
        /// <summary>
        /// Interaction definition ID that each handled interactable must match.
        /// </summary>
        private static uint _interactionId = (uint)InteractionDefinitionList.Agriculture;
        private static readonly string _key = "plought_field";

        /// <summary>
        /// Executes needed to complete the objective; the progress text is clamped to it.
        /// </summary>
        [SerializeField] private int _amount = 1;

        private IInteractionPlayerManager _interactionManager;
        /// <summary>
        /// Saved under key 0 and set to zero by ResetData.
        /// </summary>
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
            
            if (p_interactable is not AgricultureInteractableManager agricultureInteractable)
            {
                return;
            }

            if (agricultureInteractable.CurrentController is not AgriculturePloughedController)
            {
                return;
            }

            // Removing before adding keeps a restarted interaction from subscribing twice; the
            // handler unsubscribes itself, so each execute adds at most one to the count.
            agricultureInteractable.CurrentController.OnExecuted -= ControllerExecutedHandler;
            agricultureInteractable.CurrentController.OnExecuted += ControllerExecutedHandler;
        }

        private void ControllerExecutedHandler(IAgricultureStageController p_controller, IObjectContainer p_objectContainer, bool p_result)
        {
            // Unsubscribed first, so only the execute that follows the subscribing interaction
            // start is counted.
            p_controller.OnExecuted -= ControllerExecutedHandler;

            // The result flag is not checked, so any execute counts.
            _counter++;

            PublishOnUpdate();

            if (_counter >= _amount)
            {
                PublishOnProcess();
            }
        }

        public override string GetObjectiveText()
        {
            // Format arguments are clamped progress and then target, with no scheme name.
            return string.Format(LocalizationManager.GetLocalizedText("Quests", _key), Mathf.Min(_counter, _amount), _amount);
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
