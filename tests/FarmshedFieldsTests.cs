/*
 * Checks how field growth is timed and how fields are given to farmsheds and counted. Worked
 * builds a supplied scene in which the player fertilizes, ploughs and sows chosen fields; the
 * tests then advance game time with RunClock or the clock's TimeLapse and assert each field's
 * stage definition. Each game minute adds the product of the field's multipliers, the average of
 * the scene's published multipliers, the player multiplier on player-sown fields and a non-zero
 * farmshed efficiency.
 */
using System.Linq;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Agriculture.Logic;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Settlement.Logic;
using Example;
using UnityEngine;
using Xunit;

using static Tests.PlayerWork;

namespace Tests
{
    /// <summary>
    /// A field the player fertilized grows 1.2 times as fast: its 120 minutes of growing pass in 100.
    /// </summary>
    public class FarmshedFieldsTests
    {
        [Fact]
        public void GameTimeGrowsEverySownFieldByAddedMinutesAndTimeLapses()
        {
            // Fields 0 and 2 grow at 1.2 and ripen after 100 minutes: 50 on the clock plus 49
            // lapsed is 99, one short.
            var scene = Worked(new int[0], 0, 2);

            scene.RunClock(50);
            scene.Clock.TimeLapse(49);
            AssertStage(scene, scene.Assets.GrowingStage, 0, 2);
            scene.Clock.TimeLapse(1);
            AssertStage(scene, scene.Assets.GrowthStage, 0, 2);
        }

        [Fact]
        public void GrowMultipliersOfPublishersAreAveragedReplacedAndBackToOneWhenNoneIsLeft()
        {
            var scene = Worked(new int[0], 0);
            var manager = scene.Scene.GetElement<AgricultureSceneManager>();
            object first = new object(), second = new object();

            // Trace: 2 and 0.5 average to 1.25, times 1.2 is 1.5, so 40 minutes add 60. Replacing
            // first's value makes the average 0.5, times 1.2 is 0.6, so 50 minutes add 30. With
            // none left the factor is 1.2 and the last 30 need 25 minutes, so after 24 the crop is
            // still growing.
            manager.AddGrowMultiplier(first, 2f);
            manager.AddGrowMultiplier(second, 0.5f);
            scene.Clock.TimeLapse(40);
            manager.AddGrowMultiplier(first, 0.5f);
            scene.Clock.TimeLapse(50);
            manager.RemoveGrowMultiplier(first);
            manager.RemoveGrowMultiplier(second);
            scene.Clock.TimeLapse(24);
            AssertStage(scene, scene.Assets.GrowingStage, 0);
            scene.Clock.TimeLapse(1);
            AssertStage(scene, scene.Assets.GrowthStage, 0);
        }

        [Fact]
        public void PlayerGrowMultiplierSpeedsOnlyFieldsThePlayerSowed()
        {
            var scene = Worked(new[] { 1 }, 0);
            var farmshed = scene.FarmshedManager;
            // The hired settler, the wheat order and the warehouse seed let the scripted AI steps
            // pick field 1, fetch the seed and sow it with the bag, so field 1 is worker-sown
            // while field 0 was sown by the player.
            farmshed.SettlersController.AddSettler(scene.Element<WorkplaceAiManager>(scene.Settler));
            farmshed.OrdersController.AddOrder(scene.Assets.WheatScheme);
            scene.Give(scene.Warehouse, scene.Assets.WheatSeeds);
            var ai = new ExampleSettlerAi(scene.Settler);
            ai.Run(ai.Create<InstructionFarmshedGetFieldToSow>());
            ai.Run(ai.Create<InstructionFarmshedGetSeedsFromStorages>());
            ai.Run(ai.Create<InstructionFarmshedExecuteFieldStage>(scene.Assets.BagCategory));
            scene.Scene.GetElement<AgricultureSceneManager>().AddPlayerGrowMultiplier(this, 2f);

            // The worker's efficiency 0.7 slows both: 120 minutes take 72 with the player's 2, 143 without.
            scene.Clock.TimeLapse(72);

            AssertStage(scene, scene.Assets.GrowthStage, 0);
            AssertStage(scene, scene.Assets.GrowingStage, 1);
        }

        [Fact]
        public void NonZeroFarmshedEfficiencyScalesGrowthAndZeroLeavesItUnscaled()
        {
            var scene = Worked(new int[0], 0);

            // With no worker, efficiency zero leaves growth at 1.2, so 50 minutes add 60. After
            // hiring, 1.2 times 0.7 is 0.84 per minute: 71 minutes add only 59.64 of the remaining
            // 60, 72 finish it.
            scene.Clock.TimeLapse(50);
            scene.FarmshedManager.SettlersController.AddSettler(scene.Element<WorkplaceAiManager>(scene.Settler));
            scene.Clock.TimeLapse(71);
            AssertStage(scene, scene.Assets.GrowingStage, 0);
            scene.Clock.TimeLapse(1);
            AssertStage(scene, scene.Assets.GrowthStage, 0);
        }

        [Fact]
        public void FarmshedReachingBuiltTakesTheUnassignedFieldsInItsRadius()
        {
            var scene = new ExampleScene();
            // A farmshed in Placed state takes no fields, so the field at x = 30 stays unassigned
            // until the state becomes Built.
            var farmshed = scene.CreateFarmshed("Placed_Farmshed", new Vector3(20, 0, 0), out _, out _, ConstructionState.Placed);
            var field = NewField(scene, 30);
            Assert.Null(field.Farmshed);

            scene.Element<Construction>(farmshed).State = ConstructionState.Built;

            var manager = scene.Element<FarmshedObjectManager>(farmshed);
            Assert.Equal(new[] { field }, manager.FieldsController.Fields);
            Assert.Same(manager, field.Farmshed);
        }

        [Fact]
        public void NewFieldJoinsTheNearestBuiltFarmshedInRange()
        {
            var scene = new ExampleScene();
            var other = scene.Element<FarmshedObjectManager>(scene.CreateFarmshed("Farmshed_2", new Vector3(20, 0, 0), out _, out _));

            // Fields at x = 9 and 12 go to whichever farmshed is nearer; at x = 36 the field is 16
            // from Farmshed_2 and out of range, while a distance of 10 was in range in the
            // previous test.
            Assert.Same(scene.FarmshedManager, NewField(scene, 9).Farmshed);
            Assert.Same(other, NewField(scene, 12).Farmshed);
            Assert.Null(NewField(scene, 36).Farmshed);
        }

        [Fact]
        public void RemovedFarmshedKeepsItsFieldsUntilDisposedThenTheyMoveToTheNearestInRange()
        {
            var scene = new ExampleScene();
            var removed = scene.FarmshedManager;
            var other = scene.Element<FarmshedObjectManager>(scene.CreateFarmshed("Farmshed_2", new Vector3(20, 0, -5), out _, out _));

            // Deactivating the farmshed keeps its fields assigned; destroying it hands them on,
            // and field 1 has no other farmshed in range.
            scene.Farmshed.SetActive(false);
            Assert.All(new[] { 0, 1 }, p_index => Assert.Same(removed, scene.Field(p_index).Farmshed));
            UnityEngine.Object.Destroy(scene.Farmshed);

            Assert.Equal(new[] { scene.Field(0) }, other.FieldsController.Fields);
            Assert.Same(other, scene.Field(0).Farmshed);
            Assert.Null(scene.Field(1).Farmshed);
        }

        [Fact]
        public void FieldCountsOfSceneAndFarmshedInTotalAndPerScheme()
        {
            // Fields 0 and 1 are ploughed and only field 0 is sown with wheat; scene counts cover
            // all three fields, the farmshed's counts its own two, and the per-scheme counts see
            // field 0 alone.
            var scene = Worked(new[] { 1 }, 0);
            var wheat = scene.Assets.WheatScheme;
            var manager = scene.Scene.GetElement<AgricultureSceneManager>();
            var fields = scene.FarmshedManager.FieldsController;

            Assert.Equal(Counts(3, 2, 1, 0, 0), manager.GetFieldsInformation());
            Assert.Equal(Counts(1, 1, 1, 0, 0), manager.GetFieldsInformation(wheat));
            Assert.Equal(Counts(2, 1, 1, 0, 0), fields.GetFieldsInformation());
            Assert.Equal(Counts(1, 1, 1, 0, 0), fields.GetFieldsInformation(wheat));
        }

        [Fact]
        public void GrownAndSpoiledFieldsAreCounted()
        {
            var scene = Worked(new int[0], 0);
            var manager = scene.Scene.GetElement<AgricultureSceneManager>();
            var fields = scene.FarmshedManager.FieldsController;

            // After 100 minutes the sown field is ripe; 1440 minutes later it has spoiled.
            scene.Clock.TimeLapse(100);
            Assert.Equal(Counts(3, 1, 0, 1, 0), manager.GetFieldsInformation());
            Assert.Equal(Counts(2, 1, 0, 1, 0), fields.GetFieldsInformation());
            scene.Clock.TimeLapse(1440);
            Assert.Equal(Counts(3, 0, 0, 0, 1), manager.GetFieldsInformation());
            Assert.Equal(Counts(1, 0, 0, 0, 1), manager.GetFieldsInformation(scene.Assets.WheatScheme));
            Assert.Equal(Counts(2, 0, 0, 0, 1), fields.GetFieldsInformation());
            // Counts never sets EmptyAmount, so the empty counts are read directly: 2 in the
            // scene, 1 for the farmshed.
            Assert.Equal((2, 1), (manager.GetFieldsInformation().EmptyAmount, fields.GetFieldsInformation().EmptyAmount));
        }

        /// <summary>
        /// The player fertilizes and ploughs the given fields and sows those of <paramref name="p_sown"/>.
        /// </summary>
        private static ExampleScene Worked(int[] p_ploughed, params int[] p_sown)
        {
            var scene = Supplied(new ExampleScene(), 3);
            var assets = scene.Assets;
            // Every field to sow is also fertilized and ploughed, so p_sown fields need not appear
            // in p_ploughed.
            var fields = p_ploughed.Concat(p_sown).Select(p_index => scene.Fields[p_index]).ToArray();
            Work(scene, assets.Shovel, assets.Fertilizer, fields);
            Work(scene, assets.Hoe, null, fields);
            Work(scene, assets.Bag, assets.WheatSeeds, p_sown.Select(p_index => scene.Fields[p_index]).ToArray());
            return scene;
        }

        private static void AssertStage(ExampleScene p_scene, AgricultureStageDefinitionSO p_stage, params int[] p_fields)
        {
            // Stage definitions are compared by reference.
            Assert.All(p_fields, p_index => Assert.Same(p_stage, p_scene.Field(p_index).CurrentController.Definition));
        }

        private static AgricultureInteractableManager NewField(ExampleScene p_scene, float p_x)
        {
            // The name includes x so that several new fields keep distinct names.
            var field = p_scene.CreateField($"Field_at_{p_x}", new Vector3(p_x, 0, 0), ConstructionState.Placed);
            return p_scene.Element<AgricultureInteractableManager>(field);
        }

        private static FieldsInformation Counts(int p_total, int p_sowed, int p_growing, int p_growth, int p_spoiled)
        {
            return new FieldsInformation
            {
                TotalAmount = p_total, SowedAmount = p_sowed, GrowingAmount = p_growing, GrowthAmount = p_growth,
                SpoiledAmount = p_spoiled
            };
        }
    }
}
