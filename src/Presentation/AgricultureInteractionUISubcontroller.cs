/*
 * Fills the agriculture interaction prompt for the field being aimed at: its name, the crop it
 * yields, the tool it needs or the action key, and the seeds or fertilizer the current step
 * consumes. Initialize resolves managers and looks up every UI reference by name once. Setup binds
 * a field and subscribes Update to the field's and the player's agriculture change events, and
 * Disable removes those handlers. Update is the single refresh path: it hides all needed-item
 * widgets, re-shows only what the current step calls for, then rebuilds the layout.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Input.Data;
using ElleLia.Core.Input.Logic;
using ElleLia.Core.Localization.Logic;
using ElleLia.Core.UI.Data;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Agriculture.Logic;
using ElleLia.VF.Interaction.Data;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Interaction.Presentation;
using ElleLia.VF.Interaction.UI;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Logic;
using ElleLia.VF.Items.Inventory.Logic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Agriculture.Presentation
{
    public class AgricultureInteractionUISubcontroller : IInteractionSubcontroller
    {
        public uint InteractionUIPanelIndex => (uint)InteractionUIPanelList.Agriculture;

        public uint InteractionDefinitionID => (uint)InteractionDefinitionList.Agriculture;

        /// <summary>
        /// Static, so all instances share one menu, and each Initialize replaces it with a new one
        /// built for the current player.
        /// </summary>
        private static AgricultureRadialMenu _radialMenu = null;

        /// <summary>
        /// Shown as the denominator of the needed-item label, so a stack of 5 seeds reads (5/1).
        /// </summary>
        private const int NEEDED_AMOUNT = 1;
        /// <summary>
        /// Passed with the current controller's action key to the localization manager to get the
        /// action label text.
        /// </summary>
        private const string ACTION_KEY_LOCALIZED_TEXT = "Interactions";

        /// <summary>
        /// Chooses which player item, placeholder icon and select prompt SetNeededItem works with.
        /// </summary>
        private enum NeededItemType
        {
            Fertilizer,
            Seeds
        }

        private ILocalizationProjectManager _localizationManager;
        private IInteractionSceneManager _interactionManager;
        private IInputSceneManager _inputManager;
        private IAgricultureInteractableManager _agricultureManager;
        private InteractionDefinitionSO _interactionDefinition;
        private IAgricultureObjectManager _playerAgricultureManager;
        private IInventoryObjectManager _playerInventoryManager;
        private IEquipmentObjectManager _playerEquipmentManager;

        private HorizontalLayoutGroup _resultItem;
        private Image _resultItemIcon;

        private TextMeshProUGUI _interactionName;
        private TextMeshProUGUI _interactionToolName;

        private HorizontalLayoutGroup _interactionRequirement;
        private TextMeshProUGUI _interactionRequirementText;
        private Image _interactionToolRequirementIcon;

        private HorizontalLayoutGroup _interactionAction;
        private TextMeshProUGUI _interactionActionBind;
        private TextMeshProUGUI _interactionActionText;
        private HorizontalLayoutGroup _nestedInteractionAction;
        private TextMeshProUGUI _nestedInteractionActionBind;
        private TextMeshProUGUI _nestedInteractionActionText;

        private HorizontalLayoutGroup _neededItem;
        private Image _neededItemIcon;
        private TextMeshProUGUI _neededItemName;
        private TextMeshProUGUI _neededItemLabel;
        private HorizontalLayoutGroup _emptyNeededItemContent;
        private VerticalLayoutGroup _neededItemContent;
        private TextMeshProUGUI _neededItemInput;
        private TextMeshProUGUI _neededItemSelect;
        private Image _fertilizerIcon;
        private Image _seedsIcon;

        public void Initialize(UiElement p_uiElement, ISceneContainer p_container)
        {
            _localizationManager = p_container.Project.GetElement<ILocalizationProjectManager>(true);
            _interactionManager = p_container.GetElement<IInteractionSceneManager>(true);
            _inputManager = p_container.GetElement<IInputSceneManager>(true);

            // The agriculture interaction definition supplies the input whose binding is shown
            // beside the action text.
            var interactionsDatabase = p_container.Project.Databases.GetElement<InteractionsDatabaseSO>(true);
            _interactionDefinition = interactionsDatabase.GetElementByID(InteractionDefinitionID);

            // References are found by name on the UI element, so each string must match a name
            // registered on it.
            _resultItem = p_uiElement.GetReference<HorizontalLayoutGroup>("Result_Item");
            _resultItemIcon = p_uiElement.GetReference<Image>("Result_Item_Icon");

            _interactionName = p_uiElement.GetReference<TextMeshProUGUI>("Interaction_Name");
            _interactionToolName = p_uiElement.GetReference<TextMeshProUGUI>("Interaction_Tool_Name");

            _interactionRequirement = p_uiElement.GetReference<HorizontalLayoutGroup>("Interaction_Requirement");
            _interactionRequirementText = p_uiElement.GetReference<TextMeshProUGUI>("Interaction_Requirement_Text");
            _interactionToolRequirementIcon = p_uiElement.GetReference<Image>("Required_Tool");

            _interactionAction = p_uiElement.GetReference<HorizontalLayoutGroup>("Interaction_Action");
            _interactionActionBind = p_uiElement.GetReference<TextMeshProUGUI>("Interaction_Action_Bind");
            _interactionActionText = p_uiElement.GetReference<TextMeshProUGUI>("Interaction_Action_Text");
            _nestedInteractionAction = p_uiElement.GetReference<HorizontalLayoutGroup>("Nested_Interaction_Action");
            _nestedInteractionActionBind = p_uiElement.GetReference<TextMeshProUGUI>("Nested_Interaction_Action_Bind");
            _nestedInteractionActionText = p_uiElement.GetReference<TextMeshProUGUI>("Nested_Interaction_Action_Text");

            _neededItem = p_uiElement.GetReference<HorizontalLayoutGroup>("Needed_Item");
            _neededItemSelect = p_uiElement.GetReference<TextMeshProUGUI>("NeededItem_Select_Info");
            _neededItemIcon = p_uiElement.GetReference<Image>("Needed_Item_Icon");
            _neededItemName = p_uiElement.GetReference<TextMeshProUGUI>("Needed_Item_Name");
            _neededItemLabel = p_uiElement.GetReference<TextMeshProUGUI>("Needed_Item_Label");
            _emptyNeededItemContent = p_uiElement.GetReference<HorizontalLayoutGroup>("Empty_Needed_Item_Content");
            _neededItemContent = p_uiElement.GetReference<VerticalLayoutGroup>("Needed_Item_Content");
            _neededItemInput = p_uiElement.GetReference<TextMeshProUGUI>("Needed_Item_Input");
            _fertilizerIcon = p_uiElement.GetReference<Image>("Fertilizer_Icon");
            _seedsIcon = p_uiElement.GetReference<Image>("Seeds_Icon");

            // Player-side managers: the agriculture one holds the chosen seeds and fertilizer and
            // raises OnItemUpdated, inventory gives stack counts, and equipment is checked for the
            // proper tool.
            _playerAgricultureManager = p_container.Project.Player.GetElement<IAgricultureObjectManager>(false);
            _playerInventoryManager = p_container.Project.Player.GetElement<IInventoryObjectManager>(false);
            _playerEquipmentManager = p_container.Project.Player.GetElement<IEquipmentObjectManager>(false);

            _radialMenu = new AgricultureRadialMenu(p_container.Project.Player);
        }

        public void Setup(IInteractableObjectManager p_interactable, RaycastHit p_raycastHit)
        {
            // A non-agriculture interactable leaves the field null, which turns Update into a
            // no-op, and skips subscribing.
            _agricultureManager = p_interactable as IAgricultureInteractableManager;

            if (_agricultureManager == null)
                return;

            // Refresh right away so the prompt is correct before any change event fires.
            Update();

            // Removing before adding keeps repeated Setup calls on the same field or player from
            // attaching Update twice, which would refresh twice per event.
            _agricultureManager.OnInteractableUpdate -= Update;
            _agricultureManager.OnInteractableUpdate += Update;

            _playerAgricultureManager.OnItemUpdated -= Update;
            _playerAgricultureManager.OnItemUpdated += Update;
        }

        public void Disable()
        {
            // Detaches the two handlers Setup added, so a hidden prompt stops refreshing on field
            // or item changes.
            _agricultureManager.OnInteractableUpdate -= Update;
            _playerAgricultureManager.OnItemUpdated -= Update;
        }

        private void Update()
        {
            if (_agricultureManager == null)
                return;

            // Order matters. SetInteractionInfo may show the action rows, and SetNeededItem can
            // hide them again when no item is chosen. Hiding all needed-item widgets first means
            // each refresh starts blank, so nothing from a previous step stays visible.
            SetInteractionInfo();
            ToggleFieldItemIcon();
            HideNeededItemElements();
            _resultItem.SetLayoutHorizontal();

            // The fertilizing and sowing steps each need an item. Any other step leaves the
            // needed-item widgets hidden.
            if (_agricultureManager.CurrentController is AgricultureFertillizedController)
            {
                SetNeededItem(NeededItemType.Fertilizer);
            }

            if (_agricultureManager.CurrentController is AgricultureSowedController)
            {
                SetNeededItem(NeededItemType.Seeds);
            }

            // Rebuilds the needed item's parent container immediately, so sizes reflect the
            // widgets toggled above in this same refresh.
            LayoutRebuilder.ForceRebuildLayoutImmediate(_neededItem.transform.parent as RectTransform);
        }

        /// <summary>
        /// Returns the step definition's localized requirement text, or an empty string when it has
        /// none; SetInteractionInfo appends ": " to it.
        /// </summary>
        private string GetRequirementInfo()
        {
            if (_agricultureManager.CurrentController.Definition.RequirementLocalizedString != null)
            {
                return _agricultureManager.CurrentController.Definition.RequirementLocalizedString.GetLocalizedString();
            }

            return "";
        }

        private void SetNeededItem(NeededItemType p_type)
        {
            // The needed-item row appears only with the proper tool equipped, but its contents
            // below are filled either way.
            _neededItem.gameObject.SetActive(_agricultureManager.CheckIfProperToolIsEquipped(_playerEquipmentManager));

            // No item is chosen for this step, so show that type's placeholder icon, the
            // construction panel key as a hint and a localized prompt to pick seeds or fertilizer.
            // Both action rows are hidden, overriding what SetInteractionInfo set.
            if ((p_type == NeededItemType.Fertilizer && _playerAgricultureManager.FertilizerItem == null) ||
                (p_type == NeededItemType.Seeds && _playerAgricultureManager.SeedsItem == null))
            {
                (p_type == NeededItemType.Fertilizer ? _fertilizerIcon : _seedsIcon).gameObject.SetActive(true);
                _neededItemInput.text = _inputManager.GameplayInputLayout.ConstructionPanelActivation.ActionName;
                _neededItemSelect.text = p_type == NeededItemType.Fertilizer
                    ? _agricultureManager.Config.SelectFertilizerText.GetLocalizedString()
                    : _agricultureManager.Config.SelectSeedsText.GetLocalizedString();
                _emptyNeededItemContent.gameObject.SetActive(true);
                _emptyNeededItemContent.SetLayoutHorizontal();

                _interactionAction.gameObject.SetActive(false);
                _nestedInteractionAction.gameObject.SetActive(false);
            }
            else
            {
                // An item is chosen: show its name, icon and owned count, then lay out the
                // vertical content immediately.
                SetNeededItemInfo(p_type);
                _neededItemContent.SetLayoutVertical();
                LayoutRebuilder.ForceRebuildLayoutImmediate(_neededItemContent.transform as RectTransform);
            }

            _neededItem.SetLayoutHorizontal();
        }

        /// <summary>
        /// Shows the item that the step consumes, the seeds or the fertilizer.
        /// </summary>
        private void SetNeededItemInfo(NeededItemType p_type)
        {
            // Reached only from the branch where the step's item is not null, so the lookup always
            // receives the chosen seeds or fertilizer item.
            ItemStack itemStack = _playerInventoryManager.GetStack(p_type == NeededItemType.Seeds
                ? _playerAgricultureManager.SeedsItem
                : _playerAgricultureManager.FertilizerItem);

            _neededItemName.text = itemStack.Item.LocalizedName.GetLocalizedString();
            // Owned count over NEEDED_AMOUNT, so 8 fertilizer in the inventory reads (8/1).
            _neededItemLabel.text = $"({itemStack.Amount}/{NEEDED_AMOUNT})";
            _neededItemIcon.sprite = itemStack.Item.Icon;
            _neededItemContent.gameObject.SetActive(true);
            _neededItemIcon.gameObject.SetActive(true);
        }

        /// <summary>
        /// Always sets the field name. When the step has no tool category it returns early, leaving
        /// the tool, requirement and action rows as they were.
        /// </summary>
        private void SetInteractionInfo()
        {
            _interactionName.text = _agricultureManager.InteractableName;

            var currentController = _agricultureManager.CurrentController;
            var currentControllerDefinition = currentController.Definition;

            if (currentControllerDefinition.ToolCategory == null)
                return;

            // Proper tool equipped: both action rows get the same localized action and the binding
            // of the definition's first input, and the requirement row is hidden. The nested row
            // is shown, and the plain row only for steps that don't consume items; SetNeededItem
            // may still hide both.
            if (_agricultureManager.CheckIfProperToolIsEquipped(_playerEquipmentManager))
            {
                string actionKey = _localizationManager.GetLocalizedText(ACTION_KEY_LOCALIZED_TEXT, currentController.ActionKey);
                string actionBinding = _interactionManager.GetInputBindingString(_interactionDefinition.Inputs[0]);

                _interactionActionText.text = actionKey;
                _nestedInteractionActionText.text = actionKey;
                _interactionActionBind.text = actionBinding;
                _nestedInteractionActionBind.text = actionBinding;

                _interactionRequirement.gameObject.SetActive(false);
                _interactionAction.gameObject.SetActive(!IsUsingAdditionalItems());
                _nestedInteractionAction.gameObject.SetActive(true);

                return;
            }


            // Tool missing: show the requirement text with ": ", the tool category's name and
            // icon, and hide both action rows.
            _interactionToolName.text = currentControllerDefinition.ToolCategory.LocalizedName;
            _interactionRequirementText.text = GetRequirementInfo() + ": ";

            _interactionToolRequirementIcon.sprite = currentControllerDefinition.ToolCategory.Icon;

            _interactionAction.gameObject.SetActive(false);
            _nestedInteractionAction.gameObject.SetActive(false);
            _interactionRequirement.gameObject.SetActive(true);
        }

        /// <summary>
        /// True for the sowing and fertilizing steps, the same two that Update sends to
        /// SetNeededItem.
        /// </summary>
        private bool IsUsingAdditionalItems()
        {
            return _agricultureManager.CurrentController is AgricultureSowedController
                || _agricultureManager.CurrentController is AgricultureFertillizedController;
        }

        /// <summary>
        /// Shows the scheme's icon as the result item when the field has a scheme; otherwise the
        /// result row is hidden.
        /// </summary>
        private void ToggleFieldItemIcon()
        {
            if (_agricultureManager.CurrentScheme != null)
            {
                _resultItemIcon.sprite = _agricultureManager.CurrentScheme.Icon;
                _resultItem.gameObject.SetActive(true);
                return;
            }

            _resultItem.gameObject.SetActive(false);
        }

        /// <summary>
        /// Resets every needed-item widget to hidden, so SetNeededItem is the only place that
        /// re-enables the row for the current step.
        /// </summary>
        private void HideNeededItemElements()
        {
            _neededItem.gameObject.SetActive(false);
            _neededItemIcon.gameObject.SetActive(false);
            _fertilizerIcon.gameObject.SetActive(false);
            _seedsIcon.gameObject.SetActive(false);
            _emptyNeededItemContent.gameObject.SetActive(false);
            _neededItemContent.gameObject.SetActive(false);
        }
    }
}
