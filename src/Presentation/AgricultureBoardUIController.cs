/*
 * Drives a farm management panel for one farmshed, with two tabs: a farmshed overview (production
 * orders, field summary, warehouse stock and missing tools) and a building view (worker hiring
 * lists and upgrades). OnStart caches scene managers and panel references and listens for player
 * interactions. Interacting with an agriculture plate stores that plate's farmshed in
 * _farmshedObjectManager and shows the panel, and every later method reads that field.
 * ActivationLogic builds the tool list and upgrades, subscribes per-activation listeners and opens
 * the farmshed tab. DeactivationLogic removes those listeners and ends the player's interaction.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.UI.Controllers;
using ElleLia.Core.UI.Data;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Agriculture.Logic;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Construction.Presentation;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Settlement.Data;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Settlement.Presentation;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ElleLia.VF.LargeResources.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.Utility;

namespace ElleLia.VF.Agriculture.Presentation
{
    public partial class AgricultureBoardUIController : PanelController
    {

        /// <summary>
        /// Managers come from the scene container, and widgets come from
        /// PanelReferences.PanelElements by index and string key. Index 1 is the header, 3 the
        /// worker scroll area, 6, 7 and 8 the unemployed, employed-elsewhere and employed-here
        /// lists, 9 upgrades, 4 the field summary, 5 the warehouse, 2 production and 10 missing
        /// tools, so the indices and keys must match the panel's setup.
        /// </summary>
        public override void OnStart()
        {
            // The interaction manager is taken from the player's container, not the scene
            // container used for the other managers.
            _interactionPlayerManager = SceneContainer.Project.Player.GetElement<IInteractionPlayerManager>();

            _settlersSceneManager = SceneContainer.GetElement<ISettlersSceneManager>();
            _agricultureSceneManager = SceneContainer.GetElement<IAgricultureSceneManager>();
            _storagesManager = SceneContainer.GetElement<IStorageSceneManager>();

            _managementLabel = PanelReferences.PanelElements[1].GetReference<TextMeshProUGUI>("Management_Label");
            _buildingTab = PanelReferences.PanelElements[1].GetReference<CanvasGroup>("Building_Tab");
            _farmshedTab = PanelReferences.PanelElements[1].GetReference<CanvasGroup>("Farmshed_Tab");
            _tabBuildingBtn =
                PanelReferences.PanelElements[1].GetReference<AgricultureBoardTabButtonController>("Building_Tab_Button");
            _tabFarmshedBtn =
                PanelReferences.PanelElements[1].GetReference<AgricultureBoardTabButtonController>("Farmshed_Tab_Button");
            _workEfficiencyText = PanelReferences.PanelElements[1].GetReference<TextMeshProUGUI>("Work_Efficiency");

            // Access building settlers
            _workersUpNavigationArrow = PanelReferences.PanelElements[3].GetReference<Button>("Up_Navigation_Arrow");
            _workersDownNavigationArrow = PanelReferences.PanelElements[3].GetReference<Button>("Down_Navigation_Arrow");
            _workersScrollbar = PanelReferences.PanelElements[3].GetReference<Scrollbar>("Workers_Scrollbar");
            _unemployedWorkersList = PanelReferences.PanelElements[6];
            _unemployedListUIController =
                PanelReferences.PanelElements[6].GetReference<WorkerBoardListUIController>("List_Controller");
            _employedElsewhereWorkersList = PanelReferences.PanelElements[7];
            _employedElsewhereListUIController =
                PanelReferences.PanelElements[7].GetReference<WorkerBoardListUIController>("List_Controller");
            _employedHereWorkersList = PanelReferences.PanelElements[8];
            _employedWorkersAmount = PanelReferences.PanelElements[8].GetReference<TextMeshProUGUI>("Amount");
            _employedHereListUIController =
                PanelReferences.PanelElements[8].GetReference<WorkerBoardListUIController>("List_Controller");


            // Access building upgrades
            _upgradesElement = PanelReferences.PanelElements[9];
            _emptyUpgradeListInfo = _upgradesElement.GetReference<TextMeshProUGUI>("Empty_List_Text");

            // Access farmshed overview
            _summaryListContainer = PanelReferences.PanelElements[4];
            _warehouseListContainer = PanelReferences.PanelElements[5];
            _productionListContainer = PanelReferences.PanelElements[2];
            _missingToolsElement = PanelReferences.PanelElements[10];

            // The shared text tooltip is looked up by name and reused by every missing-tool icon.
            _textTooltip = Tooltips["Text (Tooltip)"];

            // This subscription lasts for the whole panel lifetime, not just while it is visible,
            // because this handler is what opens the panel.
            _interactionPlayerManager.OnStartInteraction += this.InteractionStartedHandler;


            // The arrow listeners are added once here and removed in OnDispose. The tab and list
            // listeners are instead re-added on every activation.
            _workersUpNavigationArrow.onClick.AddListener(ScrollUpWorkers);
            _workersDownNavigationArrow.onClick.AddListener(ScrollDownWorkers);
        }

        /// <summary>
        /// Undoes exactly the three subscriptions made in OnStart.
        /// </summary>
        public override void OnDispose()
        {
            _interactionPlayerManager.OnStartInteraction -= this.InteractionStartedHandler;
            _workersUpNavigationArrow.onClick.RemoveListener(ScrollUpWorkers);
            _workersDownNavigationArrow.onClick.RemoveListener(ScrollDownWorkers);
        }

        /// <summary>
        /// The efficiency text reads _farmshedObjectManager, which InteractionStartedHandler sets
        /// before it shows the panel.
        /// </summary>
        public override void PreActivationLogic()
        {
            base.PreActivationLogic();
            RefreshWorkerEfficiency();
        }


        /// <summary>
        /// Missing tools, cursor, upgrades and event subscriptions are set up first, and then the
        /// farmshed tab is loaded as the default view.
        /// </summary>
        public override void ActivationLogic()
        {
            base.ActivationLogic();
            
            RefreshMissingTools();
            
            SetCursorAvailability(true);

            SetupUpgrades();
            SubscribeEvents();

            // Passing false opens the default tab silently, because no tab button was clicked.
            SelectFarmshedTab(false);
        }

        /// <summary>
        /// Tab and toggle listeners are lambdas created anew on each activation, so they cannot be
        /// removed one by one. UnsubscribeEvents therefore clears them with RemoveAllListeners.
        /// </summary>
        private void SubscribeEvents()
        {
            _inputSceneManager.UiInputLayout.ClosePanel.OnPerformed += this.EscapeButtonClickedHandler;
            _tabFarmshedBtn.Button.onClick.AddListener(()=> SelectFarmshedTab());
            _tabBuildingBtn.Button.onClick.AddListener(SelectBuildingTab);

            _unemployedListUIController.ToggleArrow.onClick.AddListener(() => { _unemployedListUIController.ToggleContent(); PlayListToggleSFX();});
            _employedElsewhereListUIController.ToggleArrow.onClick.AddListener(() => { _employedElsewhereListUIController.ToggleContent(); PlayListToggleSFX();});
            _employedHereListUIController.ToggleArrow.onClick.AddListener(() => { _employedHereListUIController.ToggleContent(); PlayListToggleSFX();});

            // While the panel is open, any order change on this farmshed rebuilds the
            // missing-tools list.
            _farmshedObjectManager.OrdersController.OnOrderAdded += OrderAddedHandler;
            _farmshedObjectManager.OrdersController.OnOrderRemoved += OrderRemovedHandler;
        }

        private void PlayListToggleSFX()
        {
            // Sounds are posted on the current camera's game object, and the null-conditional call
            // skips the sound when no asset is assigned.
            _sfxCollection.ToggleListButtonSFX?.Post(_currentCamera.gameObject);
        }

        /// <summary>
        /// Deactivation turns off the cursor and removes the listeners. When a farmshed was
        /// targeted, it also finishes the player's current interaction, so closing the panel ends
        /// the interaction that opened it.
        /// </summary>
        public override void DeactivationLogic()
        {
            base.DeactivationLogic();

            DeactivateCursorAndInputScheme();
            UnsubscribeEvents();
            if (_farmshedObjectManager == null) return;
            _interactionPlayerManager.CurrentInteraction?.FinishInteraction();
        }

        private void DeactivateCursorAndInputScheme()
        {
            SetCursorAvailability(false);
        }

        /// <summary>
        /// The close-panel input handler is a method group, so it can be removed with -=. Order
        /// events are only unsubscribed when a farmshed exists, because they were attached to it.
        /// </summary>
        private void UnsubscribeEvents()
        {
            _inputSceneManager.UiInputLayout.ClosePanel.OnPerformed -= this.EscapeButtonClickedHandler;
            _tabFarmshedBtn.Button.onClick.RemoveAllListeners();
            _tabBuildingBtn.Button.onClick.RemoveAllListeners();

            _unemployedListUIController.ToggleArrow.onClick.RemoveAllListeners();
            _employedElsewhereListUIController.ToggleArrow.onClick.RemoveAllListeners();
            _employedHereListUIController.ToggleArrow.onClick.RemoveAllListeners();

            if (_farmshedObjectManager == null) return;
            _farmshedObjectManager.OrdersController.OnOrderAdded -= OrderAddedHandler;
            _farmshedObjectManager.OrdersController.OnOrderRemoved -= OrderRemovedHandler;
        }

        /// <summary>
        /// Tabs are switched through CanvasGroup alpha and raycast blocking, so both tab objects
        /// stay active. The building tab is rebuilt on every selection.
        /// </summary>
        private void SelectBuildingTab()
        {
            _sfxCollection.TabButtonSFX?.Post(_currentCamera.gameObject);
            _farmshedTab.alpha = 0;
            _farmshedTab.blocksRaycasts = false;
            _buildingTab.alpha = 1;
            _buildingTab.blocksRaycasts = true;

            ToggleButtonSelection(_tabBuildingBtn);
            LoadBuildingTab();
        }

        /// <summary>
        /// p_playSFX defaults to true for button clicks. Activation passes false.
        /// </summary>
        private void SelectFarmshedTab(bool p_playSFX = true)
        {
            if (p_playSFX)
            {
                _sfxCollection.TabButtonSFX?.Post(_currentCamera.gameObject);
            }

            _farmshedTab.alpha = 1;
            _farmshedTab.blocksRaycasts = true;
            _buildingTab.alpha = 0;
            _buildingTab.blocksRaycasts = false;

            ToggleButtonSelection(_tabFarmshedBtn);
            LoadFarmshedTab();
        }

        /// <summary>
        /// Both tab buttons receive the chosen controller, so the selection state of the pair is
        /// updated together.
        /// </summary>
        private void ToggleButtonSelection(AgricultureBoardTabButtonController p_buttonController)
        {
            _tabFarmshedBtn.SelectButton(p_buttonController);
            _tabBuildingBtn.SelectButton(p_buttonController);
        }

        private void EscapeButtonClickedHandler() => ShowHidePanel(false, false);

        /// <summary>
        /// Only agriculture plates open this panel, and other interactables are ignored. The
        /// plate's farmshed is stored before ShowHidePanel so that activation code reads the new
        /// target.
        /// </summary>
        private void InteractionStartedHandler(IInteractableObjectManager p_interactableManager, RaycastHit p_raycastHit)
        {
            if (p_interactableManager is not IAgriculturePlateObjectManager plateManager)
            {
                return;
            }

            _farmshedObjectManager = plateManager.GetFarmshed();
            ShowHidePanel(true, false);
        }

        #region FarmshedTab

        /// <summary>
        /// Loads overview tabl
        /// </summary>
        private void LoadFarmshedTab()
        {
            // The overview is rebuilt from scratch each time, with production rows, field summary
            // and warehouse rows in turn.
            _managementLabel.text = _config.FarmshedTabLabel.GetLocalizedString();

            LoadProductionItems();
            SummarizeFields();
            LoadWarehouseItems();
        }

        /// <summary>
        /// Builds one production row per order scheme configured on the farmshed. The expected
        /// yield is crops per field times the scheme's total fields; for example, CropsAmount 4
        /// with 3 fields shows 12.
        /// </summary>
        private void LoadProductionItems()
        {
            // Old rows are destroyed first, so selecting the tab again does not duplicate rows.
            _productionListContainer.DestroyAllRuntimeElements();
            FarmshedOrdersController ordersController = _farmshedObjectManager.OrdersController;

            foreach (AgricultureSchemeSO orderScheme in _farmshedObjectManager.Config.OrdersSchemes)
            {
                int cropAmount = orderScheme.GetStageConfig<AgricultureGrowthStageConfigSO>().CropsAmount;
                // This overload takes the scheme, so the counts cover only this plant's fields.
                FieldsInformation fieldsInformation = _farmshedObjectManager.FieldsController.GetFieldsInformation(orderScheme);

                FarmshedProductionItemUIController controller = _productionListContainer.AddRuntimeElement().GetComponent<FarmshedProductionItemUIController>();
                controller.InitializeValues(orderScheme.PlantScheme.Data.Icon, 
                    orderScheme.PlantScheme,
                    ordersController.GetOrdersAmount(orderScheme), 
                    cropAmount, 
                    cropAmount * fieldsInformation.TotalAmount,
                    fieldsInformation.SpoiledAmount,
                    fieldsInformation.GrowingAmount,
                    fieldsInformation.GrowthAmount,
                    GetSeedsItemsAmount(orderScheme.SeedScheme));

                // Each lambda captures its own iteration's orderScheme and controller. After the
                // change, the amount is re-read from ordersController rather than counted locally,
                // so the row shows whatever the controller accepted.
                controller.FieldsToSow.ReduceButton.onClick.AddListener(() =>
                {
                    _sfxCollection.FieldsToSowAmountButtonSFX?.Post(_currentCamera.gameObject);
                    ordersController.RemoveOrder(orderScheme);
                    controller.UpdateFieldsToSow(ordersController.GetOrdersAmount(orderScheme));
                });

                controller.FieldsToSow.AddButton.onClick.AddListener(() =>
                {
                    _sfxCollection.FieldsToSowAmountButtonSFX?.Post(_currentCamera.gameObject);
                    ordersController.AddOrder(orderScheme);
                    controller.UpdateFieldsToSow(ordersController.GetOrdersAmount(orderScheme));
                });

                controller.GrowingFields.RemoveButton.onClick.AddListener(() =>
                {
                    Debug.LogError("Removing growing field");
                    _sfxCollection.FieldButtonSFX?.Post(_currentCamera.gameObject);
                });

                controller.ReadyFields.RemoveButton.onClick.AddListener(() =>
                {
                    Debug.LogError("Gathering field");
                    _sfxCollection.FieldButtonSFX?.Post(_currentCamera.gameObject);
                });
            }
        }

        /// <summary>
        /// The four summary rows use the parameterless GetFieldsInformation, which covers fields of
        /// all schemes together. The destroyed row is fed SpoiledAmount.
        /// </summary>
        private void SummarizeFields()
        {
            _emptyFields.Clear();
            _sowedFields.Clear();
            _summarizedFields.Clear();
            _destroyedFields.Clear();
            _summaryListContainer.DestroyAllRuntimeElements();
            FieldsInformation fieldsInformation = _farmshedObjectManager.FieldsController.GetFieldsInformation();
            _summaryListContainer.AddRuntimeElement().GetComponent<AgricultureUISummaryListItem>().UpdateValues(_config.FieldsLocalizedString, fieldsInformation.TotalAmount, _config.FieldsIcon);
            _summaryListContainer.AddRuntimeElement().GetComponent<AgricultureUISummaryListItem>().UpdateValues(_config.EmptyFieldsLocalizedString, fieldsInformation.EmptyAmount, _config.EmptyFieldsIcon);
            _summaryListContainer.AddRuntimeElement().GetComponent<AgricultureUISummaryListItem>().UpdateValues(_config.SowedFieldsLocalizedString, fieldsInformation.SowedAmount, _config.SowedFieldsIcon);
            _summaryListContainer.AddRuntimeElement().GetComponent<AgricultureUISummaryListItem>().UpdateValues(_config.DestroyedFieldsLocalizedString, fieldsInformation.SpoiledAmount, _config.DestroyedFieldsIcon);
        }

        /// <summary>
        /// Each warehouse row shows plant and seed totals that add the scene storage stack to the
        /// farmshed chest's inventory.
        /// </summary>
        private void LoadWarehouseItems()
        {
            _warehouseListContainer.DestroyAllRuntimeElements();
            foreach (AgricultureSchemeSO orderScheme in _farmshedObjectManager.Config.OrdersSchemes)
            {
                FarmshedWarehouseItemUIController warehouseController = _warehouseListContainer.AddRuntimeElement().GetComponent<FarmshedWarehouseItemUIController>();
                ItemStack plantStack =_storagesManager.GetStack(orderScheme.PlantScheme);
                ItemStack seedStack =_storagesManager.GetStack(orderScheme.SeedScheme);

                IInventoryObjectManager inventory = _farmshedObjectManager.Chest.Container.GetElement<IInventoryObjectManager>();

                int plantStackAmount = inventory.GetItemAmount(orderScheme.PlantScheme);
                int seedStackAmount = inventory.GetItemAmount(orderScheme.SeedScheme);

                // A null storage stack counts as 0. For example, no stored seeds plus 3 in the
                // chest shows 3.
                warehouseController.UpdateValues(orderScheme.PlantScheme.Data.Icon, 
                    orderScheme.SeedScheme.Data.Icon, 
                    (plantStack?.Amount ?? 0) + plantStackAmount, 
                    (seedStack?.Amount ?? 0) + seedStackAmount);
            }
        }

        /// <summary>
        /// Uses the same storage-plus-chest sum as the warehouse seed column. For example, 10 in
        /// storage and 3 in the chest gives 13.
        /// </summary>
        private int GetSeedsItemsAmount(SeedItemSchemeSO p_itemScheme)
        {
            IInventoryObjectManager inventory = _farmshedObjectManager.Chest.Container.GetElement<IInventoryObjectManager>();
            return (_storagesManager.GetStack(p_itemScheme)?.Amount ?? 0) + inventory.GetItemAmount(p_itemScheme);
        }

        #endregion

        #region BuildingTab
        /// <summary>
        /// Load building tab
        /// </summary>
        private void LoadBuildingTab()
        {
            // All three worker lists are emptied and refilled on every selection of the building
            // tab.
            _managementLabel.text = _config.BuildingTabLabel.GetLocalizedString();

            _unemployedWorkersList.DestroyAllRuntimeElements();
            _employedElsewhereWorkersList.DestroyAllRuntimeElements();
            _employedHereWorkersList.DestroyAllRuntimeElements();

            //Sort workers (by list)
            foreach (ISettlerAiManager settlerAiManager in _settlersSceneManager.AliveSettlers)
            {
                // A settler is skipped if it has no WorkplaceAiManager, is sleeping, or cannot be
                // hired. The rest go to the unemployed list when they have no workplace, or to the
                // employed-elsewhere list otherwise.
                if (settlerAiManager.Container.GetElement<IWorkplaceAiManager>() is not WorkplaceAiManager settlerManager)
                {
                    continue;
                }

                if (settlerManager.Settler.Flags.HasFlag(SettlerFlags.IsSleeping))
                {
                    continue;
                }

                if (!settlerManager.Settler.CanBeHired())
                {
                    continue;
                }

                if (settlerManager.Workplace == null)
                {
                    AddSettlerElement(settlerManager, _unemployedWorkersList, _unemployedListUIController, true);
                    continue;
                }

                // Settlers already working here are skipped in this loop and added from the
                // farmshed's own settler list below.
                if (settlerManager.Workplace == _farmshedObjectManager)
                {
                    continue;
                }

                AddSettlerElement(settlerManager, _employedElsewhereWorkersList, _employedElsewhereListUIController, true);
            }

            //Add employed settlers
            foreach (WorkplaceAiManager settlerManager in _farmshedObjectManager.SettlersController.Settlers)
            {
                // The employed-here list comes straight from the farmshed's settlers, with no
                // sleep or hire filter. These rows get p_isAssigned false, so clicking one
                // unassigns the settler.
                AddSettlerElement(settlerManager, _employedHereWorkersList, _employedHereListUIController, false);
            }

            // Sorting labels are initialized only after all rows exist, and then the default
            // sorting is applied to each list.
            _unemployedListUIController.InitializeSortingLabels(_unemployedWorkersList);
            _employedHereListUIController.InitializeSortingLabels(_employedHereWorkersList);
            _employedElsewhereListUIController.InitializeSortingLabels(_employedElsewhereWorkersList);

            _unemployedListUIController.SetDefaultSorting(false);
            _employedHereListUIController.SetDefaultSorting(false);
            _employedElsewhereListUIController.SetDefaultSorting(false);
        }

        /// <summary>
        /// Appends one settler row to p_list. It fills in the name, profession and attribute levels
        /// in the list's sort order, then wires the row's button. p_isAssigned true makes a click
        /// hire the settler here, and false makes it unassign the settler. The employed counter is
        /// refreshed afterwards.
        /// </summary>
        private void AddSettlerElement(WorkplaceAiManager p_settlerManager, UiElement p_list, WorkerBoardListUIController p_listController, bool p_isAssigned)
        {
            WorkerBoardSettlerReferences worker = p_list.AddRuntimeElement().GetComponent<WorkerBoardSettlerReferences>();

            worker.Name.text = p_settlerManager.Settler.BaseInfo.Name;

            // Warriors show the config's warrior profession. Other settlers show their workplace's
            // profession, or an empty string when they have none.
            if (p_settlerManager.Settler.IsWarrior())
            {
                worker.Profession.text = _settlersSceneManager.Config.WarriorProfessionDefinition.Name;
            }
            else
            {
                worker.Profession.text = p_settlerManager.Workplace?.SettlersProfession.Name ?? "";
            }

            // A mismatch only logs the panel path and both counts. Filling continues with the
            // smaller count, so 5 labels against 4 attributes fills 4 labels and leaves the fifth
            // as it was.
            if (worker.Attributes.Length != p_listController.SortAttributeOrder.Count)
            {
                Debug.LogError($"[{PanelReferences.PanelTransform.gameObject.GetPathOnScene()}]\n" +
                               $"Worker label attributes count ({worker.Attributes.Length}) " +
                               $"doesnt equal those set in list \"{p_listController.gameObject.name}\" controller ({p_listController.SortAttributeOrder.Count})! ");
            }

            for (int i = 0; i < Math.Min(p_listController.SortAttributeOrder.Count, worker.Attributes.Length); i++)
            {
                SettlerAttributeDefinitionSO attribute = p_listController.SortAttributeOrder[i];
                worker.Attributes[i].Level.text = p_settlerManager.Settler.Attributes.GetAttributeLevel(attribute).ToString();
                // The focus marker appears only on the attribute that matches this farmshed's
                // profession attribute.
                worker.Attributes[i].Focus.SetActive(attribute == _farmshedObjectManager.SettlersProfession.Attribiute);
            }

            if (p_isAssigned)
            {
                worker.Button.onClick.AddListener(() =>
                {
                    _sfxCollection.WorkerButtonSFX?.Post(_currentCamera.gameObject);
                    // The row's own RectTransform is passed so that AssignWorker can destroy
                    // exactly this row.
                    AssignWorker(p_settlerManager, (RectTransform)worker.transform);
                });
            }
            else
            {
                worker.Button.onClick.AddListener(() =>
                {
                    _sfxCollection.WorkerButtonSFX?.Post(_currentCamera.gameObject);
                    UnassignWorker(p_settlerManager, (RectTransform)worker.transform);
                }); 
            }

            UpdateWorkerAmount();
        }

        /// <summary>
        /// Capacity is checked against the number of rows in the employed-here list; with a maximum
        /// of 4 and four rows, the click does nothing. Otherwise the settler leaves its old
        /// workplace or the unemployed list, its old row is destroyed, it is added to this
        /// farmshed, and a new row is appended here.
        /// </summary>
        private void AssignWorker(WorkplaceAiManager p_settlerManager, RectTransform p_element)
        {
            if (_employedHereWorkersList.RuntimeElements.Count >= _farmshedObjectManager.Config.SettlersMaxAmount)
            {
                return;
            }


            if (p_settlerManager.Workplace != null)
            {
                p_settlerManager.Workplace.SettlersController.RemoveSettler(p_settlerManager);
                _employedElsewhereWorkersList.DestroyRuntimeElement(p_element);
            }
            else
            {
                // A settler with no workplace can only have come from the unemployed list.
                _unemployedWorkersList.DestroyRuntimeElement(p_element);
            }

            _farmshedObjectManager.SettlersController.AddSettler(p_settlerManager);
            AddSettlerElement(p_settlerManager, _employedHereWorkersList, _employedHereListUIController, false);
            // Refreshes efficiency and re-sorts all lists after the worker set changed.
            RefreshWorkerData();
        }

        /// <summary>
        /// Reverse of AssignWorker. The row is destroyed before AddSettlerElement, so its
        /// UpdateWorkerAmount call reads the reduced count.
        /// </summary>
        private void UnassignWorker(WorkplaceAiManager p_settlerManager, RectTransform p_element)
        {
            _farmshedObjectManager.SettlersController.RemoveSettler(p_settlerManager);

            _employedHereWorkersList.DestroyRuntimeElement(p_element);
            AddSettlerElement(p_settlerManager, _unemployedWorkersList, _unemployedListUIController, true);
            RefreshWorkerData();
        }

        /// <summary>
        /// Shows employed rows over capacity, for example "2/4".
        /// </summary>
        private void UpdateWorkerAmount()
        {
            _employedWorkersAmount.text = $"{_employedHereWorkersList.RuntimeElements.Count}/" +
                                          $"{_farmshedObjectManager.Config.SettlersMaxAmount}";
        }

        /// <summary>
        /// Efficiency depends on who works here, so it is recomputed. Each list is re-sorted with
        /// its current sorting so that moved rows take their place.
        /// </summary>
        private void RefreshWorkerData()
        {
            RefreshWorkerEfficiency();

            _unemployedListUIController.UpdateSlotsWithCurrentSorting();
            _employedElsewhereListUIController.UpdateSlotsWithCurrentSorting();
            _employedHereListUIController.UpdateSlotsWithCurrentSorting();
        }

        private void ScrollUpWorkers()
        {
            _sfxCollection.ScrollbarButtonSFX?.Post(_currentCamera.gameObject);
            // The value is clamped to 0..1. For example, 0.95 plus a step of 0.1 stays at 1.
            _workersScrollbar.value = Mathf.Clamp(_workersScrollbar.value + SCROLLBAR_ARROW_RANGE, 0f, 1f);
        }

        private void ScrollDownWorkers()
        {
            _sfxCollection.ScrollbarButtonSFX?.Post(_currentCamera.gameObject);
            _workersScrollbar.value = Mathf.Clamp(_workersScrollbar.value - SCROLLBAR_ARROW_RANGE, 0f, 1f);
        }

        /// <summary>
        /// The order argument is unused, and the whole tool list is rebuilt.
        /// </summary>
        private void OrderAddedHandler(FarmshedOrderController p_orderController)
        {
            RefreshMissingTools();
        }

        private void OrderRemovedHandler(FarmshedOrderController p_orderController)
        {
            RefreshMissingTools();
        }

        /// <summary>
        /// The list is cleared before the null check, so without a farmshed it stays empty. Each
        /// missing tool category gets an icon that shows a tooltip on pointer enter and hides it on
        /// pointer exit.
        /// </summary>
        private void RefreshMissingTools()
        {
            _missingToolsElement.DestroyAllRuntimeElements();

            if (_farmshedObjectManager == null) 
                return;

            var missingTools = _farmshedObjectManager.GetMissingTools();
            foreach (var missingToolCategory in missingTools)
            {
                var missingTool = _missingToolsElement.AddRuntimeElement().GetComponent<WorkplaceBoardMissingToolReferences>();
                missingTool.Icon.sprite = missingToolCategory.Icon;

                // The handler captures this iteration's category. On true it formats
                // MissingToolsText with the category's localized name into the shared tooltip and
                // snaps it to the mouse. On false it hides the tooltip.
                missingTool.OnPointerChangeAction += (value) =>
                {
                    if (value)
                    {
                        string combined = string.Format(_workConfig.MissingToolsText, missingToolCategory.LocalizedName);
                        _textTooltip.TooltipReferences.Texts["Text"].text = combined;
                        _textTooltip.ShowTooltipAndSnapToMouse();
                    }
                    else
                    {
                        _textTooltip.HideTooltip();
                    }
                };
            }
        }

        /// <summary>
        /// Setup upgrades
        /// </summary>
        private void SetupUpgrades()
        {
            // The "empty list" text is shown only when the construction site reports no upgrade
            // elements.
            ConstructionStageElement[] upgradeElements = _farmshedObjectManager.Construction.Site.GetUpgradesElements();
            _emptyUpgradeListInfo.enabled = upgradeElements.Length == 0;

            //Clear list
            foreach (UiElement runtimeElement in _upgradesElement.RuntimeElements)
            {
                // Dispose is called on every existing upgrade controller before the rows are
                // destroyed below.
                var runtimeElementController = runtimeElement.GetComponent<ConstructionUpgradeUiController>();
                
                runtimeElementController.Dispose();
            }

            _upgradesElement.DestroyAllRuntimeElements();

            LargeResourcesDatabaseSO largeResourceDatabase = SceneContainer.Project.Databases.GetElement<LargeResourcesDatabaseSO>();
            IConstructionSceneManager constructionSceneManager = SceneContainer.GetElement<IConstructionSceneManager>(); 
            // Creates one row per upgrade element, each initialized with the large-resources
            // database and the construction manager.
            foreach (ConstructionStageElement upgradeElement in upgradeElements)
            {
                var upgradeController = _upgradesElement.AddRuntimeElement().GetComponent<ConstructionUpgradeUiController>();
                upgradeController.Initialize(upgradeElement, largeResourceDatabase, constructionSceneManager);
            }
        }

        #endregion

        #region WorkerEfficiency

        private void RefreshWorkerEfficiency()
        {
           // Efficiency is a fraction, shown times 100 and rounded to one decimal; for example,
           // 0.8734 shows as 87.3%.
           _workEfficiencyText.text = $"{_workEfficiencyLocalizedLabel.GetLocalizedString()}: {Math.Round(_farmshedObjectManager.EfficiencyController.Efficiency * 100, 1)}%";
        }

        #endregion

    }
}
