/*
 * Unlocks an achievement once the player has harvested enough of every listed crop. Initialize
 * fetches the agriculture scene manager. AttachEvents and DetachEvents then use it to hook the
 * harvest event of each field, covering both existing fields and ones added later. Each player
 * harvest adds to a running total for its crop, and then every configured crop is checked against
 * the shared threshold. Totals persist through one save sub-register per crop.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Save.Logic;
using ElleLia.VF.Achievements.Logic;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Items.Data;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace ElleLia.VF.Agriculture.Logic
{
    internal class HarvestCropsAchievementController : AchievementController
    {
        private readonly int _cropsToCollect;
        private readonly AgricultureGrowthStageConfigSO[] _cropsToHarvest;

        private AgricultureSceneManager _agricultureSceneManager;

        /// <summary>
        /// Holds the running harvest total, keyed by the crop item scheme of each field's growth
        /// config. An entry appears only after a first harvest or a load.
        /// </summary>
        private readonly Dictionary<ItemSchemeSO, int> _harvestedCrops = new Dictionary<ItemSchemeSO, int>();

        public HarvestCropsAchievementController(AchievementControllerArgs p_args,  int p_cropsToCollect, AgricultureGrowthStageConfigSO[] p_cropsToHarvest) : base(p_args)
        {
            _cropsToCollect = p_cropsToCollect;
            _cropsToHarvest = p_cropsToHarvest;
        }

        public override void Initialize()
        {
            _agricultureSceneManager = Container.GetElement<AgricultureSceneManager>();
        }

        public override void Dispose()
        {

        }

        public override void AttachEvents()
        {
            // Subscribing before walking the current fields means fields added later are also
            // hooked, while existing fields are hooked by calling the handler directly.
            _agricultureSceneManager.OnFieldAdded += FiledAddedHandler;
            foreach (var field in _agricultureSceneManager.Fields)
            {
                FiledAddedHandler(field);
            }
        }

        private void FiledAddedHandler(AgricultureInteractableManager p_fieldManager)
        {
            p_fieldManager.GetController<AgricultureGrowthController>().OnHarvest += GrowthControllerHarvestedHandler;
        }

        /// <summary>
        /// Fields added later are no longer hooked; only fields present at detach time are unhooked.
        /// </summary>
        public override void DetachEvents()
        {
            _agricultureSceneManager.OnFieldAdded -= FiledAddedHandler;
            foreach (var field in _agricultureSceneManager.Fields)
            {
                field.GetController<AgricultureGrowthController>().OnHarvest -= GrowthControllerHarvestedHandler;
            }
        }

        private void GrowthControllerHarvestedHandler(AgricultureGrowthController p_controller,
            IObjectContainer p_container, int p_harvestedAmount)
        {
            // Harvests made by any container other than the project's player are ignored.
            if (p_container != Container.Project.Player)
            {
                return;
            }

            // TryGetValue leaves amount at 0 for a crop not seen before, so the first harvest
            // stores its own amount. For example, harvests of 3 and then 4 give 7.
            _harvestedCrops.TryGetValue(p_controller.GrowthConfig.CropsScheme, out var amount);
            _harvestedCrops[p_controller.GrowthConfig.CropsScheme] = amount + p_harvestedAmount;

            if (CheckMetConditions())
            {
                Unlock();
            }
        }

        private bool CheckMetConditions()
        {
            // Every listed crop must reach the same threshold. With a threshold of 10, totals of
            // 12 and 9 return false. A crop never harvested counts as unmet. An empty list makes
            // All return true, so the first player harvest unlocks the achievement.
            return _cropsToHarvest.All(field =>
            {
                if (_harvestedCrops.TryGetValue(field.CropsScheme, out var harvestedAmount))
                {
                    return harvestedAmount >= _cropsToCollect;
                }

                return false;
            });
        }

        public override string GetSaveRegisterID()
        {
            return "85ecf6f7-0fe9-460a-b13e-b6baa6c2e5a8";
        }

        public override void Save(ISaveRegisterController p_register)
        {
            // One runtime sub-register is created per harvested crop. The local callback captures
            // that iteration's crop and amount, so each sub-register writes its own pair.
            foreach (var (crops, amount) in _harvestedCrops)
            {
                var subRegisterGuid = p_register.CreateRuntimeRegister("ef879bd3-49e1-4938-88a0-ced5b71f6867");
                p_register.SubscribeRuntimeRegisterSaveCallback(subRegisterGuid, SubRegisterSaveCallback);

                void SubRegisterSaveCallback(ISaveRegisterController register)
                {
                    // Key 0 holds the crop's element ID and key 1 holds its total. Load reads back
                    // the same two keys.
                    register.SetValue<UintID>(0u, crops.ElementID);
                    register.SetValue(1u, amount);
                }
            }
        }

        public override void Load(ILoadRegisterController p_register)
        {
            var itemsDB = Container.Project.Databases.GetElement<ItemsDatabaseSO>();
            p_register.SubscribeRuntimeRegisterLoadCallback(SubRegisterLoadCallback);
            p_register.SubscribePostLoadedCallback(PostLoadedCallback);

            void SubRegisterLoadCallback(ILoadRegisterController register)
            {
                // Reads one crop and total pair back from a sub-register, using the same keys Save
                // wrote.
                var cropsItemID = register.GetValue<UintID>(0u);
                var amount = register.GetValue<int>(1u);

                var crops = itemsDB.GetElementByID(cropsItemID, false);
                // A saved ID with no matching item scheme is logged and skipped, so that crop's
                // total starts again from zero.
                if (crops == null)
                {
                    Debug.LogError($"Failed to load item scheme of ID {cropsItemID}");
                    return;
                }
                // Assignment overwrites, so a loaded total replaces any count already held for
                // that crop.
                _harvestedCrops[crops] = amount;
            }

            void PostLoadedCallback()
            {
            }
        }

        [Conditional("DEBUG_ACHIEVEMENTS")]
        private void PrintProgress()
        {
            foreach (var field in _cropsToHarvest)
            {
                _harvestedCrops.TryGetValue(field.CropsScheme, out var harvestedAmount);
            }
        }
    }
}
