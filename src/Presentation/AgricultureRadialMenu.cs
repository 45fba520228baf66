/*
 * Feeds the construction radial menu with the seeds or fertilizers in the player's inventory while
 * a bag or shovel is equipped. AgricultureRadialMenu answers the construction UI's request for a
 * group. It rebuilds that group whenever the equipped tool changes and, while a group can be
 * built, whenever the inventory changes. Each group starts with the default exit tab, followed by
 * one AgricultureRadialElement per matching item stack, all wrapped in an AgricultureRadialGroup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Agriculture.Logic;
using ElleLia.VF.Construction.Presentation;
using ElleLia.VF.Items.Inventory.Logic;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Presentation
{
    internal class AgricultureRadialElement : IConstructionUIElement
    {
        public string Name { get; }
        public Sprite Icon { get; }
        public string Description { get; } = "";
        public bool HasDescription => !string.IsNullOrEmpty(Description);
        /// <summary>
        /// A fresh GUID is generated for every instance, so rebuilt elements never share an ID with
        /// earlier ones.
        /// </summary>
        public string GUID { get; } = System.Guid.NewGuid().ToString();

        public Items.Data.ItemStack ItemStack { get; }
        public ConstructionMenuBlockerDefinitionSO AvailabilityBlockerDefinition => null;

        public AgricultureRadialElement(string p_name, Sprite p_icon)
        {
            Name = p_name;
            Icon = p_icon;
        }

        /// <summary>
        /// Stack-based elements take their name and icon from the stack's item and keep the stack
        /// itself. The name-and-icon constructor leaves ItemStack null and the description empty,
        /// so HasDescription is false.
        /// </summary>
        public AgricultureRadialElement(Items.Data.ItemStack p_itemStack) : this(p_itemStack.Item.Name, p_itemStack.Item.Icon)
        {
            ItemStack = p_itemStack;
            Description = p_itemStack.Item.Description;
        }
    }
    internal class AgricultureRadialExit : AgricultureRadialElement, IConstructionUITab
    {
        public ConstructionUIGroupSO RelatedGroup => null;
        /// <summary>
        /// Marks this element as an exit tab that has no related group.
        /// </summary>
        public bool ExitTab => true;

        public AgricultureRadialExit(string p_name, Sprite p_icon) : base(p_name, p_icon)
        {
        }
    }

    internal class AgricultureRadialGroup : IConstructionUIGroup
    {
        private readonly IConstructionUIElement[] _elements;
        public IConstructionUIElement[] Elements => _elements;
        public string GUID { get; } = Guid.NewGuid().ToString();

        public AgricultureRadialGroup(IConstructionUIElement[] p_elements)
        {
            // Keeps the passed array itself rather than a copy.
            _elements = p_elements;
        }
    }

    [DefaultExecutionOrder(-1)]
    internal class AgricultureRadialMenu
    {
        private readonly AgricultureSceneConfigSO _agricultureConfig;
        private readonly ConstructionUIController _constructionUIController;
        private readonly IObjectContainer _playerContainer;
        private readonly IInventoryObjectManager _playerInventoryManager;
        private readonly IAgricultureObjectManager _playerAgricultureManager;

        private AgricultureRadialGroup _radialGroup;

        /// <summary>
        /// No group is built here. It stays null until the first tool change, so requests made
        /// before then return null.
        /// </summary>
        public AgricultureRadialMenu(IObjectContainer p_playerContainer)
        {
            _playerContainer = p_playerContainer;

            _playerInventoryManager = _playerContainer.GetElement<IInventoryObjectManager>();
            _playerAgricultureManager = _playerContainer.GetElement<IAgricultureObjectManager>();

            _agricultureConfig = _playerContainer.Scene.GetElement<IAgricultureSceneManager>().Config;
            _constructionUIController = _playerContainer.Scene.GetElement<IUiSceneManager>().GetPanel<ConstructionUIController>();

            _constructionUIController.OnGetConstructionGroup += GetConstructionGroupHandler;
            _playerAgricultureManager.OnItemUpdated += ToolChangedHandler;
        }

        private void SetupGroup()
        {
            if (TryCreateGroup())
            {
                // Removing before adding keeps exactly one inventory subscription, however many
                // times the group is rebuilt.
                _playerInventoryManager.OnInventoryUpdate -= InventoryUpdateHandler;
                _playerInventoryManager.OnInventoryUpdate += InventoryUpdateHandler;
            }
            else
            {
                // Without a tool the subscription is dropped, so inventory changes stop triggering
                // rebuilds until a tool is equipped again.
                _playerInventoryManager.OnInventoryUpdate -= InventoryUpdateHandler;
            }
        }

        private bool TryCreateGroup()
        {
            // The bag is checked first, so with both tools equipped the seeds group is built.
            if (_playerAgricultureManager.HasEquippedBag)
            {
                CreateSeedsGroup();
                return true;
            }

            if (_playerAgricultureManager.HasEquippedShovel)
            {
                CreateFertilizeGroup();
                return true;
            }

            return false;
        }

        private void CreateFertilizeGroup()
        {
            var fertilizeUiElements = new List<IConstructionUIElement>();
            // The exit tab always comes first, so a group with no matching stacks still holds one
            // entry.
            fertilizeUiElements.Add(_constructionUIController.UIData.DefaultExitTab);
            foreach (var stack in _playerInventoryManager.GetStacks(_agricultureConfig.FertilizerItemCategory))
            {
                // A stack is kept only if its item's category matches the configured fertilizer
                // category and the item is a FertilizerItem.
                if (stack.Item.ItemCategory != _agricultureConfig.FertilizerItemCategory)
                {
                    continue;
                }
                if (!(stack.Item is FertilizerItem))
                {
                    continue;
                }
                var stackUiElement = new AgricultureRadialElement(stack);
                fertilizeUiElements.Add(stackUiElement);
            }

            _radialGroup = new AgricultureRadialGroup(fertilizeUiElements.ToArray());
        }

        private void CreateSeedsGroup()
        {
            var seedUiElements = new List<IConstructionUIElement>();
            seedUiElements.Add(_constructionUIController.UIData.DefaultExitTab);
            foreach (var stack in _playerInventoryManager.GetStacks(_agricultureConfig.SeedItemCategory))
            {
                // The seeds group applies the same two filters, using the seed category and the
                // SeedItem type.
                if (stack.Item.ItemCategory != _agricultureConfig.SeedItemCategory)
                {
                    continue;
                }

                if (!(stack.Item is SeedItem))
                {
                    continue;
                }
                var stackUiElement = new AgricultureRadialElement(stack);
                seedUiElements.Add(stackUiElement);
            }

            _radialGroup = new AgricultureRadialGroup(seedUiElements.ToArray());
        }

        private IConstructionUIGroup GetConstructionGroupHandler()
        {
            // After unequipping, _radialGroup still holds the last group, so this tool check is
            // what makes the request return null.
            if (!_playerAgricultureManager.HasEquippedBag && !_playerAgricultureManager.HasEquippedShovel)
            {
                return null;
            }
            if (_radialGroup == null)
            {
                return null;
            }

            return _radialGroup;
        }

        private void ToolChangedHandler()
        {
            SetupGroup();
        }

        private void InventoryUpdateHandler()
        {
            SetupGroup();
        }
    }
}
