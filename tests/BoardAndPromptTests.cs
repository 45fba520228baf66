/*
 * Drives the example scene through its player-facing UI: the radial menu opened by the
 * construction-panel input, the farm board opened by interacting with the plate, and the
 * interaction prompt shown for a selected field or the plate. Each test builds a fresh
 * ExampleScene, fills inventories and equipment, then invokes buttons, input actions or pointer
 * events directly and asserts on the texts, visibility and game state that follow. The private
 * helpers at the end find texts and objects by child or reference name, so the tests depend on
 * those names and on the board's element indices staying fixed.
 */
using System.Linq;
using ElleLia.Core.Input.Logic;
using ElleLia.Core.UI.Data;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Agriculture.Logic;
using ElleLia.VF.Agriculture.Presentation;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Construction.Presentation;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Settlement.Presentation;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

using static Tests.PlayerWork;

namespace Tests
{
    public class BoardAndPromptTests
    {
        /// <summary>
        /// The radial menu's entries are rebuilt each time it opens, from the equipped tool and the
        /// inventory. With no tool equipped it offers the field blueprint, the bag offers seed
        /// entries and the shovel offers fertilizer entries, each tool adding an Exit entry.
        /// </summary>
        [Fact]
        public void RadialMenuOffersSeedsWithBagFertilizerWithShovelAndEquipsThePick()
        {
            var scene = new ExampleScene();
            var assets = scene.Assets;
            var menu = scene.Ui.GetPanel<ConstructionUIController>();
            var toggle = scene.Scene.GetElement<IInputSceneManager>().GameplayInputLayout.ConstructionPanelActivation;
            var player = scene.Element<IAgricultureObjectManager>(scene.Player);
            scene.Give(scene.Player, assets.Bag);
            scene.Give(scene.Player, assets.Shovel);
            scene.Give(scene.Player, assets.WheatSeeds, 2);
            scene.Give(scene.Player, assets.Fertilizer);

            // Each Perform toggles the menu, so the second call closes it before the equipment
            // changes and the next one reopens it with a fresh list.
            toggle.Perform();
            Assert.Equal(new[] { "Fields" }, menu.ShownElements.Select(p_element => p_element.Name));
            toggle.Perform();
            scene.Equip(assets.Bag);
            toggle.Perform();
            Assert.Equal(new[] { "Exit", "Wheat seeds" }, menu.ShownElements.Select(p_element => p_element.Name));

            // Index 1 is the seeds entry after Exit; clicking it returns true, closes the menu and
            // makes those seeds the player's current seeds item.
            Assert.True(menu.Click(menu.ShownElements[1]));
            Assert.False(menu.IsVisible);
            Assert.Equal(assets.WheatSeeds.ElementID.Value, player.SeedsItem.ID.Uint1);

            scene.Equip(assets.Shovel);
            toggle.Perform();
            Assert.Equal(new[] { "Exit", "Compost" }, menu.ShownElements.Select(p_element => p_element.Name));
            toggle.Perform();
            // With the only fertilizer removed, the shovel's menu drops to Exit alone, so entries
            // follow the items actually held.
            scene.Inventory(scene.Player).Remove(assets.Fertilizer, "", 1);
            toggle.Perform();
            Assert.Equal(new[] { "Exit" }, menu.ShownElements.Select(p_element => p_element.Name));
        }

        /// <summary>
        /// Opening the board shows and unlocks the cursor; the UI close input hides the board, ends
        /// the interaction and locks the hidden cursor again.
        /// </summary>
        [Fact]
        public void PlateOpensBoardWithProductionSummaryAndWarehouseCountsAndTheCloseKeyEndsIt()
        {
            var scene = Supplied(new ExampleScene(), 3);
            var assets = scene.Assets;
            // This fourth field joins the two fields the farmshed already has, which is why the
            // board reports 3 fields.
            var extraField = scene.CreateField("Field_4", new Vector3(6, 0, -5), ConstructionState.Placed);
            Sow(scene, assets.Hoe, scene.Fields[0]);
            // The 180 minutes ripen field 0 before the other two are sown, giving 1 ready field
            // and 2 growing ones.
            scene.RunClock(180);
            Sow(scene, assets.Hoe, scene.Fields[1]);
            Sow(scene, assets.Hoe, extraField);
            // Seeds: 1 in the chest plus 3 in the warehouse make the seed amount 4; wheat: 5 plus
            // 2 make the warehouse plant count 7.
            scene.Give(scene.Chest, assets.WheatSeeds);
            scene.Give(scene.Warehouse, assets.WheatSeeds, 3);
            scene.Give(scene.Chest, assets.Wheat, 5);
            scene.Give(scene.Warehouse, assets.Wheat, 2);
            var board = scene.Panels[0];
            var interaction = scene.Element<IInteractionPlayerManager>(scene.Player);

            Assert.True(scene.Interact(scene.Plate));

            Assert.True(scene.Ui.GetPanel<AgricultureBoardUIController>().IsVisible);
            Assert.Equal((true, CursorLockMode.None), (Cursor.visible, Cursor.lockState));
            var production = board.PanelElements[2].RuntimeElements.Single().GetComponent<FarmshedProductionItemUIController>();
            // Order of values: plant name, fields to sow, one field's yield, combined yield (3
            // times 3 for three fields), destroyed, growing, ready and seed amount.
            Assert.Equal(new[] { "Wheat", "0", "3", "9", "0", "2", "1", "4" }, new[]
            {
                Text(production, "plantName"), Text(production.FieldsToSow, "amountText"), Text(production, "singleFieldYield"),
                Text(production, "combinedFieldsYield"), Text(production, "destroyedFields"), Text(production.GrowingFields, "amountText"),
                Text(production.ReadyFields, "amountText"), Text(production, "seedAmount")
            });
            Assert.Equal(new[] { "Fields 3", "Empty 0", "Sowed 3", "Spoiled 0" },
                board.PanelElements[4].RuntimeElements.Select(p_row => $"{Text(p_row, "fieldTypeText")} {Text(p_row, "quantityText")}"));
            var warehouse = board.PanelElements[5].RuntimeElements.Single();
            Assert.Equal(("7", "4"), (Text(warehouse, "plantText"), Text(warehouse, "seedText")));

            // The add and reduce buttons change the farmshed's wheat order count and the shown
            // number together; reducing from 1 returns both to 0.
            production.FieldsToSow.AddButton.onClick.Invoke();
            Assert.Equal("1", Text(production.FieldsToSow, "amountText"));
            Assert.Equal(1, scene.FarmshedManager.OrdersController.GetOrdersAmount(assets.WheatScheme));
            production.FieldsToSow.ReduceButton.onClick.Invoke();
            Assert.Equal("0", Text(production.FieldsToSow, "amountText"));
            Assert.Equal(0, scene.FarmshedManager.OrdersController.GetOrdersAmount(assets.WheatScheme));

            Assert.NotNull(interaction.CurrentInteraction);
            scene.Scene.GetElement<IInputSceneManager>().UiInputLayout.ClosePanel.Perform();
            Assert.False(board.PanelTransform.gameObject.activeSelf);
            Assert.Null(interaction.CurrentInteraction);
            Assert.Equal((false, CursorLockMode.Locked), (Cursor.visible, Cursor.lockState));
        }

        /// <summary>
        /// Panel elements 6, 7 and 8 list settlers with no workplace, settlers working for another
        /// farmshed, and the hired workers; clicking a row moves a settler between them while the
        /// hired count stays within a cap of 2.
        /// </summary>
        [Fact]
        public void BoardBuildingTabHiresUpToTheCapDismissesAndShowsEfficiencyUpgradesAndMissingTools()
        {
            var scene = new ExampleScene();
            // The second farmshed stands far off and is given Settler_2, so that settler starts in
            // the working-elsewhere list.
            var otherFarmshed = scene.CreateFarmshed("Farmshed_2", new Vector3(100, 0, 0), out _, out _);
            var elsewhere = scene.CreateSettler("Settler_2", new Vector3(100, 0, 2));
            scene.CreateSettler("Settler_3", new Vector3(3, 0, 3));
            scene.Element<FarmshedObjectManager>(otherFarmshed).SettlersController.AddSettler(scene.Element<WorkplaceAiManager>(elsewhere));
            var board = scene.Panels[0];
            var header = board.PanelElements[1];
            var tooltip = scene.Ui.Tooltips["Text (Tooltip)"];
            scene.Interact(scene.Plate);

            header.GetReference<AgricultureBoardTabButtonController>("Building_Tab_Button").Button.onClick.Invoke();

            Assert.Equal("Building", header.GetReference<TextMeshProUGUI>("Management_Label").text);
            Assert.Equal((1f, 0f), (header.GetReference<CanvasGroup>("Building_Tab").alpha, header.GetReference<CanvasGroup>("Farmshed_Tab").alpha));
            Assert.Equal("Settler Settler_3 | Settler_2 | ", Workers(board));
            Assert.Equal("0/2", Amount(board));
            Assert.Equal("Work efficiency: 0%", header.GetReference<TextMeshProUGUI>("Work_Efficiency").text);

            // One hired worker raises the shown efficiency from 0% to 70%.
            Worker(board, 6, "Settler").Button.onClick.Invoke();
            Assert.Equal("Work efficiency: 70%", header.GetReference<TextMeshProUGUI>("Work_Efficiency").text);
            Worker(board, 7, "Settler_2").Button.onClick.Invoke();
            // The cap of 2 is already reached, so this click leaves Settler_3 in the free list.
            Worker(board, 6, "Settler_3").Button.onClick.Invoke();
            Assert.Equal("Settler_3 |  | Settler Settler_2", Workers(board));
            Assert.Equal("2/2", Amount(board));
            // Hiring Settler_2 took it away from the other farmshed.
            Assert.Empty(scene.Element<FarmshedObjectManager>(otherFarmshed).SettlersController.Settlers);
            // Clicking a hired worker dismisses it back to the free list and lowers the count to
            // 1/2.
            Worker(board, 8, "Settler").Button.onClick.Invoke();
            Assert.Equal("Settler_3 Settler |  | Settler_2", Workers(board));
            Assert.Equal("1/2", Amount(board));
            Assert.Single(scene.FarmshedManager.SettlersController.Settlers);

            Assert.Equal("Better tools", Text(board.PanelElements[9].RuntimeElements.Single(), "nameText"));
            Assert.False(board.PanelElements[9].GetReference<TextMeshProUGUI>("Empty_List_Text").enabled);

            Assert.Equal(3, board.PanelElements[10].RuntimeElements.Count);
            // The tooltip is placed at Input.mousePosition, so the mouse is set before the hover
            // event.
            Input.mousePosition = new Vector3(4, 2, 0);
            board.PanelElements[10].RuntimeElements[0].GetComponent<WorkplaceBoardMissingToolReferences>().OnPointerEnter(new PointerEventData());
            Assert.True(tooltip.IsVisible);
            Assert.Equal(new Vector3(4, 2, 0), tooltip.TooltipReferences.transform.position);
            Assert.Equal("Missing tool: Shovels", tooltip.TooltipReferences.Texts["Text"].text);

            var navigation = board.PanelElements[3];
            var scrollbar = navigation.GetReference<Scrollbar>("Workers_Scrollbar");
            // The arrows step the scrollbar by 0.1 and clamp to 0 and 1: down from 0 stays at 0,
            // up from 0.95 stops at 1.
            navigation.GetReference<Button>("Down_Navigation_Arrow").onClick.Invoke();
            Assert.Equal(0f, scrollbar.value);
            navigation.GetReference<Button>("Up_Navigation_Arrow").onClick.Invoke();
            Assert.Equal(0.1f, scrollbar.value);
            scrollbar.value = 0.95f;
            navigation.GetReference<Button>("Up_Navigation_Arrow").onClick.Invoke();
            Assert.Equal(1f, scrollbar.value);

            // With a hoe now in the chest, the missing-tool list read after the order click holds
            // 2 entries instead of 3.
            scene.Give(scene.Chest, scene.Assets.Hoe);
            header.GetReference<AgricultureBoardTabButtonController>("Farmshed_Tab_Button").Button.onClick.Invoke();
            Assert.Equal((0f, 1f), (header.GetReference<CanvasGroup>("Building_Tab").alpha, header.GetReference<CanvasGroup>("Farmshed_Tab").alpha));
            board.PanelElements[2].RuntimeElements[0].GetComponent<FarmshedProductionItemUIController>().FieldsToSow.AddButton.onClick.Invoke();
            Assert.Equal(2, board.PanelElements[10].RuntimeElements.Count);
        }

        /// <summary>
        /// The prompt's parts follow the selection, the equipped tool and the field's stage: a
        /// requirement when no usable tool is held, a nested action with a needed item for stages
        /// that use one, a plain action for ploughing, and the crop result once sown.
        /// </summary>
        [Fact]
        public void PromptsShowNameRequirementActionNeededItemAndCrop()
        {
            var scene = new ExampleScene();
            var assets = scene.Assets;
            scene.Give(scene.Player, assets.Shovel, assets.Hoe, assets.Bag);

            scene.Give(scene.Player, assets.Fertilizer);
            scene.Give(scene.Player, assets.WheatSeeds, 2);
            var prompt = scene.Panels[1].PanelElements[0];

            // With no tool equipped, the field shows only the tool category it requires, here the
            // shovel.
            scene.Select(scene.Fields[0]);
            Assert.Equal(new[] { "Field", "Requires: ", "Shovels" },
                Texts(prompt, "Interaction_Name", "Interaction_Requirement_Text", "Interaction_Tool_Name"));
            Assert.Equal(assets.ShovelCategory.Icon, prompt.GetReference<Image>("Required_Tool").sprite);
            Assert.Equal("Interaction_Requirement", Shown(prompt));

            scene.Equip(assets.Shovel);
            // The shovel is equipped but no fertilizer is picked, so the needed-item area shows
            // its empty content and a hint to choose one in the radial menu.
            Assert.Equal(new[] { "Fertilize", "[E]", "Select fertilizer", "Radial Menu" },
                Texts(prompt, "Nested_Interaction_Action_Text", "Nested_Interaction_Action_Bind", "NeededItem_Select_Info", "Needed_Item_Input"));
            Assert.Equal("Needed_Item Empty_Needed_Item_Content Fertilizer_Icon", Shown(prompt));

            scene.Equip(assets.Fertilizer);
            scene.Interact(scene.Fields[0]);
            scene.Equip(assets.Hoe);
            Assert.Equal(new[] { "Plough", "[E]" }, Texts(prompt, "Interaction_Action_Text", "Interaction_Action_Bind"));
            Assert.Equal("Interaction_Action Nested_Interaction_Action", Shown(prompt));
            scene.Interact(scene.Fields[0]);
            scene.Equip(assets.Bag);
            scene.Equip(assets.WheatSeeds);
            // (2/1) reads as 2 seeds held against 1 needed.
            Assert.Equal(new[] { "Sow", "Wheat seeds", "(2/1)" },
                Texts(prompt, "Nested_Interaction_Action_Text", "Needed_Item_Name", "Needed_Item_Label"));
            Assert.Equal(assets.WheatSeeds.Data.Icon, prompt.GetReference<Image>("Needed_Item_Icon").sprite);
            Assert.Equal("Nested_Interaction_Action Needed_Item Needed_Item_Icon Needed_Item_Content", Shown(prompt));

            scene.Interact(scene.Fields[0]);
            Assert.Equal("Wheat", Texts(prompt, "Interaction_Name").Single());
            Assert.Equal(assets.WheatScheme.Icon, prompt.GetReference<Image>("Result_Item_Icon").sprite);
            Assert.Equal("Result_Item Interaction_Requirement", Shown(prompt));

            // The plate uses another prompt element, index 1, with its own name, key and action
            // texts.
            scene.Select(scene.Plate);
            Assert.Equal(new[] { "Farm board", "[E]", "Open the farm board" },
                Texts(scene.Panels[1].PanelElements[1], "Object Name", "Input Text", "Action Text"));
        }

        /// <summary>
        /// Inactive children are searched too, and First throws when no text has that name, so a
        /// renamed object fails the test at once.
        /// </summary>
        private static string Text(Component p_ui, string p_name)
        {
            return p_ui.GetComponentsInChildren<TextMeshProUGUI>(true).First(p_text => p_text.name == p_name).text;
        }

        /// <summary>
        /// Texts come back in the order the names are given, ready to compare with an expected
        /// array.
        /// </summary>
        private static string[] Texts(UiElement p_element, params string[] p_names)
        {
            return p_names.Select(p_name => p_element.GetReference<TextMeshProUGUI>(p_name).text).ToArray();
        }

        /// <summary>
        /// Parts after index 4 sit inside Needed_Item, and activeSelf ignores parents, so they
        /// count only while Needed_Item itself is active; an active Needed_Item_Icon under an
        /// inactive Needed_Item is left out. The fixed list order sets the order of names in the
        /// result.
        /// </summary>
        private static string Shown(UiElement p_prompt)
        {
            var parts = new[] { "Result_Item", "Interaction_Requirement", "Interaction_Action", "Nested_Interaction_Action", "Needed_Item",
                "Needed_Item_Icon", "Empty_Needed_Item_Content", "Needed_Item_Content", "Fertilizer_Icon", "Seeds_Icon" };
            bool Active(string p_part) => p_prompt.GetReference<Component>(p_part).gameObject.activeSelf;
            return string.Join(" ", parts.Where((p_part, p_index) => Active(p_part) && (p_index < 5 || Active("Needed_Item"))));
        }

        /// <summary>
        /// Single throws unless exactly one row of list p_list has that name, so a settler in the
        /// wrong list fails here.
        /// </summary>
        private static WorkerBoardSettlerReferences Worker(PanelReferences p_board, int p_list, string p_name)
        {
            return p_board.PanelElements[p_list].RuntimeElements.Select(p_row => p_row.GetComponent<WorkerBoardSettlerReferences>())
                .Single(p_row => p_row.Name.text == p_name);
        }

        /// <summary>
        /// Names in each of lists 6, 7 and 8 are joined with spaces and the lists with " | "; an
        /// empty list gives an empty string, hence the double space in "Settler_3 |  | ...".
        /// </summary>
        private static string Workers(PanelReferences p_board)
        {
            return string.Join(" | ", new[] { 6, 7, 8 }.Select(p_list => string.Join(" ", p_board.PanelElements[p_list].RuntimeElements
                .Select(p_row => p_row.GetComponent<WorkerBoardSettlerReferences>().Name.text))));
        }

        /// <summary>
        /// The hired count and cap, such as "1/2", are shown on element 8, the hired list.
        /// </summary>
        private static string Amount(PanelReferences p_board) => p_board.PanelElements[8].GetReference<TextMeshProUGUI>("Amount").text;
    }
}
