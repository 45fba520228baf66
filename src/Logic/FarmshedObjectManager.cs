/*
 * Runs a farmshed building: on initialization it creates the field, order, settler, efficiency,
 * tools and goods storage controllers and hooks their events to itself. Settlers that join or
 * leave get their workplace set or cleared. Leaving also hands back the harvest or clear duty,
 * moves carried items to the workplace and unbinds the settler from orders. The first agriculture
 * plate manager found on the construction is bound to this farmshed and enabled when the
 * construction is built. Save and Load persist the assigned settlers by GUID and the orders
 * through a nested runtime register.
 */
using System;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Identification.Logic;
using ElleLia.Core.Save.Logic;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Save.Logic;
using ElleLia.VF.Settlement.Data;
using ElleLia.VF.Settlement.Logic;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic
{
  public class FarmshedObjectManager : BuildingObjectManager<FarmshedConfigSO>, IFarmshedObjectManager, ISavableObjectManager
  {
    private readonly WorkSceneConfigSO _workSceneConfig;
    private readonly AgricultureStagesDatabaseSO _stagesDatabase;

    private FarmshedFieldsController _fieldsController;
    private FarmshedOrdersController _ordersController;
    private WorkplaceSettlersController _settlersController;
    private WorkplaceEfficiencyController _efficiencyController;
    private WorkplaceToolsController _toolsController;
    private IAgriculturePlateObjectManager _plateManager;
    private BuildingGoodsStorageController _goodsStorageController;
    /// <summary>
    /// Starts false, so no need to store is reported before the chest exists.
    /// </summary>
    private bool _chestIsFull;
    
    public string SaveRegisterID => "ba8a444e-0078-4386-bd41-dee89d46bfed";
    
    public bool CanSaveObject => true;

    public event Action<IFarmshedObjectManager> OnDisposed;

    public override SettlerProfessionDefinitionSO SettlersProfession => Config.SettlersProfession;

    public BuildingConfigSO BuildingConfig => Config;

    public WorkplaceSettlersController SettlersController => _settlersController;

    public WorkplaceEfficiencyController EfficiencyController => _efficiencyController;

    public WorkplaceToolsController ToolsController => _toolsController;

    public FarmshedOrdersController OrdersController => _ordersController;

    public FarmshedFieldsController FieldsController => _fieldsController;

    public BuildingGoodsStorageController GoodsStorageController => _goodsStorageController;

    public Transform Transform => Container.GameObject.transform;

    public FarmshedObjectManager(IObjectContainer p_container, FarmshedConfigSO p_config)
      : base(p_container, p_config)
    {
      // Resolved in the constructor because InitializeElement passes it to the efficiency
      // controller.
      _workSceneConfig = Container.Scene.ResolveFromZenject<WorkSceneConfigSO>();
      _stagesDatabase = Container.Scene.Project.Databases.GetElement<AgricultureStagesDatabaseSO>();
    }

    /// <summary>
    /// Creation order matters: the fields controller must exist before the orders controller that
    /// takes it, and the settlers controller before the efficiency and goods storage controllers
    /// that take it.
    /// </summary>
    public override void InitializeElement()
    {
      base.InitializeElement();

      _fieldsController = new FarmshedFieldsController();
      // The handler sets the field's Farmshed to this manager, the counterpart of RemoveField
      // clearing it.
      _fieldsController.OnFieldAssigned += FieldAssignedHandler;
      _toolsController = new WorkplaceToolsController(Container);
      _ordersController = new FarmshedOrdersController(Container.Scene, Config, _fieldsController);

      _settlersController = new WorkplaceSettlersController(this, Config);
      _settlersController.OnSettlerAssigned += AssignSettlerHandler;
      _settlersController.OnSettlerUnassigned += UnassignSettlerHandler;
      _efficiencyController = new WorkplaceEfficiencyController(_settlersController, Config.SettlersProfession.Attribiute, _workSceneConfig);

      _goodsStorageController = new BuildingGoodsStorageController(Container, this, null, _settlersController);

      // Storage reports a need to store after the chest has refused an item for weight, until
      // the chest's contents change again.
      _goodsStorageController.OnGetNeedToStore += () => _chestIsFull;

      // Each built efficiency upgrade adds one more modifier provider.
      Construction.AddBuiltUpgradeListener<EfficiencyUpgradeDefinitionSO>(EfficiencyUpgradeBuiltHandler);
      // Chest listeners can only be attached once the chest exists.
      OnChestInstantiated += (_, _) =>
      {
        Chest.Inventory.OnAddWeightConditionFailed += (() =>
        {
          _chestIsFull = true;
        });
        Chest.Inventory.OnInventoryUpdate += () => _chestIsFull = false;
      };
    }

    /// <summary>
    /// OnDisposed fires last, after the base and the owned controllers have been disposed.
    /// </summary>
    public override void DisposeElement()
    {
      base.DisposeElement();

      _fieldsController.Dispose();
      _ordersController.Dispose();
      _settlersController.Dispose();
      _goodsStorageController.Dispose();

      OnDisposed?.Invoke(this);
    }
    
    /// <summary>
    /// Collects each tool category needed by any stage in the database for which the tools
    /// controller has no tool with at least p_minDurability; stages without a tool category are
    /// skipped. The set removes repeats, so two stages needing the same missing category give one
    /// entry, and nothing missing gives an empty array.
    /// </summary>
    public ItemCategorySO[] GetMissingTools(float p_minDurability = 1)
    {
      var result = new System.Collections.Generic.HashSet<ItemCategorySO>();

      foreach (var stageDefinition in _stagesDatabase.Elements)
      {
        var toolCategory = stageDefinition.ToolCategory;

        if (toolCategory == null)
        {
          continue;
        }

        if (_toolsController.GetBestTool(toolCategory, p_minDurability) == null)
        {
          result.Add(toolCategory);
        }
      }

      return result.ToArray();
    }

    private void FieldAssignedHandler(AgricultureInteractableManager p_field)
    {
      p_field.Farmshed = this;
    }

    private void AssignSettlerHandler(WorkplaceAiManager p_workplaceAiManager)
    {
      p_workplaceAiManager.SetWorkplace(this);
    }

    /// <summary>
    /// A settler holding both duties has TransferItemsToWorkplace called twice, once per duty.
    /// </summary>
    private void UnassignSettlerHandler(WorkplaceAiManager p_workplaceAiManager)
    {
      var settlerManager = p_workplaceAiManager.Settler;
      var agricultureAiManager = settlerManager.Container.GetElement<IAgricultureAiManager>();

      if (_fieldsController.ClearSettler == settlerManager)
      {
        agricultureAiManager.TransferItemsToWorkplace();
        _fieldsController.ClearSettler = null;
      }

      if (_fieldsController.HarvestSettler == settlerManager)
      {
        agricultureAiManager.TransferItemsToWorkplace();
        _fieldsController.HarvestSettler = null;
      }

      // Orders held by this settler keep their field; only the settler link is cleared.
      _ordersController.ClearOrders(p_workplaceAiManager.Settler);

      // The workplace is cleared last, after items were transferred and orders released.
      p_workplaceAiManager.SetWorkplace(null);
    }

    /// <summary>
    /// Each newly built functional object is checked for a plate manager.
    /// </summary>
    protected override void FunctionalObjectBuilt(
      FunctionalObject p_fo,
      ObjectInstaller p_objInstaller
    )
    {
      base.FunctionalObjectBuilt(p_fo, p_objInstaller);

      AssignFunctionalObject(p_objInstaller.ObjectContainer);
    }

    /// <summary>
    /// After any state change, every interactable on the site is checked for a plate manager, and
    /// an already bound plate is enabled once the construction reaches Built.
    /// </summary>
    protected override void StateChangedHandler(IConstruction p_construction)
    {
      base.StateChangedHandler(p_construction);

      foreach (var functionalObject in p_construction.Site.FunctionalObjects)
      {
        foreach (var interactable in functionalObject.Interactables)
        {
          AssignFunctionalObject(interactable.Container);
        }
      }

      if (_plateManager != null
        && p_construction.State == ConstructionState.Built)
      {
        _plateManager.Enable();
      }
    }

    /// <summary>
    /// Only the first plate manager found is bound; containers without one, or found after one is
    /// bound, change nothing.
    /// </summary>
    private void AssignFunctionalObject(IObjectContainer p_objectContainer)
    {
      var plateManager = p_objectContainer.GetElement<IAgriculturePlateObjectManager>(false);

      if (_plateManager is null
        && plateManager is not null)
      {
        _plateManager = plateManager;
        // Lets the plate ask which farmshed owns it.
        _plateManager.OnGetFarmshed += () => this;

        // The plate starts enabled only if the construction is already built; otherwise it waits
        // for StateChangedHandler.
        if (Construction.State == ConstructionState.Built)
        {
          _plateManager.Enable();
        }
        else
        {
          _plateManager.Disable();
        }
      }
    }

    /// <summary>
    /// Subscribing adds a provider each time, so modifiers from several upgrades accumulate rather
    /// than replace each other.
    /// </summary>
    private void EfficiencyUpgradeBuiltHandler(EfficiencyUpgradeDefinitionSO p_definition)
    {
      _efficiencyController.OnGetModifiers += () => p_definition.EfficiencyModifier;
    }

	/// <summary>
	/// Earlier runtime elements are removed, then a nested register is created whose content the
	/// orders controller writes through the callback. Slot 0 holds the settler GUIDs and slot 1 the
	/// nested register ID.
	/// </summary>
	public void Save(ISaveRegisterController p_register)
	{
		p_register.RemoveAllRuntimeElements();

		var ordersContainer = p_register.CreateRuntimeRegister(FarmshedOrdersController.SAVE_REGISTER_ID);
		p_register.SubscribeRuntimeRegisterSaveCallback(ordersContainer, _ordersController.Save);

		var settlersIds = _settlersController.Settlers.Select(x => x.Container.Guid).ToArray();
		p_register.SetValue(0, settlersIds, true);
		p_register.SetValue(1, ordersContainer, true);
	}

	public void Load(ILoadRegisterController p_register)
	{
		// Slots 0 and 1 must match what Save wrote.
		var settlerGuids = p_register.GetValue<Guid[]>(0, true);
		var ordersGuid = p_register.GetValue<Guid>(1, true);

		// Current settlers are removed from the end of the list with their workplace cleared, so
		// the loaded settlers replace the current ones instead of joining them.
		while (_settlersController.SettlerCount > 0)
		{
			var settler = _settlersController.Settlers[_settlersController.Settlers.Count - 1];

			settler.SetWorkplace(null);
			_settlersController.RemoveSettler(settler);
		}

		var guidManager = Container.Scene
		  .GetElement<IGuidSceneManager>();

		foreach (var settlerGuid in settlerGuids)
		{
			var resolvedObject = guidManager.ResolveGuid(settlerGuid);
			// A GUID that resolves to nothing, or to an object without a workplace AI manager, is
			// logged and skipped while the rest still load.
			var settler = resolvedObject?.GetElement<WorkplaceAiManager>(false);

			if (settler == null)
			{
				Debug.LogError($"Object \"{resolvedObject?.GameObject.name ?? "Null"}\" does not contains workaplce ai manager!");
				continue;
			}

			settler.SetWorkplace(this);
			_settlersController.AddSettler(settler);
		}

		// Orders are restored when the nested register saved in slot 1 is loaded.
		p_register.SubscribeRuntimeRegisterLoadCallback(ordersGuid, _ordersController.Load);
	}
  }
}
