/*
 * Keeps the farmshed's planting orders, one scheme each, and matches them to settlers and fields.
 * Orders are added by scheme, removed by scheme or when they report completion, and unbound from a
 * settler that leaves. ResolveOrder gives a settler work only when some order is free and a
 * fertilized field without a busy order exists, then binds that field and the settler to one
 * order. Save writes each order's scheme ID in list order, and Load re-adds orders by looking
 * those IDs up in the project databases.
 */
using System;
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Save.Logic;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Settlement.Logic;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic
{
  public class FarmshedOrdersController
  {
    public const string SAVE_REGISTER_ID = "188cb76e-ee24-4386-9955-2e54ea637f9b";

    private readonly ISceneContainer _sceneContainer;
    private readonly FarmshedConfigSO _config;
    private readonly FarmshedFieldsController _fieldsController;
    /// <summary>
    /// Several orders may share one scheme; each AddOrder call adds another.
    /// </summary>
    private List<FarmshedOrderController> _ordersControllers = new List<FarmshedOrderController>();

    public event Action<FarmshedOrderController> OnOrderAdded;

    public event Action<FarmshedOrderController> OnOrderRemoved;

    public IReadOnlyList<FarmshedOrderController> Orders => _ordersControllers;

    public FarmshedOrdersController(ISceneContainer p_sceneContainer, FarmshedConfigSO p_config, FarmshedFieldsController p_fieldsController)
    {
      _sceneContainer = p_sceneContainer;
      _config = p_config;
      _fieldsController = p_fieldsController;
    }

    /// <summary>
    /// Disposing each order drops its OnCompleted subscribers before the list is emptied.
    /// </summary>
    public void Dispose()
    {
      OnOrderAdded = null;
      OnOrderRemoved = null;

      foreach (var orderController in _ordersControllers)
      {
        orderController.Dispose();
      }
      
      _ordersControllers.Clear();
    }

    public void AddOrder(AgricultureSchemeSO p_scheme)
    {
      var createdOrder = CreateOrderController(p_scheme);

      OnOrderAdded?.Invoke(createdOrder);
    }

    /// <summary>
    /// Removes the first order with this scheme; when none matches, nothing is removed and no event
    /// fires.
    /// </summary>
    public void RemoveOrder(AgricultureSchemeSO p_scheme)
    {
      var orderController = GetOrderController(p_scheme);

      if (RemoveOrderController(orderController))
      {
        OnOrderRemoved?.Invoke(orderController);
      }
    }

    /// <summary>
    /// Orders keep their field, so they count as free again only if that field is fertilized or
    /// unset.
    /// </summary>
    public void ClearOrders(ISettlerAiManager p_settler)
    {
      foreach (var orderController in _ordersControllers)
      {
        if (orderController.Settler == p_settler)
        {
          orderController.AssignSetter(null);
        }
      }
    }

    public int GetOrdersAmount(AgricultureSchemeSO p_scheme)
    {
      var result = 0;

      foreach (var orderController in _ordersControllers)
      {
        if (orderController.Scheme == p_scheme)
        {
          result++;
        }
      }

      return result;
    }

    public int GetTotalOrdersAmount()
    {
      return _ordersControllers.Count;
    }

    public int GetFreeOrdersAmount()
    {
      var result = 0;

      foreach (var orderController in _ordersControllers)
      {
        if (orderController.IsFree)
        {
          result++;
        }
      }

      return result;
    }

    public FarmshedOrderController GetOrder(ISettlerAiManager p_settler)
    {
      foreach (var orderController in _ordersControllers)
      {
        if (orderController.Settler == p_settler)
        {
          return orderController;
        }
      }

      return null;
    }

    /// <summary>
    /// Returns the order bound to this field; failing that, the first order with no field;
    /// otherwise null. With orders A on F1, B without field and C on F2, asking for F2 gives C and
    /// asking for F3 gives B.
    /// </summary>
    public FarmshedOrderController GetOrderOrDefault(AgricultureInteractableManager p_fieldManager)
    {
      FarmshedOrderController result = null;

      foreach (var orderController in _ordersControllers)
      {
        if (orderController.Field == p_fieldManager)
        {
          return orderController;
        }

        if (result == null && orderController.Field == null)
        {
          result = orderController;
        }
      }

      return result;
    }

    /// <summary>
    /// First free order in list order, or null.
    /// </summary>
    public FarmshedOrderController GetFreeOrder()
    {
      foreach (var orderController in _ordersControllers)
      {
        if (orderController.IsFree)
        {
          return orderController;
        }
      }

      return null;
    }

    /// <summary>
    /// The free order found first serves as proof that work exists and as the fallback. A field
    /// qualifies when it is fertilized and the order GetOrderOrDefault picks for it has no settler;
    /// the closest such field is chosen. Returns null when no order is free or no field qualifies.
    /// </summary>
    public FarmshedOrderController ResolveOrder(ISettlerAiManager p_settlerManager)
    {
      var orderController = GetFreeOrder();
      
      if (orderController == null)
      {
        return null;
      }

      var field = _fieldsController.GetClosestField(p_settlerManager.Container.GameObject.transform.position, (p_field) =>
      {
        return p_field.CurrentController is AgricultureFertillizedController && GetOrderOrDefault(p_field)?.Settler == null;
      });
      
      if (field == null)
      {
        return null;
      }

      // The field's own order, or the first one without a field, takes it before the free order.
      orderController = GetOrderOrDefault(field) ?? orderController;
      orderController.AssignField(field);
      orderController.AssignSetter(p_settlerManager);

      return orderController;
    }

    /// <summary>
    /// Subscribing here lets Complete on the order remove it from this list.
    /// </summary>
    private FarmshedOrderController CreateOrderController(AgricultureSchemeSO p_scheme)
    {
      var orderController = new FarmshedOrderController(p_scheme);
      _ordersControllers.Add(orderController);

      orderController.OnCompleted += OrderCompletedHandler;

      return orderController;
    }

    /// <summary>
    /// Returns false for null or for an order not in the list; a removed order is disposed, which
    /// drops its subscribers.
    /// </summary>
    private bool RemoveOrderController(FarmshedOrderController p_orderController)
    {
      if (p_orderController == null)
      {
        return false;
      }

      if (_ordersControllers.Remove(p_orderController) == false)
      {
        return false;
      }

      p_orderController.Dispose();

      return true;
    }

    private FarmshedOrderController GetOrderController(AgricultureSchemeSO p_scheme)
    {
      foreach (var orderController in _ordersControllers)
      {
        if (orderController.Scheme == p_scheme)
        {
          return orderController;
        }
      }

      return null;
    }

    /// <summary>
    /// Removal after completion raises no OnOrderRemoved, unlike RemoveOrder.
    /// </summary>
    private void OrderCompletedHandler(FarmshedOrderController p_orderController)
    {
      RemoveOrderController(p_orderController);
    }
    
    /// <summary>
    /// Only schemes are saved, so loaded orders start without field or settler.
    /// </summary>
    public void Save(ISaveRegisterController p_register)
    {
      var savedSchemes = new UintID[_ordersControllers.Count];
      
      for (var i = 0; i < _ordersControllers.Count; i++)
      {
        savedSchemes[i] = _ordersControllers[i].Scheme.ElementID;
      }

      p_register.SetValue(0, savedSchemes, true);
    }

    /// <summary>
    /// Each ID is looked up in the project databases; unknown IDs are logged and skipped, and each
    /// found scheme goes through AddOrder, which raises OnOrderAdded.
    /// </summary>
    public void Load(ILoadRegisterController p_register)
    {
      var savedSchemes = p_register.GetValue<UintID[]>(0, true);

      foreach (var savedScheme in savedSchemes)
      {
        var scheme = _sceneContainer.Project.Databases.GetDatabaseElement<AgricultureSchemeSO>(savedScheme, false);
        
        if (scheme != null)
        {
          AddOrder(scheme);
        }
        else
        {
          Debug.LogError($"Failed to get scheme \"{savedScheme.ToHex()}\"");
        }
      }
    }
  }
}
