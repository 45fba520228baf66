/*
 * Fills the farmshed interaction prompt with the object's name, its input binding and the action
 * text from the farmshed interaction definition. Initialize looks up the definition, the scene
 * interaction manager and three text elements by name. Setup only writes text and subscribes to
 * nothing, so Disable has nothing to undo.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.UI.Data;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Interaction.Data;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Interaction.Presentation;
using ElleLia.VF.Interaction.UI;
using TMPro;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Presentation
{
    public class FarmshedUISubcontroller : IInteractionSubcontroller
    {
        public uint InteractionUIPanelIndex => (uint)InteractionUIPanelList.Farmshed;

        public uint InteractionDefinitionID => (uint)InteractionDefinitionList.Farmshed;

        private IInteractionSceneManager _interactionSceneManager;
        private InteractionDefinitionSO _interactionDefinition;
        private TextMeshProUGUI _objectName;
        private TextMeshProUGUI _inputText;
        private TextMeshProUGUI _actionText;

        public void Initialize(UiElement p_uiElement, ISceneContainer p_container)
        {
            var interactionsDatabase = p_container.Project.Databases.GetElement<InteractionsDatabaseSO>(true);
            // This definition supplies both the input whose binding is shown and the action text.
            _interactionDefinition = interactionsDatabase.GetElementByID(InteractionDefinitionID);

            _interactionSceneManager = p_container.GetElement<IInteractionSceneManager>(true);
            _objectName = p_uiElement.GetReference<TextMeshProUGUI>("Object Name");
            _inputText = p_uiElement.GetReference<TextMeshProUGUI>("Input Text");
            _actionText = p_uiElement.GetReference<TextMeshProUGUI>("Action Text");
        }

        /// <summary>
        /// The three texts are written once per Setup, and this class does not refresh them until
        /// Setup runs again.
        /// </summary>
        public void Setup(IInteractableObjectManager p_interactable, RaycastHit p_raycastHit)
        {
            _objectName.text = p_interactable.InteractableName;
            _inputText.text = _interactionSceneManager.GetInputBindingString(_interactionDefinition.Input);
            _actionText.text = _interactionDefinition.GetInteractionText();
        }

        public void Disable()
        {
        }
    }
}
