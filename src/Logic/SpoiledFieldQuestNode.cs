/*
 * Counts executions of spoiled-stage agriculture controllers and completes once the count reaches
 * the configured amount. On initialize it resolves the player's interaction manager, and while
 * enabled it listens for interaction starts. When an agriculture interactable with a spoiled
 * controller is started, it hooks that controller's executed event for a single notification. Each
 * notification raises the counter and publishes an update, and once the count reaches the target
 * it also publishes completion. The counter is cleared by ResetData and kept in save slot 0.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Quests.Logic;
using ElleLia.Core.Save.Logic;
using ElleLia.VF.Interaction.Data;
using ElleLia.VF.Interaction.Logic;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic
{
    /// <summary>
    /// Represents a spoiled field quest node. Used to give the player a quest to clear some amount of spoiled fields.
    /// </summary>
    [NodeGroup("Agriculture")]
    internal class SpoiledFieldQuestNode : QuestNode
    {
        #region Fields

        #region Serialize

        /// <summary>
        /// Amount that need to be reached to finish the quest.
        /// </summary>
        [SerializeField] private int _amount = 1;

        #endregion


        #region Private

        /// <summary>
        /// Compared with the interaction definition's element ID so that only agriculture
        /// interactions pass.
        /// </summary>
        private static uint _interactionId = (uint)InteractionDefinitionList.Agriculture;

        private static readonly string _key = "spoiled_field";

        #endregion


        #region References

        private IInteractionPlayerManager _interactionManager = null;

        private int _counter = 0;

        #endregion

        #endregion


        #region QuestNode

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

        #endregion


        #region Private Methods

        /// <summary>
        /// Applies three filters in order: the interaction ID, the interactable type, then whether
        /// the current controller is a spoiled controller; anything else is ignored.
        /// </summary>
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

            if (agricultureInteractable.CurrentController is not AgricultureSpoiledController)
            {
                return;
            }

            // Removing before adding keeps a single subscription even if the same interaction is
            // started several times before it executes.
            agricultureInteractable.CurrentController.OnExecuted -= ControllerExecutedHandler;
            agricultureInteractable.CurrentController.OnExecuted += ControllerExecutedHandler;
        }

        private void ControllerExecutedHandler(IAgricultureStageController p_controller, IObjectContainer p_objectContainer, bool p_result)
        {
            // Unsubscribes first so each hooked execution is counted once. p_result is not
            // checked, so a failed execution counts too.
            p_controller.OnExecuted -= ControllerExecutedHandler;
            _counter++;
            PublishOnUpdate();

            if (_counter >= _amount)
            {
                PublishOnProcess();
            }
        }

        #endregion


        #region ILocalizableNode

        public override string GetObjectiveText()
        {
            // Progress is clamped to the amount: with amount 3 and counter 5, the text receives 3
            // and 3.
            return string.Format(LocalizationManager.GetLocalizedText("Quests", _key), Mathf.Min(_counter, _amount), _amount);
        }

        #endregion


        #region ISaveableBehaviour

        protected override string SaveRegisterGuid()
        {
            return "b3178da7-9fbf-4b16-89ef-90e10b95af71";
        }

        protected override void OnSave(ISaveRegisterController p_register)
        {
            // Slot 0 holds the counter, and OnLoad reads the same slot back.
            p_register.SetValue(0, _counter, true);
        }

        protected override void OnLoad(ILoadRegisterController p_register)
        {
            _counter = p_register.GetValue<int>(0, true);
        }

        #endregion
    }
}
