/*
 * Keeps the list of fields tied to one farmshed and answers questions about them by looking at
 * each field's current stage controller. Adding and removing a field raise events. A removed field
 * has its Farmshed cleared here, while setting it on add is left to whoever handles
 * OnFieldAssigned. Closest-field lookups filter with a predicate and compare straight-line
 * distance to each field's detectable transform. Counts and FieldsInformation tallies walk the
 * whole list on every call, and two settler slots record who is currently harvesting and who is
 * clearing.
 */
using System;
using System.Collections.Generic;
using ElleLia.VF.Settlement.Logic;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic
{
  public class FarmshedFieldsController
  {
    /// <summary>
    /// Holds no duplicates, because AddField checks Contains first; Fields exposes this same live
    /// list, so changes made through it raise no events.
    /// </summary>
    private readonly List<AgricultureInteractableManager> _fields = new List<AgricultureInteractableManager>();

    public event Action<AgricultureInteractableManager> OnFieldAssigned;

    public event Action<AgricultureInteractableManager> OnFieldUnassigned;

    /// <summary>
    /// Set by outside code; the farmshed manager resets this and ClearSettler to null when the
    /// matching settler leaves the workplace.
    /// </summary>
    public ISettlerAiManager HarvestSettler { get; set; }

    public ISettlerAiManager ClearSettler { get; set; }

    public List<AgricultureInteractableManager> Fields => _fields;

    /// <summary>
    /// Drops every subscriber of both events; the field list itself is kept.
    /// </summary>
    public void Dispose()
    {
      OnFieldAssigned = null;
      OnFieldUnassigned = null;
    }

    /// <summary>
    /// A field already in the list returns false and raises nothing; otherwise it is appended and
    /// OnFieldAssigned fires, whose handler in the farmshed manager sets the field's Farmshed.
    /// </summary>
    public bool AddField(AgricultureInteractableManager p_field)
    {
      if (_fields.Contains(p_field))
      {
        return false;
      }

      _fields.Add(p_field);

      OnFieldAssigned?.Invoke(p_field);

      return true;
    }

    public bool RemoveField(AgricultureInteractableManager p_field)
    {
      var result = _fields.Remove(p_field);

      if (result)
      {
        // Cleared before the event fires, so handlers already see the field detached.
        p_field.Farmshed = null;
        OnFieldUnassigned?.Invoke(p_field);
      }

      return result;
    }

    /// <summary>
    /// Linear search by the field's container GameObject; returns null when no field matches.
    /// </summary>
    public AgricultureInteractableManager GetField(GameObject p_gameObject)
    {
      foreach (var field in _fields)
      {
        if (field.Container.GameObject == p_gameObject)
        {
          return field;
        }
      }

      return null;
    }

    /// <summary>
    /// A field counts as ready to harvest only while its controller is the growth stage; clearing
    /// below uses the spoiled stage.
    /// </summary>
    public AgricultureInteractableManager GetClosestFieldToHarvest(Vector3 p_position)
    {
      return GetClosestField(p_position, (field => field.CurrentController is AgricultureGrowthController));
    }

    public AgricultureInteractableManager GetClosestFieldToClear(Vector3 p_position)
    {
      return GetClosestField(p_position, (field => field.CurrentController is AgricultureSpoiledController));
    }

    /// <summary>
    /// Returns null when no field passes the predicate. Because the compare is &lt;=, a tie goes to
    /// the later field in the list: matching fields at distances 3, 5, 3 return the third.
    /// </summary>
    public AgricultureInteractableManager GetClosestField(Vector3 p_position, Func<AgricultureInteractableManager, bool> p_conditions)
    {
      AgricultureInteractableManager result = null;
      // Starting at the largest float lets the first matching field be taken.
      var smallestDistance = float.MaxValue;

      foreach (var field in _fields)
      {
        if (p_conditions.Invoke(field))
        {
          var distance = Vector3.Distance(p_position, field.DetectableTransform.position);

          if (distance <= smallestDistance)
          {
            result = field;
            smallestDistance = distance;
          }
        }
      }

      return result;
    }

    public int GetFieldsToHarvestCount()
    {
      var amount = 0;

      foreach (var field in _fields)
      {
        if (field.CurrentController is AgricultureGrowthController)
        {
          amount++;
        }
      }

      return amount;
    }

    public int GetFieldsToClearCount()
    {
      var amount = 0;

      foreach (var field in _fields)
      {
        if (field.CurrentController is AgricultureSpoiledController)
        {
          amount++;
        }
      }

      return amount;
    }

    public FieldsInformation GetFieldsInformation()
    {
      // TotalAmount counts every field whatever its stage, so it can exceed the sum of the stage
      // counts.
      var result = new FieldsInformation() { TotalAmount = _fields.Count };

      foreach (var field in _fields)
      {
        CheckAndIncreaseFieldInformation(ref result, field.CurrentController);
      }

      return result;
    }

    /// <summary>
    /// Only fields whose CurrentScheme is this very asset are counted, both in TotalAmount and in
    /// the stage counts.
    /// </summary>
    public FieldsInformation GetFieldsInformation(Data.AgricultureSchemeSO p_agricultureScheme)
    {
      var result = new FieldsInformation();

      foreach (var field in _fields)
      {
        if (field.CurrentScheme != p_agricultureScheme)
        {
          continue;
        }

        result.TotalAmount++;
        CheckAndIncreaseFieldInformation(ref result, field.CurrentController);
      }

      return result;
    }

    /// <summary>
    /// Growing and growth fields also count as sowed: one growing and one growth field give
    /// SowedAmount 2, GrowingAmount 1, GrowthAmount 1. A sowed controller with no CacheScheme, a
    /// spoiled field's sowed count, and any other controller type add nothing.
    /// </summary>
    private void CheckAndIncreaseFieldInformation(ref FieldsInformation p_fieldsInformation, IAgricultureStageController p_stageController)
    {
      switch (p_stageController)
      {
        case AgricultureSowedController sowedController when sowedController.CacheScheme != null:
          p_fieldsInformation.SowedAmount += 1;
          break;
        case AgricultureGrowingController:
          p_fieldsInformation.GrowingAmount += 1;
          p_fieldsInformation.SowedAmount += 1;
          break;
        case AgricultureGrowthController:
          p_fieldsInformation.GrowthAmount += 1;
          p_fieldsInformation.SowedAmount += 1;
          break;
        case AgricultureSpoiledController:
          p_fieldsInformation.SpoiledAmount += 1;
          break;
      }
    }
  }
}
