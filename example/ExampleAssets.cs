/*
 * Builds in memory every asset a farming scene needs: item categories, items, the chain of
 * agriculture stages, per-crop configs, scene configs, databases, UI schemes and quests. The
 * static constructor registers the string tables that the LocalizedStrings made here point into.
 * Field initializers run before the constructor body, so the categories, slots, stage definitions
 * and inputs already exist when the constructor chains them into items, stages and configs. The
 * instance helpers Tool, Material and Stage read those fields, so they are only called from the
 * constructor. ExampleScene then passes the databases and configs to its containers and managers.
 */
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Animator.Data;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Input.Data;
using ElleLia.Core.Quests.Logic;
using ElleLia.Core.Save.Data;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Agriculture.Logic;
using ElleLia.VF.Agriculture.Presentation;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Construction.Presentation;
using ElleLia.VF.DateTime.Data;
using ElleLia.VF.Interaction.Data;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Interaction.Presentation;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Data;
using ElleLia.VF.LargeResources.Data;
using ElleLia.VF.Production.Data;
using ElleLia.VF.Settlement.Data;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Tutorial.Notes.Logic;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization.Tables;
using UnityEngine.VFX;
using static Example.Serialized;

namespace Example
{
    /// <summary>
    /// The assets the scene loads: one wheat crop with its items, stages and configs, the databases and the
    /// string tables. Art is blank.
    /// </summary>
    internal class ExampleAssets
    {

        /// <summary>
        /// Each category gets a sprite named after it and a localized name from the Items table.
        /// The second argument must be a key that LoadStringTables adds to Items, such as "hoes".
        /// </summary>
        public readonly ItemCategorySO HoeCategory = Category("Hoes", "hoes");
        public readonly ItemCategorySO ShovelCategory = Category("Shovels", "shovels");
        public readonly ItemCategorySO BagCategory = Category("Bags", "bags");
        public readonly ItemCategorySO FertilizerCategory = Category("Fertilizers", "fertilizers");
        public readonly ItemCategorySO SeedCategory = Category("Seeds", "seeds");
        public readonly ItemCategorySO CropCategory = Category("Crops", "crops");

        /// <summary>
        /// The constructor equips tools and the bag into Hands, and fertilizer and seeds into
        /// Pouch. The player in ExampleScene gets both slots, with HandBone bound to its hand
        /// transform.
        /// </summary>
        public readonly EquipmentSlotDefinitionSO HandsSlot = Asset<EquipmentSlotDefinitionSO>("Hands");
        public readonly EquipmentSlotDefinitionSO PouchSlot = Asset<EquipmentSlotDefinitionSO>("Pouch");
        public readonly EquipmentBoneDefinitionSO HandBone = Asset<EquipmentBoneDefinitionSO>("Right_Hand");

        public readonly ToolSchemeSO Hoe;
        public readonly ToolSchemeSO IronHoe;
        public readonly ToolSchemeSO Shovel;
        public readonly BagSchemeSO Bag;
        public readonly ItemSchemeSO Fertilizer;
        public readonly SeedItemSchemeSO WheatSeeds;
        public readonly MaterialSchemeSO Wheat;
        public readonly MaterialSchemeSO Straw;
        public readonly MaterialSchemeSO PlantWaste;
        public readonly SeedItemSchemeSO BarleySeeds;
        public readonly MaterialSchemeSO Barley;

        /// <summary>
        /// These initializers create the stage definitions empty; the constructor sets each stage's
        /// id, success and failure stage. Success runs Empty, Fertillized, Ploughed, Sowed,
        /// Growing, Growth and then back to Fertillized.
        /// </summary>
        public readonly AgricultureEmptyStageDefinitionSO EmptyStage = Asset<AgricultureEmptyStageDefinitionSO>("Empty_Stage");
        public readonly AgricultureFertillizedStageDefinitionSO FertillizedStage = Asset<AgricultureFertillizedStageDefinitionSO>("Fertillized_Stage");
        public readonly AgriculturePloughedStageDefinitionSO PloughedStage = Asset<AgriculturePloughedStageDefinitionSO>("Ploughed_Stage");
        public readonly AgricultureSowedStageDefinitionSO SowedStage = Asset<AgricultureSowedStageDefinitionSO>("Sowed_Stage");
        public readonly AgricultureGrowingStageDefinitionSO GrowingStage = Asset<AgricultureGrowingStageDefinitionSO>("Growing_Stage");
        public readonly AgricultureGrowthStageDefinitionSO GrowthStage = Asset<AgricultureGrowthStageDefinitionSO>("Growth_Stage");
        public readonly AgricultureSpoiledStageDefinitionSO SpoiledStage = Asset<AgricultureSpoiledStageDefinitionSO>("Spoiled_Stage");

        public readonly AgricultureGrowingStageConfigSO WheatGrowing;
        public readonly AgricultureGrowthStageConfigSO WheatGrowth;
        public readonly AgricultureSchemeSO WheatScheme;
        public readonly AgricultureSchemeSO BarleyScheme;

        public readonly TutorialNoteSO SeedsRadialNote = Asset<TutorialNoteSO>("Seeds_Radial_Note");
        public readonly AgricultureSceneConfigSO SceneConfig;
        public readonly AgricultureSceneInstaller SceneInstaller;
        public readonly WorkSceneConfigSO WorkConfig;
        public readonly ConstructionSceneConfigSO ConstructionConfig;
        /// <summary>
        /// The settler in ExampleScene starts with 25 points of this attribute. It is also the
        /// attribute of both professions defined in the constructor.
        /// </summary>
        public readonly SettlerAttributeDefinitionSO Farming = Asset<SettlerAttributeDefinitionSO>("Farming").With("_pointsPerLevel", 10f);
        public readonly SettlerProfessionDefinitionSO Farmer;
        public readonly SettlersSceneConfigSO SettlersConfig;
        public readonly FarmshedConfigSO FarmshedConfig;
        /// <summary>
        /// ExampleScene attaches this upgrade to the farmshed's construction site as the "Better
        /// tools" stage element.
        /// </summary>
        public readonly EfficiencyUpgradeDefinitionSO EfficiencyUpgrade = Asset<EfficiencyUpgradeDefinitionSO>("Better_Tools").With("_efficiencyModifier", 0.25f);
        public readonly ConstructionBlueprintSO FieldBlueprint = Asset<ConstructionBlueprintSO>("Field_Blueprint").With("_name", "Field");
        public readonly ConstructionBlueprintSO FarmshedBlueprint = Asset<ConstructionBlueprintSO>("Farmshed_Blueprint").With("_name", "Farmshed");

        public readonly AnimationActionSO UseToolAnimation = Asset<AnimationActionSO>("Use_Tool");
        public readonly AnimationEventDefinitionSO ActionEvent = Asset<AnimationEventDefinitionSO>("Action").With("_name", "Action");
        public readonly AnimationEventDefinitionSO SowStartEvent = Asset<AnimationEventDefinitionSO>("Sow_Start").With("_name", "SowStart");
        public readonly AnimationEventDefinitionSO SowEndEvent = Asset<AnimationEventDefinitionSO>("Sow_End").With("_name", "SowEnd");
        /// <summary>
        /// This GameObject is created in the active scene as soon as an ExampleAssets is
        /// constructed. The player's agriculture data uses it as the seeds VFX prefab.
        /// </summary>
        public readonly VisualEffect SeedsVfxPrefab = new GameObject("Seeds_Vfx").AddComponent<VisualEffect>();

        /// <summary>
        /// Every interaction definition lists only InteractInput. ExampleScene passes
        /// RadialMenuInput to the gameplay input layout and ClosePanelInput to the UI layout.
        /// </summary>
        public readonly InputActionDefinitionSO InteractInput = Input("Interact", "E");
        public readonly InputActionDefinitionSO RadialMenuInput = Input("Radial Menu", "Q");
        public readonly InputActionDefinitionSO ClosePanelInput = Input("Close", "Esc");
        public readonly InteractionSceneConfigSO InteractionConfig;

        public readonly ItemsDatabaseSO ItemsDatabase;
        public readonly AgricultureStagesDatabaseSO StagesDatabase;
        public readonly AgricultureSchemesDatabaseSO SchemesDatabase;
        public readonly InteractionsDatabaseSO InteractionsDatabase;
        public readonly LargeResourcesDatabaseSO LargeResourcesDatabase = Asset<LargeResourcesDatabaseSO>("Large_Resources");
        public readonly SaveElementsDatabaseSO SaveDatabase;

        public readonly AgricultureBoardUISchemeSO BoardScheme;
        public readonly InteractionUISchemeSO PromptScheme;
        public readonly ConstructionUISchemeSO ConstructionMenuScheme;
        public readonly HarvestCropsAchievementSchemeSO HarvestAchievement;
        /// <summary>
        /// Filled in the constructor with four quest nodes; only the sow and harvest nodes are
        /// bound to a crop scheme.
        /// </summary>
        public readonly QuestNode[] Quests;

        /// <summary>
        /// Runs once per type, before the first instance is made, so constructing several
        /// ExampleAssets does not add the string tables again.
        /// </summary>
        static ExampleAssets()
        {
            LoadStringTables();
        }

        public ExampleAssets()
        {
            // Both hoes share HoeCategory and differ only by tier. SceneConfig keys its hoe
            // multipliers and additional product chances by that tier. Tool builds the
            // localization key from the lowercased name, so "Iron_Hoe" reads the Items entry
            // "iron_hoe".
            Hoe = Tool("Hoe", 0x00010001u, HoeCategory, ToolData.Tier.Tier1);
            IronHoe = Tool("Iron_Hoe", 0x00010002u, HoeCategory, ToolData.Tier.Tier2);
            Shovel = Tool("Shovel", 0x00010003u, ShovelCategory, ToolData.Tier.Tier1);
            // The bag is built inline because it is a BagSchemeSO. Its data is still a ToolData,
            // equipped into Hands, but no tier is set on it.
            Bag = Asset<BagSchemeSO>("Bag").With("_elementID", (UintID)0x00010004u)
                .With("_data", Data(new ToolData(), "bag", BagCategory).With("_equippableData", Equippable(HandsSlot)));
            // The field is typed ItemSchemeSO, but the asset is a FertilizerSchemeSO. Its data
            // goes under "_fertilizerData" instead of "_data" and carries a growing speed modifier
            // of 1.2.
            Fertilizer = Asset<FertilizerSchemeSO>("Fertilizer").With("_elementID", (UintID)0x00010005u)
                .With("_fertilizerData", Data(new FertilizerData(), "fertilizer", FertilizerCategory)
                    .With("_growingSpeedModifier", 1.2f).With("_equippableData", Equippable(PouchSlot)));
            WheatSeeds = Asset<SeedItemSchemeSO>("Wheat_Seeds").With("_elementID", (UintID)0x00010006u)
                .With("_data", Data(new SeedData(), "wheat_seeds", SeedCategory).With("_equippableData", Equippable(PouchSlot)));
            // Material puts every crop product in CropCategory with a weight of 1.
            Wheat = Material("Wheat", 0x00010007u, "wheat");
            Straw = Material("Straw", 0x00010008u, "straw");
            PlantWaste = Material("Plant_Waste", 0x00010009u, "plant_waste");
            BarleySeeds = Asset<SeedItemSchemeSO>("Barley_Seeds").With("_elementID", (UintID)0x0001000Au)
                .With("_data", Data(new SeedData(), "barley_seeds", SeedCategory).With("_equippableData", Equippable(PouchSlot)));
            Barley = Material("Barley", 0x0001000Bu, "barley");

            // DefaultDecal is a get-only property, so it can only be set here. ExampleScene gives
            // this material to every stage decal projector it creates.
            DefaultDecal = new Material { name = "Soil" };
            // Empty gets only an id and a success stage. It has no tool, failure stage or
            // requirement text, unlike the stages set through Stage.
            EmptyStage.With("_elementID", (UintID)0x00020001u).With("_successStage", FertillizedStage);
            // Fertillized moves on to Ploughed with a shovel, costing 1 durability. Its
            // notification asks the player to equip a fertilizer.
            Stage(FertillizedStage, 0x00020002u, PloughedStage, null, ShovelCategory, 1, "requires_shovel")
                .With("_decalMaterial", new Material { name = "Fertilized" })
                .With("_equipFertilizerNotification", Text("Agriculture", "equip_fertilizer"));
            // Ploughed moves on to Sowed with a hoe, at 2 durability, the highest cost in the
            // chain.
            Stage(PloughedStage, 0x00020003u, SowedStage, null, HoeCategory, 2, "requires_hoe")
                .With("_decalMaterial", new Material { name = "Ploughed" });
            // Sowed moves on to Growing with the bag, which loses no durability.
            Stage(SowedStage, 0x00020004u, GrowingStage, null, BagCategory, 0, "requires_bag")
                .With("_decalMaterial", new Material { name = "Sowed" });
            // Growing reaches Growth on success and returns to Fertillized on failure; a shovel
            // works this stage.
            Stage(GrowingStage, 0x00020005u, GrowthStage, FertillizedStage, ShovelCategory, 1, "requires_shovel")
                .With("_decalMaterial", new Material { name = "Seeds" });
            // Growth returns to Fertillized on success and falls to Spoiled on failure. It and
            // Spoiled get no decal material here, and ExampleScene marks Growing, Growth and
            // Spoiled as non-decal stages.
            Stage(GrowthStage, 0x00020006u, FertillizedStage, SpoiledStage, HoeCategory, 1, "requires_hoe");
            // Spoiled returns to Fertillized when cleared with a shovel.
            Stage(SpoiledStage, 0x00020007u, FertillizedStage, null, ShovelCategory, 1, "requires_shovel");

            // Both crop schemes share this Growing config: it takes 2 hours and has two grow-stage
            // prefabs. Destroying the field at grow stage 0 yields nothing, and at stage 1 it
            // yields 1 straw.
            WheatGrowing = Asset<AgricultureGrowingStageConfigSO>("Wheat_Growing")
                .With("_timeToGrow", Serialized.New<TimeReference>().With("_hours", 2))
                .With("_growStagesPrefabs", new[] { new GameObject("Wheat_Sprout"), new GameObject("Wheat_Young") })
                .With("_itemsToAddAfterDestroyingStage0", new ItemReference[0])
                .With("_itemsToAddAfterDestroyingStage1", new[] { Reference(Straw, 1) });
            // A ripe wheat field yields 3 wheat plus 2 straw of additional loot, and spoils after
            // 1 day.
            WheatGrowth = Asset<AgricultureGrowthStageConfigSO>("Wheat_Growth")
                .With("_growthPrefab", new GameObject("Wheat_Ripe"))
                .With("_cropsReference", Reference(Wheat, 3))
                .With("_additionalLoot", new[] { Reference(Straw, 2) })
                .With("_spoilTime", Serialized.New<TimeReference>().With("_days", 1));
            // These configs are local because no other code reads them. wheatSpoiled is reused by
            // the barley scheme.
            var wheatSown = Asset<AgricultureSownStageConfigSO>("Wheat_Sown").With("_decalMaterial", new Material { name = "Wheat_Sown" });
            var wheatSpoiled = Asset<AgricultureSpoiledStageConfigSO>("Wheat_Spoiled")
                .With("_spoiledPrefab", new GameObject("Wheat_Rotten"))
                .With("_plantWasteReference", Reference(PlantWaste, 2));
            // Only Sowed, Growing, Growth and Spoiled have per-crop configs, each paired with its
            // stage definition in _stagesConfigs. The earlier stages behave the same for every
            // crop. Wheat can be planted in Spring and Summer.
            WheatScheme = Asset<AgricultureSchemeSO>("Wheat_Scheme").With("_elementID", (UintID)0x00030001u)
                .With("_name", Text("Agriculture", "wheat")).With("_icon", new Sprite { name = "Wheat_Icon" })
                .With("_plantScheme", Wheat).With("_seedScheme", WheatSeeds).With("_plantSeasons", new[] { Season.Spring, Season.Summer })
                .With("_stagesConfigs", new[]
                {
                    Tuple(SowedStage, wheatSown), Tuple(GrowingStage, WheatGrowing), Tuple(GrowthStage, WheatGrowth),
                    Tuple(SpoiledStage, wheatSpoiled)
                });
            // Barley reuses WheatGrowing and wheatSpoiled. It has its own sown decal and its own
            // growth config, yielding 3 barley and 2 straw, and can be planted only in Spring.
            BarleyScheme = Asset<AgricultureSchemeSO>("Barley_Scheme").With("_elementID", (UintID)0x00030002u)
                .With("_name", Text("Agriculture", "barley")).With("_icon", new Sprite { name = "Barley_Icon" })
                .With("_plantScheme", Barley).With("_seedScheme", BarleySeeds).With("_plantSeasons", new[] { Season.Spring })
                .With("_stagesConfigs", new[]
                {
                    Tuple(SowedStage, Asset<AgricultureSownStageConfigSO>("Barley_Sown").With("_decalMaterial", new Material { name = "Barley_Sown" })),
                    Tuple(GrowingStage, WheatGrowing), Tuple(SpoiledStage, wheatSpoiled),
                    Tuple(GrowthStage, Asset<AgricultureGrowthStageConfigSO>("Barley_Growth").With("_growthPrefab", new GameObject("Barley_Ripe"))
                        .With("_cropsReference", Reference(Barley, 3)).With("_additionalLoot", new[] { Reference(Straw, 2) })
                        .With("_spoilTime", Serialized.New<TimeReference>().With("_days", 1)))
                });

            // ExampleScene places the farmshed at the origin and fields at distances 6, about 7.8
            // (from √(36+25)) and 40. With a radius of 15, the first two fall inside and the third
            // outside. Tier1 hoes keep the default grow multiplier, while Tier2 hoes get 1.5. The
            // chance lists hold one value for Tier1 (0.1) and two values for Tier2 (0.3, 0.2).
            SceneConfig = Asset<AgricultureSceneConfigSO>("Agriculture_Scene_Config")
                .With("_farmshedFieldsRadius", 15f)
                .With("_fertilizerItemCategory", FertilizerCategory)
                .With("_seedItemCategory", SeedCategory)
                .With("_hoeTierMultipliers", new List<AgricultureHoeTierMultiplier>
                {
                    new AgricultureHoeTierMultiplier(ToolData.Tier.Tier1),
                    new AgricultureHoeTierMultiplier(ToolData.Tier.Tier2).With("_growMultiplier", 1.5f)
                })
                .With("_selectFertilizerText", Text("Agriculture", "select_fertilizer"))
                .With("_selectSeedsText", Text("Agriculture", "select_seeds"))
                .With("_additionalProductChances", new List<AgricultureShoeTierAdditionalProductChance>
                {
                    new AgricultureShoeTierAdditionalProductChance(ToolData.Tier.Tier1).With("_chanceForAdditionalProduct", new List<float> { 0.1f }),
                    new AgricultureShoeTierAdditionalProductChance(ToolData.Tier.Tier2).With("_chanceForAdditionalProduct", new List<float> { 0.3f, 0.2f })
                })
                .With("_seedsRadialNote", SeedsRadialNote)
                .With("_fertilizerRadialNote", Asset<TutorialNoteSO>("Fertilizer_Radial_Note"));
            // ExampleScene installs this installer into the scene container after all scene
            // managers exist.
            SceneInstaller = Asset<AgricultureSceneInstaller>("Agriculture_Scene_Installer").With("_config", SceneConfig);

            // Each agriculture action has its own experience amount. Only wheat seeds carry a
            // multiplier (1.5), so sowing barley uses none. The missing-tools text is a plain
            // format string with one placeholder, not a LocalizedString.
            WorkConfig = Asset<WorkSceneConfigSO>("Work_Scene_Config")
                .With("_agricultureCollectingExperience", 5f)
                .With("_agricultureClearingExperience", 2f)
                .With("_agricultureFertilizingExperience", 1f)
                .With("_agriculturePloughingExperience", 2f)
                .With("_agricultureSowingExperience", 3f)
                .With("_agricultureSeedsExpMultipliers", new[] { Serialized.New<SeedExperienceMultiplier>().With("_seedScheme", WheatSeeds).With("_multiplier", 1.5f) })
                .With("_missingToolsText", "Missing tool: {0}")
                .With("_baseEfficiency", 0.5f)
                .With("_efficiencyPerAttributeLevel", 0.1f);
            // Construction reuses ShovelCategory, the same category that several agriculture
            // stages require.
            ConstructionConfig = Asset<ConstructionSceneConfigSO>("Construction_Scene_Config").With("_shovelsCategory", ShovelCategory);
            Farmer = Asset<SettlerProfessionDefinitionSO>("Farmer").With("_name", "Farmer").With("_attribute", Farming);
            SettlersConfig = Asset<SettlersSceneConfigSO>("Settlers_Scene_Config")
                .With("_warriorProfessionDefinition", Asset<SettlerProfessionDefinitionSO>("Warrior").With("_name", "Warrior").With("_attribute", Farming));
            // A farmshed takes at most 2 settlers of the Farmer profession and can only be ordered
            // to grow wheat.
            FarmshedConfig = Asset<FarmshedConfigSO>("Farmshed_Config")
                .With("_settlersMaxAmount", 2).With("_ordersSchemes", new[] { WheatScheme }).With("_settlersProfession", Farmer);

            InteractionConfig = Asset<InteractionSceneConfigSO>("Interaction_Scene_Config").With("_interactionAnimDefinition", UseToolAnimation);

            // The items database lists all eleven items. Their element ids run from 0x00010001 to
            // 0x0001000B with no repeats.
            ItemsDatabase = Asset<ItemsDatabaseSO>("Items_Database")
                .With("Elements", new ItemSchemeSO[] { Hoe, IronHoe, Shovel, Bag, Fertilizer, WheatSeeds, Wheat, Straw, PlantWaste, BarleySeeds, Barley });
            StagesDatabase = Asset<AgricultureStagesDatabaseSO>("Agriculture_Stage_Database")
                .With("Elements", new AgricultureStageDefinitionSO[] { EmptyStage, FertillizedStage, PloughedStage, SowedStage, GrowingStage, GrowthStage, SpoiledStage });
            SchemesDatabase = Asset<AgricultureSchemesDatabaseSO>("Agriculture_Schemes_Database").With("Elements", new[] { WheatScheme, BarleyScheme });
            // The interaction ids are not literals; they are cast from InteractionDefinitionList
            // values. The field interaction uses Agriculture, and the farm board plate uses
            // Farmshed.
            InteractionsDatabase = Asset<InteractionsDatabaseSO>("Interactions_Database").With("Elements", new[]
            {
                Interaction("Field_Interaction", (uint)InteractionDefinitionList.Agriculture, "work_field"),
                Interaction("Plate_Interaction", (uint)InteractionDefinitionList.Farmshed, "open_board")
            });
            // Each GUID string becomes both the name of its register definition asset and the
            // entry's _guid. One entry comes from FarmshedOrdersController.SAVE_REGISTER_ID, so
            // the farmshed orders register matches that controller's id.
            SaveDatabase = Asset<SaveElementsDatabaseSO>("Save_Elements_Database").With("_registers", new[]
            {
                "b6bf74d4-c682-45da-8453-7cec2f5f4e4f", "62e91d7e-bfe7-4b9b-a2d7-205159aece17", "95c4ae2e-d4e4-4c1f-95a0-0f66db223cc2",
                "e958415b-93ce-4ef3-a6e2-5530efd924a9", "de43e6a5-8b8e-4d98-972d-cd443cb39a20", "d840cbf0-ea36-4d0a-b6b4-da08f396fb52",
                "ea1b0043-3ed6-4cc4-81d2-98be9bd00157", FarmshedOrdersController.SAVE_REGISTER_ID, "ef879bd3-49e1-4938-88a0-ced5b71f6867"
            }.Select(p_guid => Serialized.New<SaveRegisterEntry>().With("_definition", Asset<SaveRegisterDefinitionSO>(p_guid)).With("_guid", p_guid)).ToArray());

            // Every label on the board comes from the UI string table, and each field count shown
            // on the board has its own sprite.
            BoardScheme = Asset<AgricultureBoardUISchemeSO>("Agriculture_Board_Scheme")
                .With("_config", Asset<AgricultureBoardUIConfigSO>("Agriculture_Board_Config")
                    .With("_fieldsLocalizedString", Text("UI", "fields")).With("_fieldsIcon", new Sprite { name = "Fields" })
                    .With("_emptyFieldsLocalizedString", Text("UI", "empty_fields")).With("_emptyFieldsIcon", new Sprite { name = "Empty" })
                    .With("_sowedFieldsLocalizedString", Text("UI", "sowed_fields")).With("_sowedFieldsIcon", new Sprite { name = "Sowed" })
                    .With("_destroyedFieldsLocalizedString", Text("UI", "destroyed_fields")).With("_destroyedFieldsIcon", new Sprite { name = "Destroyed" })
                    .With("_farmshedTabLabel", Text("UI", "farmshed_tab")).With("_buildingTabLabel", Text("UI", "building_tab")))
                .With("_workEfficiencyLabel", Text("UI", "work_efficiency"))
                .With("_sfxCollection", new AgricultureBoardUISFXCollection());
            // The prompt UI has two subcontrollers: one for agriculture fields and one for the
            // farmshed.
            PromptScheme = Asset<InteractionUISchemeSO>("Interaction_Prompt_Scheme")
                .With("_subcontrollers", new List<IInteractionSubcontroller> { new AgricultureInteractionUISubcontroller(), new FarmshedUISubcontroller() });
            // The construction menu has an exit tab flagged as such and one group holding the
            // Fields tab. Blueprint selection in the radial menu goes through the agriculture
            // controller.
            ConstructionMenuScheme = Asset<ConstructionUISchemeSO>("Construction_Menu_Scheme")
                .With("_uiData", Asset<ConstructionUIDataSO>("Construction_UI_Data")
                    .With("_defaultExitTab", Asset<ConstructionUITabSO>("Exit_Tab").With("_name", Text("UI", "exit")).With("_exitTab", true))
                    .With("_mainGroup", Asset<ConstructionUIGroupSO>("Buildings_Group").With("_elements", new ScriptableObject[]
                    {
                        Asset<ConstructionUITabSO>("Fields_Tab").With("_name", Text("UI", "fields"))
                    })))
                .With("_radialMenuControllers", new List<IConstructionRadialMenuController> { new AgricultureUIBlueprintController() });
            // The achievement counts 3 crops, and only crops from WheatGrowth count toward it.
            HarvestAchievement = Asset<HarvestCropsAchievementSchemeSO>("Harvest_Wheat_Achievement")
                .With("_cropsToCollect", 3).With("_cropsToHarvest", new[] { WheatGrowth });
            // The quest order is plough, sow wheat, harvest wheat, then clear a spoiled field.
            Quests = new QuestNode[]
            {
                Asset<PloughFieldQuestNode>("Plough_Field_Quest"), Asset<SowFieldQuestNode>("Sow_Wheat_Quest").With("_scheme", WheatScheme),
                Asset<HarvestFieldQuestNode>("Harvest_Wheat_Quest").With("_scheme", WheatScheme), Asset<SpoiledFieldQuestNode>("Clear_Spoiled_Field_Quest")
            };
        }

        public Material DefaultDecal { get; }

        /// <summary>
        /// Every key passed to Text elsewhere must exist in the table named there. The Quests
        /// entries hold placeholders that the quest nodes fill with counts and crop names.
        /// </summary>
        private static void LoadStringTables()
        {
            AddTable("Items", ("hoes", "Hoes"), ("shovels", "Shovels"), ("bags", "Bags"), ("fertilizers", "Fertilizers"),
                ("seeds", "Seeds"), ("crops", "Crops"), ("hoe", "Hoe"), ("iron_hoe", "Iron hoe"), ("shovel", "Shovel"), ("bag", "Seed bag"),
                ("fertilizer", "Compost"), ("wheat_seeds", "Wheat seeds"), ("wheat", "Wheat"), ("straw", "Straw"), ("plant_waste", "Plant waste"),
                ("barley_seeds", "Barley seeds"), ("barley", "Barley"));
            AddTable("Agriculture", ("wheat", "Wheat"), ("barley", "Barley"), ("equip_fertilizer", "Pick a fertilizer first"),
                ("select_fertilizer", "Select fertilizer"), ("select_seeds", "Select seeds"), ("requires_shovel", "Requires"),
                ("requires_hoe", "Requires"), ("requires_bag", "Requires"), ("plate", "Farm board"));
            AddTable("Interactions", ("agriculture_fertilize", "Fertilize"), ("agriculture_plough", "Plough"), ("agriculture_sow", "Sow"),
                ("agriculture_remove", "Remove crop"), ("agriculture_harvest", "Harvest"), ("agriculture_clear", "Clear"),
                ("work_field", "Work"), ("open_board", "Open the farm board"));
            AddTable("Quests", ("plought_field", "Plough fields ({0}/{1})"), ("sow_field", "Sow {0} ({1}/{2})"),
                ("harvest_field", "Harvest {0} ({1}/{2})"), ("spoiled_field", "Clear spoiled fields ({0}/{1})"));
            AddTable("UI", ("fields", "Fields"), ("empty_fields", "Empty"), ("sowed_fields", "Sowed"), ("destroyed_fields", "Spoiled"),
                ("farmshed_tab", "Farmshed"), ("building_tab", "Building"), ("work_efficiency", "Work efficiency"), ("exit", "Exit"));
        }

        /// <summary>
        /// A new table is filled in the order given and then registered with the string database
        /// under p_name. That name is what Text's p_table refers to.
        /// </summary>
        private static void AddTable(string p_name, params (string Key, string Value)[] p_entries)
        {
            var table = new StringTable(p_name);
            foreach (var (key, value) in p_entries)
            {
                table.AddEntry(key, value);
            }

            LocalizationSettings.StringDatabase.AddTable(table);
        }

        /// <summary>
        /// The LocalizedString only stores the table and entry names; the text is looked up when it
        /// is read.
        /// </summary>
        private static LocalizedString Text(string p_table, string p_entry)
        {
            return new LocalizedString(p_table, p_entry);
        }

        /// <summary>
        /// Static so that field initializers can call it before the constructor runs.
        /// </summary>
        private static ItemCategorySO Category(string p_name, string p_entry)
        {
            return Asset<ItemCategorySO>(p_name).With("_icon", new Sprite { name = p_name }).With("_localizedName", Text("Items", p_entry));
        }

        /// <summary>
        /// The action name serves as both the asset name and the action's _actionName.
        /// </summary>
        private static InputActionDefinitionSO Input(string p_actionName, string p_binding)
        {
            return Asset<InputActionDefinitionSO>(p_actionName).With("_actionName", p_actionName).With("_binding", p_binding);
        }

        /// <summary>
        /// Generic so the result keeps its concrete data type, letting callers chain type-specific
        /// fields such as _tier or _growingSpeedModifier after it. The entry key is both the Items
        /// table key and the icon sprite's name.
        /// </summary>
        private static TData Data<TData>(TData p_data, string p_entry, ItemCategorySO p_category) where TData : ItemData
        {
            return p_data.With("_localizedName", Text("Items", p_entry)).With("_icon", new Sprite { name = p_entry }).With("_category", p_category);
        }

        /// <summary>
        /// Every call makes a new EquippableItemData, so items that share a slot do not share an
        /// instance.
        /// </summary>
        private static EquippableItemData Equippable(EquipmentSlotDefinitionSO p_slot)
        {
            return Serialized.New<EquippableItemData>().With("_slot", p_slot);
        }

        /// <summary>
        /// An instance method because it reads HandsSlot. The localization key is the lowercased
        /// name, for example "Shovel" becomes "shovel".
        /// </summary>
        private ToolSchemeSO Tool(string p_name, uint p_id, ItemCategorySO p_category, ToolData.Tier p_tier)
        {
            return Asset<ToolSchemeSO>(p_name).With("_elementID", (UintID)p_id)
                .With("_data", Data(new ToolData(), p_name.ToLowerInvariant(), p_category).With("_tier", p_tier).With("_equippableData", Equippable(HandsSlot)));
        }

        /// <summary>
        /// An instance method because it reads CropCategory.
        /// </summary>
        private MaterialSchemeSO Material(string p_name, uint p_id, string p_entry)
        {
            return Asset<MaterialSchemeSO>(p_name).With("_elementID", (UintID)p_id)
                .With("_data", Data(new MaterialData(), p_entry, CropCategory).With("_weight", 1f));
        }

        private static ItemReference Reference(ItemSchemeSO p_scheme, int p_amount)
        {
            return Serialized.New<ItemReference>().With("_itemScheme", p_scheme).With("_amount", p_amount);
        }

        private static AgricultureStageTuple Tuple(AgricultureStageDefinitionSO p_stage, AgricultureStageConfigSO p_config)
        {
            return new AgricultureStageTuple { Stage = p_stage, Config = p_config };
        }

        /// <summary>
        /// Sets the fields on the definition passed in and returns that same object. Every tool is
        /// worn in HandsSlot, and p_requirement is a key in the Agriculture table.
        /// </summary>
        private TStage Stage<TStage>(TStage p_stage, uint p_id, AgricultureStageDefinitionSO p_success, AgricultureStageDefinitionSO p_failure,
            ItemCategorySO p_toolCategory, int p_durabilityReduction, string p_requirement) where TStage : AgricultureStageDefinitionSO
        {
            return p_stage.With("_elementID", (UintID)p_id).With("_successStage", p_success).With("_failureStage", p_failure)
                .With("_toolCategory", p_toolCategory).With("_toolSlot", HandsSlot).With("_toolDurabilityReduction", p_durabilityReduction)
                .With("_requirementLocalizedString", Text("Agriculture", p_requirement));
        }

        /// <summary>
        /// Each interaction reacts only to InteractInput, and its prompt text comes from the
        /// Interactions table.
        /// </summary>
        private InteractionDefinitionSO Interaction(string p_name, uint p_id, string p_entry)
        {
            return Asset<InteractionDefinitionSO>(p_name).With("_elementID", (UintID)p_id)
                .With("_inputs", new[] { InteractInput }).With("_interactionText", Text("Interactions", p_entry));
        }
    }
}
