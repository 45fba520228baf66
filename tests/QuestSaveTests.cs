/*
 * Tests that quest nodes and the harvest achievement count only the player's own field work, and
 * that they keep their progress through the save register. Also tests that saving a scene and
 * loading it into a fresh one restores fields, growth state, settlers and orders. Each test
 * supplies a scene, moves fields along with the PlayerWork steps and the clock, and then reads
 * managers fetched from the scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ElleLia.Core.Animator.Logic;
using ElleLia.Core.Quests.Logic;
using ElleLia.VF.Achievements.Logic;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Agriculture.Logic;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Save.Logic;
using ElleLia.VF.Settlement.Logic;
using Example;
using UnityEngine;
using Xunit;

using static Tests.PlayerWork;

namespace Tests
{
    public class QuestSaveTests
    {
        [Fact]
        public void QuestNodesCountThePlayersFieldWorkOnceEvenWhenRestartedAndKeepTheirCountThroughSave()
        {
            // Nine of each supply is more than the four of each used by two rounds of sowing two
            // fields.
            var scene = Supplied(new ExampleScene(), 9);
            var assets = scene.Assets;
            // Every OnUpdate and OnProcess event is logged with its node, so the assertion can
            // count per node how often each fired.
            var log = new List<(QuestNode Node, string Kind)>();
            var plough = Node<PloughFieldQuestNode>(scene, log, 3);
            var sow = Node<SowFieldQuestNode>(scene, log, 3, assets.WheatScheme);
            // These nodes are bound to a fresh scheme that nothing sows or harvests, so their
            // expected rows are (0, 0).
            var sowOther = Node<SowFieldQuestNode>(scene, log, 1, ScriptableObject.CreateInstance<AgricultureSchemeSO>());
            var harvest = Node<HarvestFieldQuestNode>(scene, log, 3, assets.WheatScheme);
            var harvestOther = Node<HarvestFieldQuestNode>(scene, log, 1, ScriptableObject.CreateInstance<AgricultureSchemeSO>());
            var spoiled = Node<SpoiledFieldQuestNode>(scene, log, 2);
            // Node enables every node it builds, so this one is disabled afterwards; its row must
            // stay (0, 0) even though ploughing happens.
            var disabled = Node<PloughFieldQuestNode>(scene, log, 1);
            disabled.Disable(scene.Project.Player);

            // In each round the player sows fields 0 and 1 and lets them grow. On field 1 a hoe
            // interaction is started and its animation ended, then done again through Work. After
            // a day of clock, field 0 gets the shovel.
            for (var round = 0; round < 2; round++)
            {
                Sow(scene, assets.Hoe, scene.Fields[0], scene.Fields[1]);
                scene.RunClock(120);
                scene.Equip(assets.Hoe);
                scene.Element<IInteractionPlayerManager>(scene.Player).Interact(scene.Field(1), default);
                scene.Element<AnimatorObjectManager>(scene.Player).EndAnimation(assets.UseToolAnimation.name);
                Work(scene, assets.Hoe, null, scene.Fields[1]);
                scene.RunClock(24 * 60);
                Work(scene, assets.Shovel, null, scene.Fields[0]);
            }

            // The pairs are (update, process) counts. Plough gets 4 updates, from 2 fields times 2
            // rounds. Harvest gets 2, so the cut-short interaction on field 1 and its repeat count
            // as one.
            Assert.Equal(new[] { (4, 2), (4, 2), (0, 0), (2, 0), (0, 0), (2, 1), (0, 0) }, new QuestNode[] { plough, sow, sowOther, harvest, harvestOther, spoiled, disabled }
                .Select(p_node => (log.Count(p_entry => p_entry == (p_node, "update")), log.Count(p_entry => p_entry == (p_node, "process")))));
            // Progress is capped at the amount: plough saw 4 updates but shows 3/3, while harvest
            // reached only 2 of 3.
            var texts = new[] { "Plough fields (3/3)", "Sow Wheat (3/3)", "Harvest Wheat (2/3)", "Clear spoiled fields (2/2)" };
            var saves = scene.Project.GetElement<SaveProjectManager>();
            // Each node's text must survive a save, a Reset that drops it back to "(0/", and a
            // load from the register.
            foreach (var (node, text) in new QuestNode[] { plough, sow, harvest, spoiled }.Zip(texts))
            {
                Assert.Equal(text, node.GetObjectiveText());
                // The register returned here is the only thing carried into the load, so the
                // restored text proves the count went through save.
                var register = saves.SaveToRegister(node.SaveRegisterID, node.Save);
                node.Reset();
                Assert.Contains("(0/", node.GetObjectiveText());
                saves.LoadFromRegister(register, node.Load);
                Assert.Equal(text, node.GetObjectiveText());
            }
        }

        [Fact]
        public void HarvestAchievementUnlocksOnThePlayersHarvestsAloneWhileAttachedAndKeepsThemThroughSave()
        {
            var scene = Supplied(new ExampleScene(), 9);
            var assets = scene.Assets;
            // With events attached, the player's harvest of field 0 is the only harvest that may
            // count.
            var achievement = Achievement(scene);
            Sow(scene, assets.Hoe, scene.Fields[0], scene.Fields[1]);
            scene.RunClock(120);
            Work(scene, assets.Hoe, null, scene.Fields[0]);
            // The settler joins the farmshed and harvests field 1 with a hoe from the chest; this
            // harvest must not count toward the achievement.
            scene.FarmshedManager.SettlersController.AddSettler(scene.Element<WorkplaceAiManager>(scene.Settler));
            scene.Give(scene.Chest, assets.Hoe);
            var ai = new ExampleSettlerAi(scene.Settler);
            ai.Run(ai.Create<InstructionFarmshedSetHarvestSettler>());
            ai.Run(ai.Create<InstructionFarmshedGetFieldToHarvest>());
            ai.Run(ai.Create<InstructionFarmshedHarvestField>(assets.HoeCategory));

            // Field 1 is back at the fertilized stage, which proves the settler really harvested
            // while the achievement stayed locked.
            Assert.Equal(assets.FertillizedStage, scene.Field(1).CurrentController.Definition);
            // After DetachEvents the player's harvest of the new field must not count either.
            achievement.DetachEvents();
            var added = scene.CreateField("Field_4", new Vector3(-30, 0, 0), ConstructionState.Placed);
            Sow(scene, assets.Hoe, added);
            scene.RunClock(120);
            Work(scene, assets.Hoe, null, added);
            Assert.False(achievement.IsUnlocked);
            // Progress reaches a new scene only through this register. There, one more player
            // harvest must unlock the achievement exactly once, which needs the saved first
            // harvest.
            var register = scene.Project.GetElement<SaveProjectManager>().SaveToRegister(achievement.GetSaveRegisterID(), achievement.Save);
            var loaded = Supplied(new ExampleScene(), 9);
            var again = Achievement(loaded);
            var unlocks = 0;
            // Counting OnUnlocked checks the unlock fires once and not repeatedly.
            again.OnUnlocked += p_achievement => unlocks++;
            loaded.Project.GetElement<SaveProjectManager>().LoadFromRegister(register, again.Load);
            Sow(loaded, loaded.Assets.Hoe, loaded.Fields[0]);
            loaded.RunClock(120);
            Work(loaded, loaded.Assets.Hoe, null, loaded.Fields[0]);

            Assert.Equal(1, unlocks);
        }

        [Fact]
        public void SaveAndLoadBringFieldsAndFarmshedBackInANewScene()
        {
            var scene = Supplied(new ExampleScene(), 9);
            var assets = scene.Assets;
            // Field 0 is sown with the iron hoe, grown and worked again with it. "growing" is sown
            // with the iron hoe and given 20 clock units. "sown" is sown with the plain hoe last,
            // so it has had no time to grow.
            var sown = scene.CreateField("Field_4", new Vector3(-30, 0, 0), ConstructionState.Placed);
            var growing = scene.CreateField("Field_5", new Vector3(-30, 0, 5), ConstructionState.Placed);
            Sow(scene, assets.IronHoe, scene.Fields[0]);
            scene.RunClock(120);
            Work(scene, assets.IronHoe, null, scene.Fields[0]);
            Sow(scene, assets.IronHoe, growing);
            scene.RunClock(20);
            Sow(scene, assets.Hoe, sown);
            var farmshed = scene.FarmshedManager;
            farmshed.SettlersController.AddSettler(scene.Element<WorkplaceAiManager>(scene.Settler));
            farmshed.OrdersController.AddOrder(assets.WheatScheme);
            farmshed.OrdersController.AddOrder(assets.WheatScheme);

            // The loaded field objects are used in the order they are passed: fields[0] is "sown"
            // and fields[1] is "growing".
            var loaded = new ExampleScene();
            var fields = loaded.Load(scene, sown, growing);

            var growingField = loaded.Element<AgricultureInteractableManager>(fields[1]);
            Assert.Equal(loaded.Assets.GrowingStage, growingField.CurrentController.Definition);
            Assert.Equal(loaded.Assets.WheatScheme, growingField.CurrentScheme);
            // The growing stage's object must have exactly one child after load.
            Assert.Equal(1, growingField.CurrentController.References.GameObject.transform.childCount);
            Assert.Equal("Wheat_Sown", loaded.Element<AgricultureInteractableManager>(fields[0]).GetController<AgricultureSowedController>().References.DecalProjector.material.name);
            // _chances is private, so reflection reads it from field 0's growth controller; it
            // must come back as one list holding 0.2.
            var chances = typeof(AgricultureGrowthController).GetField("_chances", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.Equal(new[] { 0.2f }, Assert.Single((List<List<float>>)chances.GetValue(loaded.Field(0).GetController<AgricultureGrowthController>())));
            // Both scenes advance in 10-unit steps for 120 units, and the stage names must match
            // at all 12 checks, so growth resumes from the saved point.
            for (var minutes = 0; minutes < 120; minutes += 10)
            {
                Assert.Equal(Stage(scene, growing), Stage(loaded, fields[1]));
                scene.RunClock(10);
                loaded.RunClock(10);
            }

            // The farmshed must come back with its one settler and both wheat orders.
            var settlers = loaded.FarmshedManager.SettlersController.Settlers;
            Assert.Equal(loaded.Element<WorkplaceAiManager>(loaded.Settler), Assert.Single(settlers));
            Assert.Equal(2, loaded.FarmshedManager.OrdersController.GetOrdersAmount(loaded.Assets.WheatScheme));
        }

        [Fact]
        public void LoadResetsAFieldWhoseSchemeTheDatabaseNoLongerHolds()
        {
            var scene = Supplied(new ExampleScene(), 9);
            var field = scene.CreateField("Field_4", new Vector3(-30, 0, 0), ConstructionState.Placed);
            Sow(scene, scene.Assets.Hoe, field);
            // A fresh asset set with an emptied scheme database, so the saved wheat scheme cannot
            // be found on load.
            var assets = new ExampleAssets();
            assets.SchemesDatabase.Elements = new AgricultureSchemeSO[0];
            // Console.Error is redirected to capture the message and is restored in finally, so
            // later code writes to the real stream even if an assertion fails.
            var errors = new StringWriter();
            var console = Console.Error;
            Console.SetError(errors);
            try
            {
                var loaded = new ExampleScene(assets);
                var manager = loaded.Element<AgricultureInteractableManager>(loaded.Load(scene, field).Single());
                // The sown field is reset to the fertilized stage with no scheme.
                Assert.Equal(assets.FertillizedStage, manager.CurrentController.Definition);
                Assert.Null(manager.CurrentScheme);
            }
            finally
            {
                Console.SetError(console);
            }

            Assert.Contains("Failed to find scheme", errors.ToString());
        }

        private static string Stage(ExampleScene p_scene, GameObject p_field)
        {
            return p_scene.Element<AgricultureInteractableManager>(p_field).CurrentController.Definition.ElementName;
        }

        /// <summary>
        /// Builds a quest node with its private _amount, and _scheme when one is given, set through
        /// With. It logs both events into p_log, then initializes and enables the node for the
        /// player.
        /// </summary>
        private static T Node<T>(ExampleScene p_scene, List<(QuestNode, string)> p_log, int p_amount, AgricultureSchemeSO p_scheme = null) where T : QuestNode
        {
            var node = ScriptableObject.CreateInstance<T>().With("_amount", p_amount);
            if (p_scheme != null)
            {
                node.With("_scheme", p_scheme);
            }

            node.OnUpdate += p_node => p_log.Add((p_node, "update"));
            node.OnProcess += p_node => p_log.Add((p_node, "process"));
            node.Initialize(p_scene.Project.Player);
            node.Enable(p_scene.Project.Player);
            return node;
        }

        private static AchievementController Achievement(ExampleScene p_scene)
        {
            // Builds the scene's harvest achievement controller with _cropsToCollect set to 5. It
            // initializes it and attaches events, so harvests count until DetachEvents.
            var achievement = p_scene.Assets.HarvestAchievement.With("_cropsToCollect", 5).CreateController(new AchievementControllerArgs(p_scene.Scene));
            achievement.Initialize();
            achievement.AttachEvents();
            return achievement;
        }
    }
}
