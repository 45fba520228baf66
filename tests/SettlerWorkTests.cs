/*
 * Tests the farmshed's orders, settler instructions and conditions, dismissal, experience,
 * efficiency, tool and storage checks. Each test has its own scene and an ExampleSettlerAi for
 * that scene's settler. Hire joins a character to the farmshed, and PlayerWorks readies fields
 * with the player's own steps. Make and Run build and execute instructions through the AI, whose
 * variables such as Field and Count the assertions then read. Item counts and tool durability are
 * read from the chest, warehouse and settler inventories.
 */
using System;
using System.Linq;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Agriculture.Logic;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Settlement.Logic;
using Example;
using GameCreator.Runtime.VisualScripting;
using UnityEngine;
using Xunit;

using static Tests.PlayerWork;

namespace Tests
{
    public class SettlerWorkTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test starts from a new scene and
        /// AI.
        /// </summary>
        private readonly ExampleScene _scene = new ExampleScene();
        /// <summary>
        /// Every instruction and condition built by Make, Steps and Conditions goes through this
        /// AI, so they act for the scene's settler.
        /// </summary>
        private readonly ExampleSettlerAi _ai;

        public SettlerWorkTests()
        {
            _ai = new ExampleSettlerAi(_scene.Settler);
        }

        private ExampleAssets Assets => _scene.Assets;

        private FarmshedOrdersController Orders => _scene.FarmshedManager.OrdersController;

        private FarmshedFieldsController Fields => _scene.FarmshedManager.FieldsController;

        [Fact]
        public void FarmshedCountsOrdersPerSchemeAsTheyAreAddedAndRemoved()
        {
            var barley = ScriptableObject.CreateInstance<AgricultureSchemeSO>();
            var removed = 0;
            // The second barley removal finds no barley order: it must raise no event, so removed
            // ends at 2.
            Orders.OnOrderRemoved += _ => removed++;
            Orders.AddOrder(Assets.WheatScheme);
            Orders.AddOrder(Assets.WheatScheme);
            Orders.AddOrder(barley);
            Orders.RemoveOrder(Assets.WheatScheme);
            Orders.RemoveOrder(barley);
            Orders.RemoveOrder(barley);

            // Expected: wheat 1, barley 0, total 1, and the one order left counts as free; the
            // last value is the removal-event count of 2.
            Assert.Equal((1, 0, 1, 1, 2), (Orders.GetOrdersAmount(Assets.WheatScheme), Orders.GetOrdersAmount(barley), Orders.GetTotalOrdersAmount(),
                Orders.GetFreeOrdersAmount(), removed));
        }

        [Fact]
        public void ResolveOrderGivesTheClosestFertilizedFieldNoOtherSettlerHoldsWithItsOwnOrder()
        {
            var settler = Hire(_scene.Settler).Settler;
            var other = Hire(_scene.CreateSettler("Other", new Vector3(6, 0, 0))).Settler;
            var far = _scene.Element<AgricultureInteractableManager>(_scene.CreateField("Field_4", new Vector3(0, 0, 6), ConstructionState.Placed));
            // Field 0 gets only the player's first stage; three wheat orders follow, and order 0
            // is bound to the far field up front.
            PlayerWorks(_scene.Fields[0], 1);
            Orders.AddOrder(Assets.WheatScheme);
            Orders.AddOrder(Assets.WheatScheme);
            Orders.AddOrder(Assets.WheatScheme);
            Orders.Orders[0].AssignField(far);

            // The settler resolves first, then other, who stands at (6, 0, 0).
            var first = Orders.ResolveOrder(settler);
            var second = Orders.ResolveOrder(other);

            // The settler's order gets field 1, and field 0, already worked by the player, is
            // passed over. Other gets the far field that order 0 already held.
            Assert.Equal((_scene.Field(1), settler), (first.Field, first.Settler));
            Assert.Equal((far, other), (second.Field, second.Settler));
            // A further resolve for the settler returns null while the third order stays open, and
            // that order keeps no field.
            Assert.Null(Orders.ResolveOrder(settler));
            Assert.Equal(new[] { far, _scene.Field(1), null }, Orders.Orders.Select(p_order => p_order.Field));
        }

        [Fact]
        public void OrderLookupPrefersTheFieldsOwnOrderElseTheFirstWithoutFieldAndCompleteRemovesIt()
        {
            Orders.AddOrder(Assets.WheatScheme);
            // The single order is resolved for the hired settler and takes field 0, as the lookup
            // below shows.
            var own = Orders.ResolveOrder(Hire(_scene.Settler).Settler);
            // While the only order holds field 0, a lookup for field 1 finds nothing.
            Assert.Null(Orders.GetOrderOrDefault(_scene.Field(1)));
            Orders.AddOrder(Assets.WheatScheme);
            var fieldless = Orders.Orders[1];

            // A field's own order wins over one without a field. Any other field falls back to the
            // first order that has no field.
            Assert.Same(own, Orders.GetOrderOrDefault(_scene.Field(0)));
            Assert.Same(fieldless, Orders.GetOrderOrDefault(_scene.Field(1)));
            // Complete removes the order from the list, so field 0 now falls back to the fieldless
            // order.
            own.Complete();
            Assert.Equal(new[] { fieldless }, Orders.Orders);
            Assert.Same(fieldless, Orders.GetOrderOrDefault(_scene.Field(0)));
        }

        [Fact]
        public void SettlerWorksAnOrderFromAFertilizedFieldToACropInTheChest()
        {
            // Unity's random generator is seeded so the run, and the amounts asserted below,
            // repeat every time.
            UnityEngine.Random.InitState(7);
            Hire(_scene.Settler);
            _scene.Give(_scene.Chest, Assets.Shovel, Assets.Hoe, Assets.IronHoe, Assets.Bag, Assets.Fertilizer);

            // The iron hoe loses 100 durability and ends at 0, as asserted below; the plain hoe is
            // the one whose durability drops.
            Tool(Assets.IronHoe).TakeDurability(100);
            _scene.Give(_scene.Warehouse, Assets.WheatSeeds);
            Orders.AddOrder(Assets.WheatScheme);

            // Fertilize phase: it ends by unassigning the settler, so the order keeps field 0 but
            // has no settler.
            Run(Make<InstructionFarmshedUpdateInformation>(), Make<InstructionFarmshedGetFieldToFertilize>(), Make<InstructionGetFertilizerFromStorages>(),
                Make<InstructionFarmshedExecuteFieldStage>(Assets.ShovelCategory), Make<InstructionFarmshedUnassignSettler>());
            Assert.Equal((_scene.Field(0), null), (Orders.Orders[0].Field, Orders.Orders[0].Settler));
            // Plough and sow, with seeds fetched from the warehouse; CompleteOrder closes the
            // order.
            Run(Make<InstructionFarmshedGetFieldToPlough>(), Make<InstructionFarmshedExecuteFieldStage>(Assets.HoeCategory), Make<InstructionFarmshedUnassignSettler>(),
                Make<InstructionFarmshedGetFieldToSow>(), Make<InstructionFarmshedGetSeedsFromStorages>(), Make<InstructionFarmshedExecuteFieldStage>(Assets.BagCategory),
                Make<InstructionFarmshedCompleteOrder>());
            // Clock time so the field can be harvested; the harvest goes into the settler's
            // inventory and is then moved to the chest.
            _scene.RunClock(140);
            Run(Make<InstructionFarmshedSetHarvestSettler>(), Make<InstructionFarmshedGetFieldToHarvest>(), Make<InstructionFarmshedHarvestField>(Assets.HoeCategory),
                Make<InstructionFarmshedTransferCollectedItemsToWorkplace>());

            Assert.Equal(true, _ai.Variables.Get("hasFieldsToSow"));
            Assert.Equal((_scene.Fields[0], Assets.FertillizedStage), (_ai.Field, Stage(0)));
            // Expected: 3 wheat and 2 straw in the chest, none left on the settler. The fertilizer
            // and seeds are used up, and no order remains.
            Assert.Equal(new[] { 3, 2, 0, 0, 0, 0 }, new[] { Amount(_scene.Chest, Assets.Wheat), Amount(_scene.Chest, Assets.Straw),
                Amount(_scene.Settler, Assets.Wheat), Amount(_scene.Chest, Assets.Fertilizer), Amount(_scene.Warehouse, Assets.WheatSeeds), Orders.Orders.Count });
            Assert.Equal((99f, 97f, 0f), (Durability(Assets.Shovel), Durability(Assets.Hoe), Durability(Assets.IronHoe)));
            // The harvest settler claim is released after the harvest.
            Assert.Null(Fields.HarvestSettler);
        }

        [Theory]
        [InlineData(1, typeof(InstructionFarmshedGetFieldToPlough))]
        [InlineData(2, typeof(InstructionFarmshedGetFieldToSow))]
        public void NextStageGoesToTheClosestReadyFieldWhoseOrderNoOtherSettlerHolds(int p_stagesDone, Type p_step)
        {
            var settler = Hire(_scene.Settler).Settler;
            var other = _scene.CreateSettler("Other", new Vector3(6, 0, 4));
            var otherAi = new ExampleSettlerAi(other);
            Hire(other);
            // Both fields are brought to the same stage, but only field 1 gets the single order.
            PlayerWorks(_scene.Fields[0], p_stagesDone);
            PlayerWorks(_scene.Fields[1], p_stagesDone);
            Orders.AddOrder(Assets.WheatScheme);
            Orders.Orders[0].AssignField(_scene.Field(1));

            // The settler runs the step first and takes field 1 with its order. Other, at (6, 0,
            // 4), runs the same step and gets no field, because the order is held.
            _ai.Run((Instruction)_ai.Create(p_step));
            otherAi.Run((Instruction)otherAi.Create(p_step));

            Assert.Equal((_scene.Fields[1], null), (_ai.Field, otherAi.Field));
            Assert.Equal((_scene.Field(1), settler), (Orders.Orders[0].Field, Orders.Orders[0].Settler));
        }

        [Fact]
        public void SettlerKeepsItsHarvestAndClearClaimsUntilNoFieldIsLeft()
        {
            Hire(_scene.Settler);
            _scene.Give(_scene.Chest, Assets.Shovel);
            var far = _scene.CreateField("Field_4", new Vector3(0, 0, 6), ConstructionState.Placed);
            foreach (var field in new[] { _scene.Fields[0], _scene.Fields[1], far })
            {
                // Each of the three fields gets all of the player's stages, and 180 clock units
                // follow so all can be harvested.
                PlayerWorks(field);
            }

            _scene.RunClock(180);
            Run(Make<InstructionFarmshedSetHarvestSettler>(), Make<InstructionFarmshedGetFieldsCountReadyToHarvest>());
            // Count is stored as a double, so 3d is compared.
            Assert.Equal(3d, _ai.Variables.Get("Count"));
            // HarvestField runs twice on field 0; the settler stays harvest settler afterwards,
            // checked below.
            Run(Make<InstructionFarmshedGetFieldToHarvest>(), Make<InstructionFarmshedHarvestField>(Assets.HoeCategory), Make<InstructionFarmshedHarvestField>(Assets.HoeCategory));
            Assert.Equal((Assets.FertillizedStage, true), (Stage(0), _ai.Check(Make<ConditionIsHarvestSettler>())));

            // A long clock run after which the two fields still standing need clearing, as
            // UpdateInformation reports next.
            _scene.RunClock(1500);
            Run(Make<InstructionFarmshedUpdateInformation>(), Make<InstructionFarmshedSetClearSettler>(), Make<InstructionFarmshedGetFieldsCountToClear>(),
                Make<InstructionFarmshedGetFieldToClear>(), Make<InstructionFarmshedClearField>(Assets.ShovelCategory));
            // Expected: no fields to harvest, fields to clear, Count 2, field 1 picked first, and
            // the settler holds the clear claim.
            Assert.Equal(new object[] { false, true, 2d, _scene.Fields[1], true },
                new[] { "hasFieldsToHarvest", "hasFieldsToClear", "Count", "Field" }.Select(_ai.Variables.Get).Append(_ai.Check(Make<ConditionIsClearSettler>())));
            Run(Make<InstructionFarmshedGetFieldToClear>(), Make<InstructionFarmshedClearField>(Assets.ShovelCategory),
                Make<InstructionFarmshedClearField>(Assets.ShovelCategory), Make<InstructionFarmshedTransferCollectedItemsToWorkplace>());

            // Field 1 was cleared first and the far field last, so Field ends on far; the clear
            // claim is released after the last one.
            Assert.Equal((far, null), (_ai.Field, Fields.ClearSettler));
            Assert.Null(_scene.Field(1).CurrentScheme);
            Assert.Equal((Assets.FertillizedStage, Assets.FertillizedStage), (Stage(1), _scene.Element<AgricultureInteractableManager>(far).CurrentController.Definition));
            // The 3 wheat come from the single harvest of field 0, and the plant waste from the
            // two cleared fields. The shovel ends at 98 after the clears.
            Assert.Equal((3, 4, 98f), (Amount(_scene.Chest, Assets.Wheat), Amount(_scene.Chest, Assets.PlantWaste), Durability(Assets.Shovel)));
        }

        [Fact]
        public void SettlerTakesSeedsFromTheChestFirstAndFertilizerFromTheStoragesWhenTheChestHasNoneAndLosesNoneItCannotCarry()
        {
            Hire(_scene.Settler);
            _scene.Give(_scene.Chest, Assets.WheatSeeds);
            _scene.Give(_scene.Warehouse, Assets.WheatSeeds);
            _scene.Give(_scene.Warehouse, Assets.Fertilizer);
            Orders.AddOrder(Assets.WheatScheme);
            Run(Make<InstructionFarmshedGetFieldToFertilize>());
            // Field is cleared so the steps below cannot use a stored field.
            _ai.Variables.Set("Field", null);
            _scene.Give(_scene.Settler, Assets.Wheat, 2);
            // With 2 wheat carried and a weight limit of 1, the settler cannot take more; the next
            // steps must leave every storage unchanged.
            var full = _scene.Inventory(_scene.Settler).With("_weightLimit", 1f);
            Run(Make<InstructionFarmshedGetSeedsFromStorages>(), Make<InstructionGetFertilizerFromStorages>());
            Assert.Equal(new[] { 1, 1, 1 }, new[] { Amount(_scene.Chest, Assets.WheatSeeds), Amount(_scene.Warehouse, Assets.WheatSeeds), Amount(_scene.Warehouse, Assets.Fertilizer) });
            // After the limit is set to 0 the same steps do take items, as the final counts show.
            full.With("_weightLimit", 0f);

            // GetFieldPosition restores Field from the settler's order, which is field 0. Seeds
            // then come from the chest before the warehouse, and fertilizer from the warehouse,
            // since the chest has none.
            Run(Make<InstructionFarmshedGetFieldPosition>(), Make<InstructionFarmshedGetSeedsFromStorages>(), Make<InstructionGetFertilizerFromStorages>());

            Assert.Equal(_scene.Fields[0], _ai.Field);
            Assert.Equal(new[] { 0, 1, 1, 0, 1 }, new[] { Amount(_scene.Chest, Assets.WheatSeeds), Amount(_scene.Warehouse, Assets.WheatSeeds),
                Amount(_scene.Settler, Assets.WheatSeeds), Amount(_scene.Warehouse, Assets.Fertilizer), Amount(_scene.Settler, Assets.Fertilizer) });
        }

        [Fact]
        public void ConditionsHoldOnlyForTheSettlersOwnOrderItemsClaimsAndARipeField()
        {
            Hire(_scene.Settler);
            var other = _scene.CreateSettler("Other", new Vector3(0, 0, 3));
            var otherAi = new ExampleSettlerAi(other);
            Hire(other);
            // Other claims the harvest first, so the settler's own SetHarvestSettler below must
            // not take it.
            otherAi.Run(otherAi.Create<InstructionFarmshedSetHarvestSettler>());
            Orders.AddOrder(Assets.WheatScheme);
            Run(Make<InstructionFarmshedSetHarvestSettler>(), Make<InstructionFarmshedGetFieldToFertilize>(), Make<InstructionFarmshedExecuteFieldStage>(Assets.ShovelCategory));
            Assert.Equal(Assets.FertillizedStage, Stage(0));
            Assert.Equal(new[] { nameof(ConditionHasHarvestSettler), nameof(ConditionIsWorkingInFarmshed) },
                Conditions().Where(_ai.Check).Select(p_condition => p_condition.GetType().Name).OrderBy(p_name => p_name));

            // Other leaves the farmshed, which frees the harvest claim. Field 1 is made ripe, and
            // the settler is given fertilizer and seeds so that every condition can hold.
            _scene.FarmshedManager.SettlersController.RemoveSettler(_scene.Element<WorkplaceAiManager>(other));
            PlayerWorks(_scene.Fields[1]);
            _scene.RunClock(180);
            _scene.Give(_scene.Settler, Assets.Fertilizer);
            _scene.Give(_scene.Settler, Assets.WheatSeeds);
            Run(Make<InstructionFarmshedSetHarvestSettler>(), Make<InstructionFarmshedSetClearSettler>());

            Assert.All(Conditions(), p_condition => Assert.True(_ai.Check(p_condition)));
            // A non-field object in Field must make ConditionCanInteractWithField fail.
            _ai.Variables.Set("Field", _scene.Chest);
            Assert.False(_ai.Check(Make<ConditionCanInteractWithField>()));
        }

        [Fact]
        public void CharacterWithoutAFarmshedOrAnOrderGetsNoTaskAndChangesNothing()
        {
            _scene.Give(_scene.Chest, Assets.Fertilizer);
            _scene.Give(_scene.Chest, Assets.WheatSeeds);
            Orders.AddOrder(Assets.WheatScheme);
            _ai.Variables.Set("Field", _scene.Fields[0]);

            // Every concrete InstructionFarmshed type in the module is run for a settler that
            // belongs to no farmshed.
            var steps = Steps<Instruction>("InstructionFarmshed");
            foreach (var step in steps)
            {
                _ai.Run(step);
            }

            // The count fixes the set of instructions, so adding or removing one fails here first.
            Assert.Equal(18, steps.Length);
            // The fertilizer condition is left out of the check because the chest holds
            // fertilizer.
            Assert.All(Conditions().Where(p_condition => p_condition is not ConditionHasFertilizerInInventoryOrStorages), p_condition => Assert.False(_ai.Check(p_condition)));
            Hire(_scene.Settler);
            // Even after hiring, with the one order unresolved, these steps must not move items or
            // change the order.
            Run(Make<InstructionFarmshedGetFieldPosition>(), Make<InstructionFarmshedGetSeedsFromStorages>());
            Assert.Equal((_scene.Fields[0], Assets.FertillizedStage, 1), (_ai.Field, Stage(0), Orders.GetFreeOrdersAmount()));
            // Chest fertilizer and seeds are untouched, and the settler's inventory has no stacks.
            Assert.Equal(new[] { 1, 1, 0 }, new[] { Amount(_scene.Chest, Assets.Fertilizer), Amount(_scene.Chest, Assets.WheatSeeds), _scene.Inventory(_scene.Settler).Stacks.Count() });
            Assert.Null(Orders.Orders[0].Field);
            // The ?? passes only when both variables are null.
            Assert.Null(_ai.Variables.Get("Count") ?? _ai.Variables.Get("hasFieldsToSow"));
        }

        [Fact]
        public void DismissedSettlerLeavesItsClaimsItemsAndOrdersToTheFarmshed()
        {
            var worker = Hire(_scene.Settler);
            Assert.Same(_scene.FarmshedManager, worker.Workplace);
            PlayerWorks(_scene.Fields[0]);
            PlayerWorks(_scene.Fields[1]);
            _scene.RunClock(180);
            Orders.AddOrder(Assets.WheatScheme);
            // The settler claims harvest and clear, harvests one field, then takes an order's
            // field to fertilize before being dismissed.
            Run(Make<InstructionFarmshedSetHarvestSettler>(), Make<InstructionFarmshedSetClearSettler>(), Make<InstructionFarmshedGetFieldToHarvest>(),
                Make<InstructionFarmshedHarvestField>(Assets.HoeCategory), Make<InstructionFarmshedGetFieldToFertilize>());

            _scene.FarmshedManager.SettlersController.RemoveSettler(worker);

            // Dismissal clears the settler's workplace, both claims and the order's settler.
            Assert.Equal(new object[4], new object[] { worker.Workplace, Fields.HarvestSettler, Fields.ClearSettler, Orders.Orders[0].Settler });
            // The order keeps its field even though the settler is gone.
            Assert.Equal(_scene.Field(0), Orders.Orders[0].Field);
            // The harvested 3 wheat and 2 straw end in the chest, and the settler holds none.
            Assert.Equal((3, 2, 0), (Amount(_scene.Chest, Assets.Wheat), Amount(_scene.Chest, Assets.Straw), Amount(_scene.Settler, Assets.Wheat)));
        }

        [Fact]
        public void StageASettlerFinishesGivesEveryWorkerItsExperienceTimesTheSeedMultiplier()
        {
            var harvester = Hire(_scene.Settler).Settler;
            var other = Hire(_scene.CreateSettler("Other", new Vector3(0, 0, 3))).Settler;
            // Other starts with 8 farming points, to show that the gain reaches a worker who did
            // not harvest.
            other.Attributes.AddAttributePoint(Assets.Farming, 8);
            PlayerWorks(_scene.Fields[0]);
            _scene.RunClock(180);

            Run(Make<InstructionFarmshedGetFieldToHarvest>(), Make<InstructionFarmshedHarvestField>(Assets.HoeCategory));

            // Both settlers' levels rise after the harvester alone finished the stage.
            Assert.Equal((3, 4), (harvester.Attributes.GetAttributeLevel(Assets.Farming), other.Attributes.GetAttributeLevel(Assets.Farming)));
        }

        [Fact]
        public void EfficiencyIsTheWorkersMeanByLevelScaledByTheBuiltUpgrade()
        {
            var efficiency = _scene.FarmshedManager.EfficiencyController;
            var values = new float[4];
            // Readings: no workers, one worker, a second worker with 20 farming points, then the
            // first upgrade built.
            values[0] = efficiency.Efficiency;
            Hire(_scene.Settler);
            values[1] = efficiency.Efficiency;
            Hire(_scene.CreateSettler("Other", new Vector3(0, 0, 3))).Settler.Attributes.AddAttributePoint(Assets.Farming, 20);
            values[2] = efficiency.Efficiency;
            var site = _scene.Element<IConstruction>(_scene.Farmshed).Site;
            site.BuildUpgrade(site.GetUpgradesElements()[0]);
            values[3] = efficiency.Efficiency;

            // Rounding to four places absorbs float error in the compared values.
            Assert.Equal(new[] { 0f, 0.7f, 0.8f, 1f }, values.Select(p_value => MathF.Round(p_value, 4)));
        }

        [Fact]
        public void MissingToolsAreTheStageToolCategoriesWithoutAToolOfDurabilityOneInTheChest()
        {
            var farmshed = _scene.FarmshedManager;
            // Read before anything is in the chest, so all three stage tool categories count as
            // missing.
            var empty = farmshed.GetMissingTools();
            _scene.Give(_scene.Chest, Assets.Shovel, Assets.Hoe, Assets.Bag);

            // The shovel loses 100 and the hoe 99: the hoe still counts as present and the shovel
            // does not.
            Tool(Assets.Shovel).TakeDurability(100);
            Tool(Assets.Hoe).TakeDurability(99);

            Assert.Equal(new[] { Assets.ShovelCategory, Assets.HoeCategory, Assets.BagCategory }, empty);
            Assert.Equal(new[] { Assets.ShovelCategory }, farmshed.GetMissingTools());
        }

        [Fact]
        public void BuiltFarmshedEnablesItsPlate()
        {
            // The plate belongs to the farmshed built in the scene.
            var plate = _scene.Element<IAgriculturePlateObjectManager>(_scene.Plate);

            Assert.True(plate.CanBeSelected);
            Assert.Same(_scene.FarmshedManager, plate.GetFarmshed());
        }

        [Fact]
        public void ChestRefusingAnItemForWeightMakesTheGoodsStorageNeedToStoreUntilTheChestChanges()
        {
            var goods = _scene.FarmshedManager.GoodsStorageController;
            // These 100 wheat fill the chest to its weight, so the next one is refused.
            _scene.Give(_scene.Chest, Assets.Wheat, 100);
            var beforeRefusal = goods.NeedToStore;

            _scene.Give(_scene.Chest, Assets.Wheat);

            // The refusal sets NeedToStore and leaves the chest at 100.
            Assert.Equal((false, true, 100), (beforeRefusal, goods.NeedToStore, Amount(_scene.Chest, Assets.Wheat)));
            // Removing the wheat changes the chest, which clears NeedToStore.
            _scene.Inventory(_scene.Chest).Remove(Assets.Wheat, string.Empty, 100);
            Assert.False(goods.NeedToStore);
        }

        /// <summary>
        /// Adds the character's WorkplaceAiManager to the farmshed and returns it, so tests can
        /// read its Settler or dismiss it later.
        /// </summary>
        private WorkplaceAiManager Hire(GameObject p_settler)
        {
            var worker = _scene.Element<WorkplaceAiManager>(p_settler);
            _scene.FarmshedManager.SettlersController.AddSettler(worker);
            return worker;
        }

        /// <summary>
        /// The player fertilizes, ploughs and sows the field, in that order, for as many stages as asked.
        /// </summary>
        private void PlayerWorks(GameObject p_field, int p_stages = 3)
        {
            // Each call tops the player up with one fertilizer and one seed, enough for one field.
            Supplied(_scene, 1);
            var steps = new (ItemSchemeSO Tool, ItemSchemeSO Supply)[] { (Assets.Shovel, Assets.Fertilizer), (Assets.Hoe, null), (Assets.Bag, Assets.WheatSeeds) };
            foreach (var (tool, supply) in steps.Take(p_stages))
            {
                Work(_scene, tool, supply, p_field);
            }
        }

        /// <summary>
        /// Builds the instruction or condition through the AI, with the tool category that stage
        /// steps need.
        /// </summary>
        private T Make<T>(ItemCategorySO p_tool = null) where T : class, new()
        {
            return _ai.Create<T>(p_tool);
        }

        /// <summary>
        /// Runs the steps in order, each on the state left by the one before.
        /// </summary>
        private void Run(params Instruction[] p_steps)
        {
            foreach (var step in p_steps)
            {
                _ai.Run(step);
            }
        }

        /// <summary>
        /// The module's instructions or conditions whose type name starts with the prefix, set up as the designer sets them.
        /// </summary>
        private T[] Steps<T>(string p_prefix)
        {
            // Only concrete subclasses from the assembly that holds FarmshedObjectManager are
            // taken.
            return typeof(FarmshedObjectManager).Assembly.GetTypes()
                .Where(p_type => p_type.IsSubclassOf(typeof(T)) && p_type.Name.StartsWith(p_prefix) && !p_type.IsAbstract)
                .Select(p_type => (T)_ai.Create(p_type))
                .ToArray();
        }

        private Condition[] Conditions()
        {
            return Steps<Condition>("Condition");
        }

        private AgricultureStageDefinitionSO Stage(int p_field)
        {
            return _scene.Field(p_field).CurrentController.Definition;
        }

        private int Amount(GameObject p_owner, ItemSchemeSO p_scheme)
        {
            return _scene.Inventory(p_owner).GetItemAmount(p_scheme);
        }

        private ToolItem Tool(ItemSchemeSO p_scheme)
        {
            // Reads the chest's stack for the scheme and casts its item to ToolItem, so the tool
            // must be in the chest.
            return (ToolItem)_scene.Inventory(_scene.Chest).GetStack(p_scheme).Item;
        }

        private float Durability(ItemSchemeSO p_scheme)
        {
            return Tool(p_scheme).Durability;
        }
    }
}
