/*
 * Moves a single seed matching the settler's current farmshed order into the character's
 * inventory. The seed comes from the farmshed's own chest when the workplace has one that holds
 * the seed; otherwise it comes from the scene's storages. Each path adds to the character before
 * removing from its source and reports success as a bool. That bool decides whether the next
 * source is tried.
 */
namespace ElleLia.VF.Agriculture.Logic
{
    using System.Threading.Tasks;
    using ElleLia.Core.Extensions;
    using ElleLia.VF.Agriculture.Data;
    using ElleLia.VF.Items.Data;
    using ElleLia.VF.Items.Inventory.Logic;
    using ElleLia.VF.Settlement.Logic;
    using GameCreator.Runtime.Characters;
    using GameCreator.Runtime.Common;
    using GameCreator.Runtime.VisualScripting;
    using UnityEngine;

    [Title("Farmshed Get Seeds From Storages")]
    [Category("EVVOVO/Farmshed/Farmshed Get Seeds From Storages")]
    [Image(typeof(IconVector3), ColorTheme.Type.Purple)]
    [Version(1, 0, 2)]
    [System.Serializable]
    public class InstructionFarmshedGetSeedsFromStorages : Instruction
    {
        [SerializeField]
        protected PropertyGetGameObject _character = GetGameObjectPlayer.Create();

        public override string Title => "Farmshed Get Seeds From Storages";

        protected override Task Run(Args p_args)
        {
            var objectContainer = this._character.GetContainer(p_args);

            var aiManager = objectContainer.GetElement<IWorkplaceAiManager>();

            if (aiManager?.Workplace is not FarmshedObjectManager farmshedManager)
            {
                return DefaultResult;
            }

            FarmshedOrderController order = farmshedManager.OrdersController.GetOrder(aiManager.Settler);

            if (order == null)
            {
                return DefaultResult;
            }

            // The seed scheme is taken from the order's scheme, so the seed moved matches that
            // order.
            SeedItemSchemeSO seedsScheme = order.Scheme.SeedScheme;

            // Both lookups pass true to GetElement, while the AI manager lookup above is
            // null-checked instead.
            var targetInventoryManager = objectContainer.GetElement<IInventoryObjectManager>(true);
            var sceneController = objectContainer.Scene.GetElement<IStorageSceneManager>(true);

            // The short-circuit || runs the storages path only when the workplace transfer
            // returned false. The combined result is discarded, so a failure on both paths ends
            // the step silently.
            _ = this.TransferFromWorkplace(targetInventoryManager, aiManager.Workplace, seedsScheme) ||
                this.TransferFromStorages(targetInventoryManager, sceneController, seedsScheme);

            return DefaultResult;
        }

        /// <summary>
        /// Returns false when the workplace has no chest, which sends the caller on to the scene
        /// storages.
        /// </summary>
        private bool TransferFromWorkplace(IInventoryObjectManager p_characterInventory, IWorkplaceBuilingManager p_workplaceManager, ItemSchemeSO p_seedsScheme)
        {
            if (p_workplaceManager is not IBuildingChestable chestableManager)
            {
                return false;
            }

            // The seed is added only when the chest holds one, and removed only after the add
            // succeeded, so a refused seed stays in the chest.
            return chestableManager.Chest.Inventory.HasItem(p_seedsScheme, string.Empty, 1) &&
                   p_characterInventory.Add(p_seedsScheme, string.Empty, 1) &&
                   chestableManager.Chest.Inventory.Remove(p_seedsScheme, string.Empty, 1);
        }

        /// <summary>
        /// Takes one seed from the scene storages, adding before removing just as the workplace
        /// path does.
        /// </summary>
        private bool TransferFromStorages(IInventoryObjectManager p_characterInventory, IStorageSceneManager p_storagesManager, ItemSchemeSO p_seedsScheme)
        {
            // Presence in the storages is read from GetStack returning a non-null stack for the
            // seed scheme. A null stack leaves the character's inventory untouched.
            return p_storagesManager.GetStack(p_seedsScheme) != null &&
                   p_characterInventory.Add(p_seedsScheme, string.Empty, 1) &&
                   p_storagesManager.Remove(p_seedsScheme, string.Empty, 1);
        }
    }
}
