using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Items.Data;

namespace ElleLia.VF.Items.Inventory.Logic
{
    /// <summary>
    /// The inventories of the scene's enabled storage objects, in the order they were enabled.
    /// </summary>
    public interface IStorageSceneManager : ILogicManager<ISceneContainer>
    {
        IReadOnlyList<IInventoryObjectManager> Storages { get; }

        void AddStorage(IInventoryObjectManager p_storage);

        void RemoveStorage(IInventoryObjectManager p_storage);

        /// <summary>
        /// The first stack of the scheme over the storages.
        /// </summary>
        ItemStack GetStack(ItemSchemeSO p_scheme);

        /// <summary>
        /// Removes from the first storage that holds enough; false when none does.
        /// </summary>
        bool Remove(ItemSchemeSO p_scheme, string p_guid, int p_amount);

        /// <summary>
        /// Removes from the first storage that holds enough; false when none does.
        /// </summary>
        bool Remove(Item p_item, int p_amount);
    }
}
