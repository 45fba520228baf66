/*
 * Declares an interactable field manager that exposes the current stage controller, the current
 * agriculture scheme and the scene configuration. It also checks whether a given equipment manager
 * has the proper tool equipped.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Detection.Data;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Logic;

namespace ElleLia.VF.Agriculture.Logic
{
    public interface IAgricultureInteractableManager : IInteractableObjectManager
    {
        IAgricultureStageController CurrentController { get; }
        AgricultureSchemeSO CurrentScheme { get; }
        AgricultureSceneConfigSO Config { get; }

        bool CheckIfProperToolIsEquipped(IEquipmentObjectManager p_equipmentManager);
    }
}
