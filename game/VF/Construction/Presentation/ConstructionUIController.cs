/*
 * Builds the construction radial menu's buttons and routes their clicks. OnStart initializes each
 * radial menu controller with the scene, a hide callback and the ignored item schemes, then hooks
 * the panel toggle input, which OnDispose unhooks. Activating the panel shows the cursor and fills
 * the first panel element with one button per element of the current group; deactivating hides the
 * cursor and clears the group. A click is first checked for availability with every controller;
 * the controller then handles tabs itself and passes every other element on to the radial menu
 * controllers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Input.Logic;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Items.Data;
using TMPro;
using UnityEngine.UI;

namespace ElleLia.VF.Construction.Presentation
{
    /// <summary>
    /// The construction radial menu. Opened, it shows the first group that an OnGetConstructionGroup handler
    /// supplies, else its main group; a click on an element goes to the radial menu controllers until one
    /// handles it. The construction panel input toggles it.
    /// </summary>
    public class ConstructionUIController : PanelController
    {
        /// <summary>
        /// Index of the panel element that receives the buttons; a panel with no elements gets no
        /// buttons at all.
        /// </summary>
        private const int ELEMENTS_LIST_INDEX = 0;

        private readonly ConstructionUIDataSO _uiData;
        private readonly IConstructionRadialMenuController[] _radialMenuControllers;
        private readonly ItemSchemeSO[] _ignoredItemSchemes;

        private IInputSceneManager _inputSceneManager;
        private IConstructionUIGroup _currentGroup;

        public ConstructionUIController(ref PanelControllerBaseData p_baseData, ConstructionUIDataSO p_uiData,
            IEnumerable<IConstructionRadialMenuController> p_radialMenuControllers, ItemSchemeSO[] p_ignoredItemSchemes)
            : base(ref p_baseData)
        {
            _uiData = p_uiData;
            // Null controllers are dropped and a null sequence becomes an empty array, so later
            // loops need no checks.
            _radialMenuControllers = p_radialMenuControllers?.Where(p_controller => p_controller != null).ToArray()
                ?? new IConstructionRadialMenuController[0];
            _ignoredItemSchemes = p_ignoredItemSchemes ?? new ItemSchemeSO[0];
        }

        /// <summary>
        /// Handlers are asked in subscription order, and GetSuppliedGroup takes the first non-null
        /// group.
        /// </summary>
        public event Func<IConstructionUIGroup> OnGetConstructionGroup;

        public ConstructionUIDataSO UIData => _uiData;
        /// <summary>
        /// Empty while no group is shown, for example after deactivation.
        /// </summary>
        public IConstructionUIElement[] ShownElements => _currentGroup?.Elements ?? new IConstructionUIElement[0];

        public override void OnStart()
        {
            foreach (IConstructionRadialMenuController controller in _radialMenuControllers)
            {
                controller.Initialize(SceneContainer, HideRadialMenu, _ignoredItemSchemes);
            }

            _inputSceneManager = SceneContainer.GetElement<IInputSceneManager>();
            // Without an input manager the panel cannot be toggled by input, and OnDispose then
            // skips the unhook.
            if (_inputSceneManager != null)
            {
                _inputSceneManager.GameplayInputLayout.ConstructionPanelActivation.OnPerformed += TogglePanel;
            }
        }

        public override void OnDispose()
        {
            if (_inputSceneManager != null)
            {
                _inputSceneManager.GameplayInputLayout.ConstructionPanelActivation.OnPerformed -= TogglePanel;
            }
        }

        public override void ActivationLogic()
        {
            base.ActivationLogic();
            SetCursorAvailability(true);
            // If one handler returns null and a second returns a group, the second group is shown;
            // if every handler returns null or there are none, MainGroup is shown.
            ShowGroup(GetSuppliedGroup() ?? _uiData.MainGroup);
        }

        public override void DeactivationLogic()
        {
            base.DeactivationLogic();
            SetCursorAvailability(false);
            ShowGroup(null);
        }

        public void ShowGroup(IConstructionUIGroup p_group)
        {
            _currentGroup = p_group;
            // The group is still recorded first, so ShownElements reports it even when there is no
            // list to draw into.
            if (PanelReferences.PanelElements.Length <= ELEMENTS_LIST_INDEX)
            {
                return;
            }

            UiElement elementsList = PanelReferences.PanelElements[ELEMENTS_LIST_INDEX];
            // Clears the previous buttons, so switching groups replaces them instead of stacking
            // them.
            elementsList.DestroyAllRuntimeElements();
            foreach (IConstructionUIElement element in ShownElements)
            {
                AddElementButton(elementsList, element);
            }
        }

        /// <summary>
        /// An element is available when no radial menu controller says otherwise.
        /// </summary>
        public bool IsAvailable(IConstructionUIElement p_element)
        {
            // All is true for an empty array, so without controllers every element is available.
            return _radialMenuControllers.All(p_controller => p_controller.IsAvailable(p_element));
        }

        /// <summary>
        /// What an element's button does: the exit tab closes the menu, a tab opens its group, anything else goes
        /// to the radial menu controllers. False when nothing handled the click.
        /// </summary>
        public bool Click(IConstructionUIElement p_element)
        {
            if (p_element == null || !IsAvailable(p_element))
            {
                return false;
            }

            // A tab that is neither an exit tab nor has a related group falls through to the
            // controllers.
            if (p_element is IConstructionUITab tab)
            {
                if (tab.ExitTab)
                {
                    HideRadialMenu();
                    return true;
                }

                if (tab.RelatedGroup != null)
                {
                    ShowGroup(tab.RelatedGroup);
                    return true;
                }
            }

            // Any stops at the first controller that returns true, so later controllers never see
            // that click.
            return _radialMenuControllers.Any(p_controller => p_controller.HandleUIBlueprintClick(p_element));
        }

        private IConstructionUIGroup GetSuppliedGroup()
        {
            if (OnGetConstructionGroup == null)
            {
                return null;
            }

            // Invoking the event directly would return only the last handler's result; walking the
            // invocation list lets the first non-null result win.
            foreach (Func<IConstructionUIGroup> handler in OnGetConstructionGroup.GetInvocationList())
            {
                IConstructionUIGroup group = handler();
                if (group != null)
                {
                    return group;
                }
            }

            return null;
        }

        private void AddElementButton(UiElement p_elementsList, IConstructionUIElement p_element)
        {
            UiElement elementButton = p_elementsList.AddRuntimeElement();

            Image icon = elementButton.GetComponentInChildren<Image>(true);
            if (icon != null)
            {
                icon.sprite = p_element.Icon;
            }

            TextMeshProUGUI label = elementButton.GetComponentInChildren<TextMeshProUGUI>(true);
            if (label != null)
            {
                label.text = p_element.Name;
            }

            Button button = elementButton.GetComponentInChildren<Button>(true);
            if (button != null)
            {
                // Each lambda captures its own element; the bool that Click returns is discarded
                // here.
                button.onClick.AddListener(() => Click(p_element));
            }
        }

        private void TogglePanel()
        {
            ShowHidePanel(!IsVisible, false);
        }

        private void HideRadialMenu()
        {
            // Handed to every controller in OnStart, so a controller can close the menu after it
            // handles a click.
            ShowHidePanel(false, false);
        }
    }
}
