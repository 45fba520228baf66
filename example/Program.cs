using System;
using System.Linq;
using ElleLia.VF.Agriculture.Logic;
using ElleLia.VF.Agriculture.Presentation;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Settlement.Logic;
using TMPro;
using UnityEngine;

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
            var field = _scene.Fields[0];

            Console.WriteLine("== The player works a field");
            foreach (var tool in new ItemSchemeSO[] { assets.Shovel, assets.Hoe, assets.Bag })
            {
                _scene.Give(_scene.Player, tool);
            }

            _scene.Give(_scene.Player, assets.Fertilizer, 2);
            _scene.Give(_scene.Player, assets.WheatSeeds, 3);
            PrintField(0);
            PrintInventory("Player", _scene.Player);

            _scene.Equip(assets.Shovel);
            _scene.Equip(assets.Fertilizer);
            Work(field, "fertilizes");
            _scene.Equip(assets.Hoe);
            Work(field, "ploughs");
            _scene.Equip(assets.Bag);
            _scene.Equip(assets.WheatSeeds);
            Work(field, "sows");
            _scene.RunClock(120);
            Console.WriteLine("Two hours of game time pass.");
            PrintField(0);
            _scene.Equip(assets.Hoe);
            Work(field, "harvests");
            PrintInventory("Player", _scene.Player);

            Console.WriteLine();
            Console.WriteLine("== The settler works an order");
            var farmshed = _scene.FarmshedManager;
            farmshed.SettlersController.AddSettler(_scene.Element<WorkplaceAiManager>(_scene.Settler));
            Console.WriteLine($"{_scene.Settler.name} hired at the farmshed; fields in its radius: {farmshed.FieldsController.Fields.Count}");
            foreach (var item in new ItemSchemeSO[] { assets.Shovel, assets.Hoe, assets.Bag })
            {
                _scene.Give(_scene.Chest, item);
            }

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
            PrintField(Array.IndexOf(_scene.Fields, orderField));
            ai.Run(ai.Create<InstructionFarmshedGetFieldToPlough>());
            ai.Run(ai.Create<InstructionFarmshedExecuteFieldStage>(assets.HoeCategory));
            ai.Run(ai.Create<InstructionFarmshedUnassignSettler>());
            PrintField(Array.IndexOf(_scene.Fields, orderField));
            ai.Run(ai.Create<InstructionFarmshedGetFieldToSow>());
            ai.Run(ai.Create<InstructionFarmshedGetSeedsFromStorages>());
            ai.Run(ai.Create<InstructionFarmshedExecuteFieldStage>(assets.BagCategory));
            ai.Run(ai.Create<InstructionFarmshedCompleteOrder>());
            PrintField(Array.IndexOf(_scene.Fields, orderField));
            Console.WriteLine($"Orders for wheat: {farmshed.OrdersController.GetOrdersAmount(assets.WheatScheme)}");
            _scene.RunClock(180);
            Console.WriteLine($"Three hours pass; fields to harvest: {ai.Check(ai.Create<ConditionHasFieldsToHarvest>())}");
            ai.Run(ai.Create<InstructionFarmshedSetHarvestSettler>());
            ai.Run(ai.Create<InstructionFarmshedGetFieldToHarvest>());
            ai.Run(ai.Create<InstructionFarmshedHarvestField>(assets.HoeCategory));
            ai.Run(ai.Create<InstructionFarmshedTransferCollectedItemsToWorkplace>());
            PrintField(Array.IndexOf(_scene.Fields, orderField));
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
        }

        private static void Work(GameObject p_field, string p_action)
        {
            var done = _scene.Interact(p_field);
            Console.WriteLine($"The player {p_action} {p_field.name}: {(done ? "done" : "refused")}");
            PrintField(Array.IndexOf(_scene.Fields, p_field));
        }

        private static void PrintField(int p_index)
        {
            var field = _scene.Field(p_index);
            Console.WriteLine($"  {_scene.Fields[p_index].name}: stage {field.CurrentController?.Definition.ElementName}, crop {field.CurrentScheme?.Name ?? "none"}");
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
