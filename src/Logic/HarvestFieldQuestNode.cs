/*
 * Quest objective that counts the player's harvests of fields sown with one chosen scheme. While
 * the node is enabled it listens for interaction starts. When the player starts an agriculture
 * interaction on a plot of that scheme in its growth stage, the node subscribes once to that
 * stage's OnExecuted. A successful execute adds one to the counter, publishes an update, and
 * publishes completion once the counter reaches the required amount. The counter is saved under
 * key 0 and reset by ResetData.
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
    internal class HarvestFieldQuestNode : QuestNode
    {
        /// <summary>
        /// Agriculture interaction definition ID that each interactable's definition is compared
        /// against.
        /// </summary>
        private static uint _interactionId = (uint)InteractionDefinitionList.Agriculture;
        private static readonly string _key = "harvest_field";

        [SerializeField] private AgricultureSchemeSO _scheme;
        /// <summary>
        /// Number of successful harvests needed; the objective text clamps progress to this value.
        /// </summary>
        [SerializeField] private int _amount = 1;

        /// <summary>
        /// Set in OnInitialize, so OnEnabled and OnDisabled depend on initialize having run first.
        /// </summary>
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

        protected override void ResetData()
        {
            _counter = 0;
        }

        protected override void OnDisabled(IObjectContainer p_playerContainer)
        {
            _interactionManager.OnStartInteraction -= InteractionStartedHandler;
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

            if (agricultureInteractable.CurrentScheme != _scheme)
            {
                return;
            }

            // Only a plot in its growth stage counts; plots in any other stage are ignored.
            if (agricultureInteractable.CurrentController is not AgricultureGrowthController)
            {
                return;
            }

            // Removing before adding keeps a restarted interaction from subscribing twice; the
            // handler unsubscribes itself, so each execute counts once.
            agricultureInteractable.CurrentController.OnExecuted -= ControllerExecutedHandler;
            agricultureInteractable.CurrentController.OnExecuted += ControllerExecutedHandler;
        }

        private void ControllerExecutedHandler(IAgricultureStageController p_controller, IObjectContainer p_objectContainer, bool p_result)
        {
            p_controller.OnExecuted -= ControllerExecutedHandler;

            // A crop that spoiled instead of being harvested does not count.
            if (!p_result)
            {
                return;
            }

            _counter++;

            PublishOnUpdate();

            // Completion is published on every counted execute once the count reaches the amount,
            // not only the first time.
            if (_counter >= _amount)
            {
                PublishOnProcess();
            }
        }

        public override string GetObjectiveText()
        {
            // For example, with _amount 3 and _counter 5 the text shows 3 of 3.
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
