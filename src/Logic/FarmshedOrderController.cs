/*
 * Holds one planting order: the scheme to plant, plus the field and settler it is currently bound
 * to, and raises OnCompleted when Complete is called so the orders controller can drop it.
 */
using System;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Settlement.Logic;

namespace ElleLia.VF.Agriculture.Logic
{
  public class FarmshedOrderController
  {
    private readonly AgricultureSchemeSO _scheme;
    private AgricultureInteractableManager _field;
    private ISettlerAiManager _settler;

    public event Action<FarmshedOrderController> OnCompleted;

    public AgricultureSchemeSO Scheme => _scheme;

    public AgricultureInteractableManager Field => _field;

    public ISettlerAiManager Settler => _settler;

    /// <summary>
    /// Free means no settler and either no field yet or a field in the fertilized stage.
    /// </summary>
    public bool IsFree => (Field == null || Field.CurrentController is AgricultureFertillizedController) && Settler == null;

    public FarmshedOrderController(AgricultureSchemeSO p_scheme)
    {
      _scheme = p_scheme;
    }

    public void Dispose()
    {
      OnCompleted = null;
    }

    /// <summary>
    /// Overwrites without checks; passing null detaches the settler.
    /// </summary>
    public void AssignSetter(ISettlerAiManager p_settlerManager)
    {
      _settler = p_settlerManager;
    }

    public void AssignField(AgricultureInteractableManager p_fieldManager)
    {
      _field = p_fieldManager;
    }

    public void Complete()
    {
      OnCompleted?.Invoke(this);
    }
  }
}
