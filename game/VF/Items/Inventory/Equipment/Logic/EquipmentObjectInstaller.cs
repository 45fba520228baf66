using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Items.Inventory.Equipment.Data;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Equipment.Logic
{
    /// <summary>
    /// Gives the object its equipment: the player's manager on the player's object, the common one elsewhere.
    /// </summary>
    public class EquipmentObjectInstaller : ObjectContainerInstaller
    {
        [SerializeField] private EquipmentSlotDefinitionSO[] _slots;
        [SerializeField] private EquipmentBoneReference[] _bones;

        public override void Install()
        {
            if (Container.IsPlayer)
            {
                new EquipmentPlayerManager(Container, _slots, _bones);
            }
            else
            {
                new EquipmentObjectManager(Container, _slots, _bones);
            }
        }
    }
}
