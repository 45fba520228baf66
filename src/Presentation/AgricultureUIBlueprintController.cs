/*
 * Radial menu handler that turns a click on an agriculture radial element into equipping its item
 * stack, hiding the menu first. It fills in no blueprint description and reports every element as
 * available. Clicks on any other element type return false and are left for other handlers.
 */
using ElleLia.VF.Construction.Presentation;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Logic;
using TMPro;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Presentation
{
    public class AgricultureUIBlueprintController : IConstructionRadialMenuController
    {
        private IEquipmentPlayerManager _playerEquipmentManager;
        private ISceneContainer _sceneContainer;
        private System.Action _hideRadialMenu;

        public void Initialize(ISceneContainer p_container, System.Action p_hideRadialMenu, ItemSchemeSO[] p_ignoreItemSchemes)
        {

            _sceneContainer = p_container;
            _hideRadialMenu = p_hideRadialMenu;
            // Resolves the player's equipment manager that click handling equips into.
            _playerEquipmentManager = p_container.Project.Player.GetElement<IEquipmentPlayerManager>(true);
        }

        public bool SetupBlueprintDescription(IConstructionUIElement p_uiBlueprint, TextMeshProUGUI p_resourceTitle,
            Transform p_descResourceGroup, Transform p_resourcesImagesGroup, TextMeshProUGUI p_descriptionTitle,
            TextMeshProUGUI p_descriptionText)
        {
            // Always false, and none of the passed text or group objects are written.
            return false;
        }

        public bool IsAvailable(IConstructionUIElement p_uiBlueprint)
        {
            return true;
        }

        public bool HandleUIBlueprintClick(IConstructionUIElement p_uiBlueprint)
        {
            if (p_uiBlueprint is AgricultureRadialElement stack)
            {
                // The menu is hidden before the stack is equipped, then true reports the click as
                // handled.
                _hideRadialMenu();
                _playerEquipmentManager.Equip(stack.ItemStack);
                return true;
            }

            return false;
        }
    }
}
