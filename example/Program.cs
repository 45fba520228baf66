using System;
using System.Linq;
using ElleLia.Core.Input.Logic;
using ElleLia.VF.Achievements.Logic;
using ElleLia.VF.Agriculture.Logic;
using ElleLia.VF.Agriculture.Presentation;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Settlement.Logic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Starts the module in the example scene and plays a short session, printing what the module did.
    /// </summary>
    internal static class Program
    {
        private static ExampleScene _scene;

        private static void Main()
        {
            UnityEngine.Random.InitState(7);
            _scene = new ExampleScene();
            var assets = _scene.Assets;
            foreach (var quest in assets.Quests)
            {
                quest.Initialize(_scene.Project.Player);
                quest.Enable(_scene.Project.Player);
            }

            var achievement = assets.HarvestAchievement.CreateController(new AchievementControllerArgs(_scene.Scene));
            achievement.Initialize();
            achievement.AttachEvents();

            Console.WriteLine("== The player places and works a field");
            var field = _scene.CreateField("Field_4", new Vector3(9, 0, 1), ConstructionState.Placing);
            _scene.Element<ConstructionPlayerManager>(_scene.Player).TickPlacing(new Vector3(8, 0, 1));
            _scene.Element<Construction>(field).State = ConstructionState.Placed;
            Console.WriteLine($"The player places {field.name} beside {_scene.Fields[0].name}: at {field.transform.position}");
            _scene.Give(_scene.Player, assets.Shovel, assets.Hoe, assets.Bag);

            _scene.Give(_scene.Player, assets.Fertilizer, 2);
            _scene.Give(_scene.Player, assets.WheatSeeds, 3);
            _scene.Give(_scene.Player, assets.BarleySeeds);
            PrintField(field);
            PrintInventory("Player", _scene.Player);

            Sow(field, assets.WheatSeeds);
            _scene.RunClock(120);
            Console.WriteLine("Two hours of game time pass.");
            PrintField(field);
            _scene.Equip(assets.Hoe);
            Work(field, "harvests");
            PrintInventory("Player", _scene.Player);
            foreach (var quest in assets.Quests)
            {
                Console.WriteLine($"  Quest: {quest.GetObjectiveText()}");
            }

            Console.WriteLine($"  Harvest achievement unlocked: {achievement.IsUnlocked}");

            Console.WriteLine();
            Console.WriteLine("== The settler works an order");
            var farmshed = _scene.FarmshedManager;
            farmshed.SettlersController.AddSettler(_scene.Element<WorkplaceAiManager>(_scene.Settler));
            Console.WriteLine($"{_scene.Settler.name} hired at the farmshed; fields in its radius: {farmshed.FieldsController.Fields.Count}");
            _scene.Give(_scene.Chest, assets.Shovel, assets.Hoe, assets.Bag);

            _scene.Give(_scene.Chest, assets.Fertilizer, 2);
            _scene.Give(_scene.Warehouse, assets.WheatSeeds, 2);
            farmshed.OrdersController.AddOrder(assets.WheatScheme);
            Console.WriteLine($"Orders for wheat: {farmshed.OrdersController.GetOrdersAmount(assets.WheatScheme)}");

            var ai = new ExampleSettlerAi(_scene.Settler);
            ai.Run(ai.Create<InstructionFarmshedUpdateInformation>());
            Console.WriteLine($"Has fields to sow: {ai.Variables.Get("hasFieldsToSow")}");
            ai.Run(ai.Create<InstructionFarmshedGetFieldToFertilize>());
            var orderField = ai.Field;
            Console.WriteLine($"Order resolved on {orderField.name}");
            ai.Run(ai.Create<InstructionGetFertilizerFromStorages>());
            ai.Run(ai.Create<InstructionFarmshedExecuteFieldStage>(assets.ShovelCategory));
            ai.Run(ai.Create<InstructionFarmshedUnassignSettler>());
            PrintField(orderField);
            ai.Run(ai.Create<InstructionFarmshedGetFieldToPlough>());
            ai.Run(ai.Create<InstructionFarmshedExecuteFieldStage>(assets.HoeCategory));
            ai.Run(ai.Create<InstructionFarmshedUnassignSettler>());
            PrintField(orderField);
            ai.Run(ai.Create<InstructionFarmshedGetFieldToSow>());
            ai.Run(ai.Create<InstructionFarmshedGetSeedsFromStorages>());
            ai.Run(ai.Create<InstructionFarmshedExecuteFieldStage>(assets.BagCategory));
            ai.Run(ai.Create<InstructionFarmshedCompleteOrder>());
            PrintField(orderField);
            Console.WriteLine($"Orders for wheat: {farmshed.OrdersController.GetOrdersAmount(assets.WheatScheme)}");
            _scene.RunClock(180);
            Console.WriteLine($"Three hours pass; fields to harvest: {ai.Check(ai.Create<ConditionHasFieldsToHarvest>())}");
            ai.Run(ai.Create<InstructionFarmshedSetHarvestSettler>());
            ai.Run(ai.Create<InstructionFarmshedGetFieldToHarvest>());
            ai.Run(ai.Create<InstructionFarmshedHarvestField>(assets.HoeCategory));
            ai.Run(ai.Create<InstructionFarmshedTransferCollectedItemsToWorkplace>());
            PrintField(orderField);
            PrintInventory("Farmshed chest", _scene.Chest);
            Console.WriteLine($"{_scene.Settler.name}'s farming level: {_scene.Element<ISettlerAiManager>(_scene.Settler).Attributes.GetAttributeLevel(assets.Farming)}");

            Console.WriteLine();
            Console.WriteLine("== The farm board");
            _scene.Select(_scene.Plate);
            Console.WriteLine($"Prompt on the plate: {Texts(_scene.Panels[1].PanelElements[1].gameObject)}");
            _scene.Interact(_scene.Plate);
            var board = _scene.Panels[0];
            foreach (var (list, index) in new[] { ("Production", 2), ("Summary", 4), ("Warehouse", 5) })
            {
                foreach (var row in board.PanelElements[index].RuntimeElements)
                {
                    Console.WriteLine($"  {list}: {Texts(row.gameObject)}");
                }
            }

            board.PanelElements[2].RuntimeElements[0].GetComponent<FarmshedProductionItemUIController>().FieldsToSow.AddButton.onClick.Invoke();
            Console.WriteLine($"The player orders a wheat field on the board; orders for wheat: {farmshed.OrdersController.GetOrdersAmount(assets.WheatScheme)}");

            Console.WriteLine();
            Console.WriteLine("== Save and load");
            Sow(field, assets.BarleySeeds);
            var loaded = new ExampleScene();
            var loadedFields = loaded.Load(_scene, field);
            _scene = loaded;
            Console.WriteLine("The scene is saved and its data loaded into a new scene.");
            foreach (var loadedField in loaded.Fields.Concat(loadedFields))
            {
                PrintField(loadedField);
            }

            var settlers = loaded.FarmshedManager.SettlersController.Settlers.Select(p_worker => p_worker.Container.GameObject.name);
            var orders = loaded.FarmshedManager.OrdersController.Orders.Select(p_order => p_order.Scheme.Name);
            Console.WriteLine($"  Farmshed settlers: {string.Join(", ", settlers)}; orders: {string.Join(", ", orders)}");
        }

        private static void Sow(GameObject p_field, ItemSchemeSO p_seeds)
        {
            _scene.Equip(_scene.Assets.Shovel);
            Pick(_scene.Assets.Fertilizer);
            Work(p_field, "fertilizes");
            _scene.Equip(_scene.Assets.Hoe);
            Work(p_field, "ploughs");
            _scene.Equip(_scene.Assets.Bag);
            Pick(p_seeds);
            Work(p_field, "sows");
        }

        /// <summary>
        /// The player opens the radial menu with its input and presses the button of the item's entry.
        /// </summary>
        private static void Pick(ItemSchemeSO p_item)
        {
            _scene.Scene.GetElement<IInputSceneManager>().GameplayInputLayout.ConstructionPanelActivation.Perform();
            var entries = _scene.Panels[2].PanelElements[0].RuntimeElements;
            Console.WriteLine($"Radial menu: {string.Join(", ", entries.Select(p_entry => p_entry.GetComponentInChildren<TextMeshProUGUI>(true).text))}");
            var name = _scene.Inventory(_scene.Player).GetStack(p_item).Item.Name;
            entries.First(p_entry => p_entry.GetComponentInChildren<TextMeshProUGUI>(true).text == name).GetComponentInChildren<Button>(true).onClick.Invoke();
        }

        private static void Work(GameObject p_field, string p_action)
        {
            var done = _scene.Interact(p_field);
            Console.WriteLine($"The player {p_action} {p_field.name}: {(done ? "done" : "refused")}");
            PrintField(p_field);
        }

        private static void PrintField(GameObject p_field)
        {
            var field = _scene.Element<AgricultureInteractableManager>(p_field);
            Console.WriteLine($"  {p_field.name}: stage {field.CurrentController?.Definition.ElementName}, crop {field.CurrentScheme?.Name ?? "none"}");
        }

        private static string Texts(GameObject p_ui)
        {
            return string.Join(", ", p_ui.GetComponentsInChildren<TextMeshProUGUI>().Select(p_text => $"{p_text.name} \"{p_text.text}\""));
        }

        private static void PrintInventory(string p_owner, GameObject p_gameObject)
        {
            var stacks = _scene.Inventory(p_gameObject).Stacks.Select(p_stack => $"{p_stack.Item.Name} x{p_stack.Amount}");
            Console.WriteLine($"  {p_owner}'s inventory: {string.Join(", ", stacks)}");
        }
    }
}
