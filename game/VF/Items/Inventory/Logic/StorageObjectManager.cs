/*
 * Links an object's inventory to the scene's storage list. InitializeElement must run first,
 * because enable and disable use the references it fetches.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Items.Inventory.Logic
{
    /// <summary>
    /// Makes the object's inventory one of the scene's storages while the object is enabled.
    /// </summary>
    public class StorageObjectManager : LogicManager<IObjectContainer>, ILogicManager<IObjectContainer>
    {
        private IInventoryObjectManager _inventory;
        private IStorageSceneManager _storages;

        public StorageObjectManager(IObjectContainer p_container) : base(p_container)
        {
        }

        public void InitializeElement()
        {
            // Both lookups happen once here and are reused by every enable and disable.
            _inventory = Container.GetElement<IInventoryObjectManager>(true);
            _storages = Container.Scene.GetElement<IStorageSceneManager>(true);
        }

        public void EnableElement()
        {
            // Repeated enables are harmless because AddStorage ignores an inventory that is
            // already listed.
            _storages.AddStorage(_inventory);
        }

        public void DisableElement()
        {
            _storages.RemoveStorage(_inventory);
        }
    }
}
