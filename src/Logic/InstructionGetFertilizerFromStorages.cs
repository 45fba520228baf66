/*
 * Moves one fertilizer item into the character's inventory, trying the workplace chest first and
 * the scene storages when that fails. The item is found by its type, FertilizerItem, through
 * ItemsUtility rather than through an order's scheme, so no farmshed or order is needed. Each path
 * returns whether the move succeeded, and that decides whether the next source is tried.
 */
namespace ElleLia.VF.Agriculture.Logic
{
    using System.Threading.Tasks;
    using ElleLia.Core.Extensions;
    using ElleLia.VF.Agriculture.Data;
    using ElleLia.VF.Items.Inventory.Logic;
    using ElleLia.VF.Settlement.Logic;
    using GameCreator.Runtime.Common;
    using GameCreator.Runtime.VisualScripting;
    using UnityEngine;

    [Title("Get Fertilizer From Storages")]
    [Category("EVVOVO/Farmshed/Get Fertilizer From Storages")]
    [Image(typeof(IconVector3), ColorTheme.Type.Purple)]
    [Version(1, 0, 2)]
    [System.Serializable]
    internal class InstructionGetFertilizerFromStorages : Instruction
    {
        [SerializeField]
        protected PropertyGetGameObject _character = GetGameObjectSelf.Create();

        public override string Title => "Get Fertilizer From Storages";

        protected override Task Run(Args p_args)
        {
            var objectContainer = this._character.GetContainer(p_args);

            var targetInventoryManager = objectContainer.GetElement<IInventoryObjectManager>(true);

            // The AI manager is fetched with true and used without a null check. Only its
            // Workplace is read, and that workplace need not be a farmshed.
            var aiManager = objectContainer.GetElement<IWorkplaceAiManager>(true);

            var sceneController = objectContainer.Scene.GetElement<IStorageSceneManager>(true);

            // The storages path runs only when the workplace path returns false, such as when
            // there is no chest, no fertilizer in it, or the add is refused.
            _ = this.TransferFromWorkplace(targetInventoryManager, aiManager.Workplace) ||
                this.TransferFromStorages(targetInventoryManager, sceneController);

            return DefaultResult;
        }

        private bool TransferFromWorkplace(IInventoryObjectManager p_characterInventory, IWorkplaceBuilingManager p_workplaceManager)
        {
            if (p_workplaceManager is not IBuildingChestable chestableManager)
            {
                return false;
            }

            // A null result means the workplace holds no fertilizer item. The method then returns
            // false so the storages are tried.
            var chestItems = ItemsUtility.GetItemOfTypeFromWorkplace<FertilizerItem>(p_workplaceManager);

            if (chestItems == null)
            {
                return false;
            }

            // Adds one of the item found in the chest by its ID and takes it out only after the add
            // succeeded, so a refused item stays in the chest.
            return p_characterInventory.Add(chestItems.Item.ID, string.Empty, 1) &&
                   chestableManager.Chest.Inventory.Remove(chestItems.Item.ID, string.Empty, 1);
        }

        private bool TransferFromStorages(IInventoryObjectManager p_characterInventory, IStorageSceneManager p_storagesManager)
        {
            // Fertilizer is looked up by type across the scene storages. A null result returns
            // false without touching the character's inventory.
            var storageItems = ItemsUtility.GetItemOfTypeFromStorages<FertilizerItem>(p_storagesManager);

            if (storageItems == null)
            {
                return false;
            }

            // This path adds and removes by item reference rather than by ID, moving one unit.
            return p_characterInventory.Add(storageItems.Item, 1) &&
                   p_storagesManager.Remove(storageItems.Item, 1);
        }
    }
}
