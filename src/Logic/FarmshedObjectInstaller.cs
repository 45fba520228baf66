/*
 * Creates the farmshed manager for this object's container with the serialized config when
 * installed; the installer keeps no reference to it.
 */
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Agriculture.Data;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic
{
  public class FarmshedObjectInstaller : ObjectContainerInstaller
  {
    [SerializeField] private FarmshedConfigSO _config;

    public override void Install()
    {
      new FarmshedObjectManager(Container, _config);
    }
  }
}
