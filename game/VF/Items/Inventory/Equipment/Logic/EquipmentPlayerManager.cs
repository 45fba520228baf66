using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Items.Inventory.Equipment.Data;

namespace ElleLia.VF.Items.Inventory.Equipment.Logic
{
    /// <summary>
    /// The player's equipment; the same slots and rules as any character's, reachable as
    /// <see cref="IEquipmentPlayerManager"/> for the player-only callers.
    /// </summary>
    public class EquipmentPlayerManager : EquipmentObjectManager, IEquipmentPlayerManager
    {
        public EquipmentPlayerManager(IObjectContainer p_container, IEnumerable<EquipmentSlotDefinitionSO> p_slots, IEnumerable<EquipmentBoneReference> p_bones)
            : base(p_container, p_slots, p_bones)
        {
        }
    }
}
