/*
 * Exercises a single field's work cycle: item creation, equipping seeds and fertilizer, placing
 * and snapping new fields, and every stage from fertilizing through ploughing, sowing, growing,
 * ripening, spoiling and clearing. Each stage definition is named for the work still to do: a
 * fresh or harvested field is at FertillizedStage, fertilizing moves it to PloughedStage and
 * ploughing to SowedStage. Use equips the given items and interacts with field 0, and Stage reads
 * its current definition, so most tests are chains of Use calls checked against inventory amounts
 * and stages.
 */
using System.Linq;
using System.Reflection;
using ElleLia.Core.Animator.Logic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Statistics.Data;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Agriculture.Logic;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Logic;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Notification.Logic;
using ElleLia.VF.Tutorial.Notes.Logic;
using Example;
using UnityEngine;
using UnityEngine.VFX;
using Xunit;

using static Tests.PlayerWork;

namespace Tests
{
    public class FieldStageTests
    {
        /// <summary>
        /// Unity's Random is seeded with this right before a harvest so its bonus-crop roll comes
        /// out the same every run.
        /// </summary>
        private const int QuarterRollSeed = 1;

        [Fact]
        public void ItemSchemesCreateSeedFertilizerAndBagItemsThroughTheItemsDatabase()
        {
            var scene = new ExampleScene();
            var assets = scene.Assets;
            // The seed's equippable data is given a modifiers array so the created item's copy can
            // be compared with it.
            var modifiers = new[] { Serialized.New<StatModifiersReference>() };
            ((SeedData)assets.WheatSeeds.Data).EquippableData.With("_statModifiers", modifiers);
            var database = scene.Project.Databases.GetElement<ItemsDatabaseSO>();
            Item Create(ItemSchemeSO p_scheme) => database.CreateEntityInstance(scene.Scene, new UlongID(p_scheme.ElementID.Value), "", true);

            var seed = Assert.IsType<SeedItem>(Create(assets.WheatSeeds));
            Assert.Equal(modifiers, seed.StatModifiers);
            // The item holds an equal but separate array, so swapping entries in one leaves the
            // other as it was.
            Assert.NotSame(modifiers, seed.StatModifiers);
            Assert.Equal(1.2f, Assert.IsType<FertilizerItem>(Create(assets.Fertilizer)).GrowingSpeedModifier);
            Assert.IsType<BagItem>(Create(assets.Bag));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SeedsEquipOnlyWithTheBagAndFertilizerOnlyWithTheShovel(bool p_seeds)
        {
            var scene = Supplied(new ExampleScene(), 3);
            var assets = scene.Assets;
            var holder = p_seeds ? (ItemSchemeSO)assets.Bag : assets.Shovel;
            var held = p_seeds ? assets.WheatSeeds : assets.Fertilizer;
            var tools = scene.Element<IAgricultureObjectManager>(scene.Player);
            var equipment = scene.Element<IEquipmentObjectManager>(scene.Player);
            var notes = scene.Scene.GetElement<TutorialNotesSceneManager>().EnabledSpecialNotes;
            // Reads whichever agriculture slot matches the item under test.
            Item Held() => p_seeds ? tools.SeedsItem : tools.FertilizerItem;

            // With the hoe equipped, the held item can't be equipped: the pouch slot stays empty.
            scene.Equip(assets.Hoe);
            scene.Equip(held);
            Assert.Null(equipment.GetItemInSlot(assets.PouchSlot));
            // Once the matching holder is equipped, bag for seeds and shovel for fertilizer, the
            // same item goes into the pouch, and seeds also enable the seeds radial tutorial note.
            scene.Equip(holder);
            scene.Equip(held);
            Assert.Equal(held.ElementID.Value, Held().ID.Uint1);
            Assert.Equal(p_seeds, notes.Contains(assets.SeedsRadialNote));
            // Switching to a tool that can't hold the item unequips it and clears the note.
            scene.Equip(assets.Hoe);
            Assert.Null(Held());
            Assert.Null(equipment.GetItemInSlot(assets.PouchSlot));
            Assert.Empty(notes);
        }

        [Fact]
        public void SowingAnimationEventsSwitchTheSeedsVfx()
        {
            var scene = new ExampleScene();
            var vfx = scene.Player.transform.GetChild(0).GetComponentInChildren<VisualEffect>();
            var animator = scene.Element<AnimatorObjectManager>(scene.Player);

            // The start event turns the seeds effect on and the end event turns it off.
            animator.RaiseAnimationEvent(scene.Assets.SowStartEvent.Name);
            Assert.True(vfx.GetBool("IsActive"));
            animator.RaiseAnimationEvent(scene.Assets.SowEndEvent.Name);
            Assert.False(vfx.GetBool("IsActive"));
        }

        [Fact]
        public void FieldBeingPlacedSnapsBesideAPlacedFieldAndStartsAtTheFirstStageWhenPlaced()
        {
            var scene = new ExampleScene();
            // The new field starts far away in Placing state, with its collider off and no stage.
            var field = scene.CreateField("Field_4", new Vector3(20, 0, 20), ConstructionState.Placing);
            var manager = scene.Element<AgricultureInteractableManager>(field);
            var placing = scene.Element<ConstructionPlayerManager>(scene.Player);
            var emptied = false;
            manager.GetController<AgricultureEmptyController>().OnExecuted += (p_stage, p_by, p_result) => emptied = p_result;
            // An override stage definition is set through the private references, yet placement
            // still starts the field at FertillizedStage.
            var references = typeof(AgricultureInteractableManager).GetField("_references", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager);
            references.With("_overrideStageDefinition", ScriptableObject.CreateInstance<AgricultureGrowthStageDefinitionSO>());

            // While placing, TickPlacing returns false and snaps the field beside the placed field
            // instead of moving it to the cursor point.
            Assert.False(placing.TickPlacing(new Vector3(8, 0, 1)));
            Near(new Vector3(10.4f, 0, 0), field.transform.position);
            Assert.False(field.GetComponent<BoxCollider>().enabled);
            Assert.Null(manager.CurrentController);
            scene.Element<Construction>(field).State = ConstructionState.Placed;
            Assert.True(field.GetComponent<BoxCollider>().enabled);
            Assert.True(emptied);
            Assert.Equal(scene.Assets.FertillizedStage, manager.CurrentController.Definition);
            // Once placed, the field no longer moves and the call returns true.
            Assert.True(placing.TickPlacing(new Vector3(8, 0, 1)));
            Near(new Vector3(10.4f, 0, 0), field.transform.position);
        }

        /// <summary>
        /// Field 0 is turned 90 degrees, so a snapped field takes Vector3.right as its forward;
        /// cursor points too far from it leave the field unsnapped at (20, 0, 20), and TickPlacing
        /// then returns true.
        /// </summary>
        [Theory]
        [InlineData(6, -2, 6, -4.4f)]
        [InlineData(4.5f, -0.5f, 1.6f, 0)]
        [InlineData(0, 1, 20, 20)]
        [InlineData(6, -3.5f, 20, 20)]
        public void PlacingSnapsAlongTheNeighboursFartherAxisWithItsRotation(float p_x, float p_z, float p_toX, float p_toZ)
        {
            var scene = new ExampleScene();
            scene.Fields[0].transform.rotation = Quaternion.Euler(0, 90, 0);
            var field = scene.CreateField("Field_4", new Vector3(20, 0, 20), ConstructionState.Placing);
            // Any expected x other than 20 marks a snapping case.
            var snaps = p_toX != 20;

            Assert.Equal(!snaps, scene.Element<ConstructionPlayerManager>(scene.Player).TickPlacing(new Vector3(p_x, 0, p_z)));
            Near(new Vector3(p_toX, 0, p_toZ), field.transform.position);
            Near(snaps ? Vector3.right : Vector3.forward, field.transform.forward);
        }

        [Fact]
        public void PlayerFertilizesPloughsSowsAndHarvestsAField()
        {
            var scene = Supplied(new ExampleScene(), 3);
            var assets = scene.Assets;
            var field = scene.Field(0);
            var inventory = scene.Inventory(scene.Player);

            // Fertilizing uses one of the three fertilizers and gives the field a 1.2 multiplier.
            Assert.True(Use(scene, assets.Shovel, assets.Fertilizer));
            Assert.Equal(2, inventory.GetItemAmount(assets.Fertilizer));
            Assert.Equal(1.2f, field.GetController<AgricultureFertillizedController>().GetGrowMultiplier());
            // Ploughing with the iron hoe sets 1.5 and wears the hoe to durability 98.
            Assert.True(Use(scene, assets.IronHoe));
            Assert.Equal(1.5f, field.GetController<AgriculturePloughedController>().GetGrowMultiplier());
            Assert.Equal(98, ((ToolItem)inventory.GetStack(assets.IronHoe).Item).Durability);
            Assert.True(Use(scene, assets.Bag, assets.WheatSeeds));
            Assert.Equal(2, inventory.GetItemAmount(assets.WheatSeeds));
            Assert.Same(assets.WheatScheme, field.CurrentScheme);
            Assert.Same(assets.WheatScheme, field.GetController<AgricultureSowedController>().CacheScheme);
            Assert.Equal(assets.GrowingStage, Stage(scene));
            // At 1.2 times 1.5 the crop needs about 67 minutes, so 120 leave it ripe.
            scene.RunClock(120);
            UnityEngine.Random.InitState(QuarterRollSeed);
            // With this seed the harvest yields 3 wheat and 2 straw, and the field returns to its
            // first stage.
            Assert.True(Use(scene, assets.Hoe));
            Assert.Equal(3, inventory.GetItemAmount(assets.Wheat));
            Assert.Equal(2, inventory.GetItemAmount(assets.Straw));
            Assert.Equal(assets.FertillizedStage, Stage(scene));
            scene.Give(scene.Player, assets.BarleySeeds);
            // A second cycle with barley seeds switches the sown decal to the barley material.
            Assert.True(Use(scene, assets.Shovel, assets.Fertilizer) && Use(scene, assets.Hoe) && Use(scene, assets.Bag, assets.BarleySeeds));
            Assert.Equal("Barley_Sown", field.GetController<AgricultureSowedController>().References.DecalProjector.material.name);
        }

        [Fact]
        public void WithTheAnimatorTheWorkWaitsForTheActionEventAndEndsWithTheAnimation()
        {
            var scene = Supplied(new ExampleScene(), 3);
            var assets = scene.Assets;
            scene.Equip(assets.Shovel);
            scene.Equip(assets.Fertilizer);
            var player = scene.Element<IInteractionPlayerManager>(scene.Player);
            var animator = scene.Element<AnimatorObjectManager>(scene.Player);

            // The interaction only starts the tool animation; the stage waits for the animation
            // events.
            Assert.True(player.Interact(scene.Field(0), default));
            Assert.Same(assets.UseToolAnimation, animator.CurrentAction);
            // The start event does no work; the action event does it, moving the field from
            // FertillizedStage to PloughedStage.
            animator.RaiseAnimationEvent(assets.SowStartEvent.Name);
            Assert.Equal(assets.FertillizedStage, Stage(scene));
            animator.RaiseAnimationEvent(assets.ActionEvent.Name);
            Assert.Equal(assets.PloughedStage, Stage(scene));
            Assert.NotNull(player.CurrentInteraction);
            // The interaction lasts until the tool animation ends.
            animator.EndAnimation(assets.UseToolAnimation.name);
            Assert.Null(player.CurrentInteraction);
        }

        [Fact]
        public void WithoutAnAnimatorTheInstigatorPloughsAtOnceTakingTheFieldOverAndHarvestsWithoutAnInventory()
        {
            var scene = Supplied(new ExampleScene(), 3);
            var assets = scene.Assets;
            Use(scene, assets.Shovel, assets.Fertilizer);
            // The farmhand is built while inactive so every installer is in place before
            // activation; it gets an inventory, a hands slot and interaction, but no animator.
            var hand = new GameObject("Farmhand");
            hand.SetActive(false);
            hand.AddComponent<ObjectInstaller>().With("_scene", scene.Scene);
            hand.AddComponent<InventoryObjectInstaller>();
            hand.AddComponent<EquipmentObjectInstaller>().With("_slots", new[] { assets.HandsSlot });
            hand.AddComponent<InteractionPlayerInstaller>();
            hand.SetActive(true);
            scene.Give(hand, assets.IronHoe);
            scene.Element<EquipmentObjectManager>(hand).Equip(scene.Inventory(hand).GetStack(assets.IronHoe));
            var instigator = scene.Element<IInteractionPlayerManager>(hand);
            scene.Equip(assets.Hoe);
            // The player starts ploughing with the plain hoe and waits on its animation.
            Assert.True(scene.Element<IInteractionPlayerManager>(scene.Player).Interact(scene.Field(0), default));

            // Without an animator the farmhand's work happens at once and takes the field from the
            // player; its iron hoe sets the plough multiplier to 1.5, and ending the player's
            // animation afterwards leaves that in place.
            Assert.True(instigator.Interact(scene.Field(0), default));
            scene.Element<AnimatorObjectManager>(scene.Player).EndAnimation(assets.UseToolAnimation.name);
            Assert.Null(instigator.CurrentInteraction);
            Assert.Equal(assets.SowedStage, Stage(scene));
            Assert.Equal(1.5f, scene.Field(0).GetController<AgriculturePloughedController>().GetGrowMultiplier());

            Use(scene, assets.Bag, assets.WheatSeeds);
            scene.RunClock(120);
            // The bare object has interaction but no inventory, yet harvesting still succeeds and
            // resets the field.
            var bare = new GameObject("Bare");
            bare.SetActive(false);
            bare.AddComponent<ObjectInstaller>().With("_scene", scene.Scene);
            bare.AddComponent<InteractionPlayerInstaller>();
            bare.SetActive(true);
            Assert.True(scene.Element<IInteractionPlayerManager>(bare).Interact(scene.Field(0), default));
            Assert.Equal(assets.FertillizedStage, Stage(scene));
        }

        [Theory]
        [InlineData(0, false)]
        [InlineData(1, false)]
        [InlineData(2, true)]
        [InlineData(3, false)]
        public void WorkIsRefusedWithoutTheStagesToolOrItsItems(int p_case, bool p_warns)
        {
            var scene = Supplied(new ExampleScene(), 3);
            var assets = scene.Assets;
            if (p_case == 3)
            {
                Use(scene, assets.Shovel, assets.Fertilizer);
                Use(scene, assets.Hoe);
            }

            var stage = Stage(scene);
            // Cases: 0 nothing equipped, 1 a hoe at the fertilizing stage, 2 a shovel with no
            // fertilizer picked, 3 a bag with no seeds at the sowing stage; only case 2 warns.
            var items = new[] { new ItemSchemeSO[0], new[] { assets.Hoe }, new[] { assets.Shovel }, new[] { assets.Bag } }[p_case];

            // A refused interaction returns false and leaves the stage as it was.
            Assert.False(Use(scene, items));
            Assert.Equal(stage, Stage(scene));
            Assert.Equal(p_warns, scene.Scene.GetElement<NotificationSceneManager>().Notifications
                .Any(p_note => p_note is WarningNotification && p_note.Text == "Pick a fertilizer first"));
        }

        [Fact]
        public void GrowingCountsDownByMinutesTimesTheProductOfTheStageMultipliers()
        {
            var scene = Supplied(new ExampleScene(), 3);
            var assets = scene.Assets;
            // Ploughing with the iron hoe after fertilizing gives 1.2 times 1.5 = 1.8, so 120
            // growth minutes take about 66.7 game minutes: ripe at 67, not at 66.
            Sow(scene, assets.IronHoe, scene.Fields[0]);
            var stage = scene.Field(0).GetController<AgricultureGrowingController>().References.GameObject.transform;

            scene.RunClock(20);
            Assert.Equal("Wheat_Sprout(Clone)", stage.GetChild(0).name);
            // By 55 minutes the young model has replaced the sprout, leaving a single child.
            scene.RunClock(35);
            Assert.Equal(1, stage.childCount);
            Assert.Equal("Wheat_Young(Clone)", stage.GetChild(0).name);
            scene.RunClock(11);
            Assert.Equal(assets.GrowingStage, Stage(scene));
            scene.RunClock(1);
            Assert.Equal(assets.GrowthStage, Stage(scene));
        }

        [Fact]
        public void BonusCropChancesQueueOverTheNextHarvestsByTheHarvestingToolsTier()
        {
            var scene = Supplied(new ExampleScene(), 3);
            var assets = scene.Assets;
            var inventory = scene.Inventory(scene.Player);

            // The iron hoe's harvest and the next plain-hoe harvest both give 4 wheat and the
            // third gives 3, so the better tool's bonus carries over to the following harvest;
            // straw stays at 2 each time.
            foreach (var (hoe, crops) in new[] { (assets.IronHoe, 4), (assets.Hoe, 4), (assets.Hoe, 3) })
            {
                Sow(scene, assets.Hoe, scene.Fields[0]);
                scene.RunClock(120);
                var wheat = inventory.GetItemAmount(assets.Wheat);
                var straw = inventory.GetItemAmount(assets.Straw);
                UnityEngine.Random.InitState(QuarterRollSeed);
                Assert.True(Use(scene, hoe));
                Assert.Equal(wheat + crops, inventory.GetItemAmount(assets.Wheat));
                Assert.Equal(straw + 2, inventory.GetItemAmount(assets.Straw));
                Assert.Equal(assets.FertillizedStage, Stage(scene));
            }
        }

        [Fact]
        public void RipeCropSpoilsWhenItsTimerRunsOutAndClearingGivesPlantWaste()
        {
            var scene = Supplied(new ExampleScene(), 3);
            var assets = scene.Assets;
            Sow(scene, assets.Hoe, scene.Fields[0]);
            scene.RunClock(120);

            // The ripe crop keeps its stage for 1439 more minutes and spoils at the 1440th.
            scene.RunClock(1439);
            Assert.Equal(assets.GrowthStage, Stage(scene));
            scene.RunClock(1);
            Assert.Equal(assets.SpoiledStage, Stage(scene));
            var spoiled = scene.Field(0).GetController<AgricultureSpoiledController>().References.GameObject.transform;
            Assert.Equal("Wheat_Rotten(Clone)", spoiled.GetChild(0).name);
            // Clearing with the shovel yields 2 plant waste, removes the rotten model and resets
            // the field.
            Assert.True(Use(scene, assets.Shovel));
            Assert.Equal(2, scene.Inventory(scene.Player).GetItemAmount(assets.PlantWaste));
            Assert.Equal(0, spoiled.childCount);
            Assert.Equal(assets.FertillizedStage, Stage(scene));
        }

        /// <summary>
        /// Removing a growing crop returns its seed; at 30 minutes the stage also yields one straw,
        /// at 0 none.
        /// </summary>
        [Theory]
        [InlineData(0, 0)]
        [InlineData(30, 1)]
        public void RemovingAGrowingCropGivesItsStageLootAndTheSeedBack(int p_minutes, int p_straw)
        {
            var scene = Supplied(new ExampleScene(), 3);
            var assets = scene.Assets;
            var inventory = scene.Inventory(scene.Player);
            Sow(scene, assets.Hoe, scene.Fields[0]);
            scene.RunClock(p_minutes);

            Assert.True(Use(scene, assets.Shovel));
            Assert.Equal(p_straw, inventory.GetItemAmount(assets.Straw));
            // 3 seeds: the 2 left after sowing plus the one given back.
            Assert.Equal(3, inventory.GetItemAmount(assets.WheatSeeds));
            Assert.Equal(0, scene.Field(0).GetController<AgricultureGrowingController>().References.GameObject.transform.childCount);
            Assert.Equal(assets.FertillizedStage, Stage(scene));
        }

        private static bool Use(ExampleScene p_scene, params ItemSchemeSO[] p_items)
        {
            // Items are equipped in the order given, so a holder must come before the item it
            // holds.
            foreach (var item in p_items)
            {
                p_scene.Equip(item);
            }

            // The result tells whether the interaction with field 0 was accepted.
            return p_scene.Interact(p_scene.Fields[0]);
        }

        private static AgricultureStageDefinitionSO Stage(ExampleScene p_scene)
        {
            return p_scene.Field(0).CurrentController.Definition;
        }

        private static void Near(Vector3 p_expected, Vector3 p_actual)
        {
            // Allows 0.001 of float error and prints the actual position when the check fails.
            Assert.True(Vector3.Distance(p_expected, p_actual) < 0.001f, $"{p_actual.x} {p_actual.y} {p_actual.z}");
        }
    }
}
