/*
 * Declares an object-level manager that exposes the current seed and fertilizer items and whether
 * a bag and a shovel are equipped. It raises OnItemUpdated so listeners can refresh these values.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Save.Logic;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Data;
using ElleLia.VF.Items.Inventory.Equipment.Logic;
using ElleLia.VF.Settlement.Data;
using System;

namespace ElleLia.VF.Agriculture.Logic
{
    public interface IAgricultureObjectManager : ILogicManager<IObjectContainer>
    {
        SeedItem SeedsItem { get; }
        FertilizerItem FertilizerItem { get; }
        bool HasEquippedBag { get; }
        bool HasEquippedShovel { get; }

        event Action OnItemUpdated;
    }
}
