/*
 * Holds the farm board panel's state and its constructor, which stores the config, efficiency
 * label and sound collection it is given. It then reads the work config from the scene container's
 * Zenject binding, the input manager from GetElement, and the main camera. The service, text, tab,
 * scroll and list-controller fields are not set by this constructor.
 */
using System.Collections.Generic;
using ElleLia.Core.Input.Logic;
using ElleLia.Core.UI.Controllers;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Agriculture.Logic;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Settlement.Presentation;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

namespace ElleLia.VF.Agriculture.Presentation
{
    /// <summary>
    /// The farm board panel, opened by interacting with a farmshed's plate: the farmshed tab (production,
    /// field summary, warehouse) and the building tab (workers, efficiency, upgrades, missing tools).
    /// </summary>
    public partial class AgricultureBoardUIController
    {
        private const float SCROLLBAR_ARROW_RANGE = 0.1f;

        private readonly AgricultureBoardUIConfigSO _config;
        private readonly LocalizedString _workEfficiencyLocalizedLabel;
        private readonly AgricultureBoardUISFXCollection _sfxCollection;

        /// <summary>
        /// Unlike the three fields above, these are not readonly, so they can be reassigned after
        /// construction.
        /// </summary>
        private WorkSceneConfigSO _workConfig;
        private IInputSceneManager _inputSceneManager;
        private Camera _currentCamera;

        private IInteractionPlayerManager _interactionPlayerManager;
        private ISettlersSceneManager _settlersSceneManager;
        private IAgricultureSceneManager _agricultureSceneManager;
        private IStorageSceneManager _storagesManager;
        private IFarmshedObjectManager _farmshedObjectManager;

        private TextMeshProUGUI _managementLabel;
        private TextMeshProUGUI _workEfficiencyText;
        private TextMeshProUGUI _employedWorkersAmount;
        private TextMeshProUGUI _emptyUpgradeListInfo;

        private CanvasGroup _buildingTab;
        private CanvasGroup _farmshedTab;
        private AgricultureBoardTabButtonController _tabBuildingBtn;
        private AgricultureBoardTabButtonController _tabFarmshedBtn;

        private Button _workersUpNavigationArrow;
        private Button _workersDownNavigationArrow;
        private Scrollbar _workersScrollbar;

        private UiElement _unemployedWorkersList;
        private UiElement _employedElsewhereWorkersList;
        private UiElement _employedHereWorkersList;
        private UiElement _upgradesElement;
        private UiElement _summaryListContainer;
        private UiElement _warehouseListContainer;
        private UiElement _productionListContainer;
        private UiElement _missingToolsElement;

        private WorkerBoardListUIController _unemployedListUIController;
        private WorkerBoardListUIController _employedElsewhereListUIController;
        private WorkerBoardListUIController _employedHereListUIController;

        private TooltipController _textTooltip;

        /// <summary>
        /// The four field lists are created once with the panel, and readonly fixes the instances,
        /// so they can be cleared and refilled but not replaced.
        /// </summary>
        private readonly List<AgricultureInteractableManager> _emptyFields = new List<AgricultureInteractableManager>();
        private readonly List<AgricultureInteractableManager> _sowedFields = new List<AgricultureInteractableManager>();
        private readonly List<AgricultureInteractableManager> _summarizedFields = new List<AgricultureInteractableManager>();
        private readonly List<AgricultureInteractableManager> _destroyedFields = new List<AgricultureInteractableManager>();

        public AgricultureBoardUIController(ref PanelControllerBaseData p_baseData, AgricultureBoardUIConfigSO p_config,
            LocalizedString p_workEfficiencyLabel, AgricultureBoardUISFXCollection p_sfxCollection) : base(ref p_baseData)
        {
            _config = p_config;
            _workEfficiencyLocalizedLabel = p_workEfficiencyLabel;
            _sfxCollection = p_sfxCollection;

            _workConfig = SceneContainer.ResolveFromZenject<WorkSceneConfigSO>();
            _inputSceneManager = SceneContainer.GetElement<IInputSceneManager>(true);
            // Camera.main is null when no enabled camera is tagged MainCamera, and this field
            // keeps the camera found at construction.
            _currentCamera = Camera.main;
        }
    }
}
