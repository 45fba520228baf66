/*
 * Puts together a playable farm scene in code and gives helpers to drive it: interacting,
 * selecting, running the clock, giving and equipping items, and loading a saved scene. The project
 * container is installed first, with its databases and project managers. Then the scene container
 * is created, gets its managers and the WorkConfig binding, and is installed with the agriculture
 * installer. Only after that are the player, warehouse, farmshed, fields and settler created, and
 * the panels start last. Every helper reaches gameplay code through Element, which reads a manager
 * from the ObjectContainer of a GameObject's ObjectInstaller.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ElleLia.Core.Animator.Logic;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Audio.Logic;
using ElleLia.Core.Detection.Logic;
using ElleLia.Core.Identification.Logic;
using ElleLia.Core.Input.Logic;
using ElleLia.Core.Localization.Logic;
using ElleLia.Core.UI.Data;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Agriculture.Logic;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.DateTime.Logic;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Data;
using ElleLia.VF.Items.Inventory.Equipment.Logic;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Notification.Logic;
using ElleLia.VF.Save.Logic;
using ElleLia.VF.Settlement.Data;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Tutorial.Notes.Logic;
using GameCreator.Runtime.Characters;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Rendering.HighDefinition;
using static Example.Serialized;

namespace Example
{
    /// <summary>
    /// Does the engine's part for one scene: creates the project and scene containers with their managers, the
    /// GameObjects with their components as the scene file lists them, and plays the animations and the clock.
    /// </summary>
    internal class ExampleScene
    {
        public readonly ExampleAssets Assets;
        public readonly ProjectContainer Project;
        public readonly SceneContainer Scene;
        public readonly DateTimeSceneManager Clock;
        public readonly UiSceneManager Ui;
        public readonly PanelReferences[] Panels;
        public readonly GameObject Player;
        public readonly GameObject Warehouse;
        public readonly GameObject Farmshed;
        public readonly GameObject Chest;
        public readonly GameObject Plate;
        public readonly GameObject[] Fields;
        public readonly GameObject Settler;

        public ExampleScene(ExampleAssets p_assets = null)
        {
            // Passing one ExampleAssets to several scenes makes them share the same asset objects.
            Assets = p_assets ?? new ExampleAssets();
            // The project managers are not stored anywhere; Load reaches the save manager again
            // through Project.GetElement. All of them are created before Project.Install runs.
            Project = new ProjectContainer(new DatabasesContainer(Assets.ItemsDatabase, Assets.StagesDatabase, Assets.SchemesDatabase,
                Assets.InteractionsDatabase, Assets.LargeResourcesDatabase));
            new LocalizationProjectManager(Project);
            new AnimationProjectManager(Project, Assets.ActionEvent);
            new SaveProjectManager(Project, Assets.SaveDatabase);
            Project.Install();

            // The camera is created before the scene container and its managers.
            new GameObject("Main_Camera").AddComponent<Camera>();
            Scene = new SceneContainer(Project);
            Clock = new DateTimeSceneManager(Scene);
            new InputSceneManager(Scene, new GameplayInputLayout(Assets.RadialMenuInput), new UiInputLayout(Assets.ClosePanelInput));
            new DetectionSceneManager(Scene);
            new GuidSceneManager(Scene);
            new SceneAudioManager(Scene);
            new NotificationSceneManager(Scene);
            new TutorialNotesSceneManager(Scene);
            new StorageSceneManager(Scene);
            new ConstructionSceneManager(Scene, Assets.ConstructionConfig);
            new SettlersSceneManager(Scene, Assets.SettlersConfig);
            new InteractionSceneManager(Scene, Assets.InteractionConfig);
            // Panels are built before UiSceneManager, which takes them together with the tooltips.
            Panels = ExampleUi.Panels(Assets);
            Ui = new UiSceneManager(Scene, Panels, ExampleUi.Tooltips());
            // No manager takes WorkConfig, so it is bound directly in the DI container before
            // Scene.Install.
            Scene.DiContainer.BindInstance(Assets.WorkConfig);
            Scene.Install(Assets.SceneInstaller);

            // GameObjects are only created after Scene.Install, because each one's ObjectInstaller
            // refers to Scene.
            Player = CreatePlayer();
            Warehouse = Create("Warehouse", new Vector3(-5, 0, 0), p_warehouse =>
            {
                p_warehouse.AddComponent<InventoryObjectInstaller>();
                p_warehouse.AddComponent<StorageObjectInstaller>();
            });
            Farmshed = CreateFarmshed("Farmshed", Vector3.zero, out Chest, out Plate);
            // All three fields start as Placed. With the farmshed at the origin and a fields
            // radius of 15, Field_3 at x = 40 is the only one outside that radius.
            Fields = new[]
            {
                CreateField("Field_1", new Vector3(6, 0, 0), ConstructionState.Placed),
                CreateField("Field_2", new Vector3(6, 0, 5), ConstructionState.Placed),
                CreateField("Field_3", new Vector3(40, 0, 0), ConstructionState.Placed)
            };
            Settler = CreateSettler("Settler", new Vector3(3, 0, 2));
            // Runs after every object exists.
            Ui.StartPanels();
        }

        /// <summary>
        /// Works only on objects that have an ObjectInstaller, meaning those made by Create or
        /// Inactive. On any other object GetComponent returns null, and the call throws.
        /// </summary>
        public T Element<T>(GameObject p_gameObject) where T : class
        {
            return p_gameObject.GetComponent<ObjectInstaller>().ObjectContainer.GetElement<T>();
        }

        /// <summary>
        /// p_index indexes Fields; 0 to 2 match Field_1 to Field_3.
        /// </summary>
        public AgricultureInteractableManager Field(int p_index)
        {
            return Element<AgricultureInteractableManager>(Fields[p_index]);
        }

        public FarmshedObjectManager FarmshedManager => Element<FarmshedObjectManager>(Farmshed);

        public IInventoryObjectManager Inventory(GameObject p_owner) => Element<IInventoryObjectManager>(p_owner);

        /// <summary>
        /// The player interacts with the target; when the interaction plays the tool animation, the animation
        /// runs to its end, reaching the action event on the way.
        /// </summary>
        public bool Interact(GameObject p_target)
        {
            var interactable = Element<IInteractableObjectManager>(p_target);
            // An empty RaycastHit is passed, so the interaction gets no real hit point.
            var started = Element<IInteractionPlayerManager>(Player).Interact(interactable, new RaycastHit());
            var animator = Element<AnimatorObjectManager>(Player);
            if (animator.CurrentAction != null)
            {
                // The action name is read before the event is raised, so EndAnimation receives the
                // action that was playing. If no action started, the method returns the Interact
                // result without touching the animator.
                var animation = animator.CurrentAction.name;
                animator.RaiseAnimationEvent(Assets.ActionEvent.Name);
                animator.EndAnimation(animation);
            }

            return started;
        }

        public void Select(GameObject p_target)
        {
            Element<IInteractionPlayerManager>(Player).Select(Element<IInteractableObjectManager>(p_target), new RaycastHit());
        }

        /// <summary>
        /// AddMinutes takes a byte, so time is fed in steps of at most 60 minutes. For example, 150
        /// minutes becomes 60, 60 and 30. Zero or negative minutes add nothing.
        /// </summary>
        public void RunClock(int p_minutes)
        {
            for (var left = p_minutes; left > 0; left -= 60)
            {
                Clock.AddMinutes((byte)Math.Min(left, 60));
            }
        }

        public void Give(GameObject p_owner, params ItemSchemeSO[] p_schemes)
        {
            foreach (var scheme in p_schemes)
            {
                Give(p_owner, scheme);
            }
        }

        /// <summary>
        /// A tool added with p_amount above 1 still gets one guid for the whole amount. Other items
        /// are added with an empty guid.
        /// </summary>
        public void Give(GameObject p_owner, ItemSchemeSO p_scheme, int p_amount = 1)
        {
            // Tools wear one by one, so each gets a guid of its own.
            var guid = p_scheme.Data is ElleLia.VF.Construction.Data.ToolData ? Guid.NewGuid().ToString() : "";
            Inventory(p_owner).Add(p_scheme, guid, p_amount);
        }

        public void Equip(ItemSchemeSO p_scheme)
        {
            // Fails with a message naming the scheme when the player's inventory has no stack of
            // it.
            var stack = Inventory(Player).GetStack(p_scheme) ?? throw new InvalidOperationException($"The player holds no {p_scheme.name}.");
            Element<IEquipmentPlayerManager>(Player).Equip(stack);
        }

        /// <summary>
        /// Loads the saved scene's data into this one. Fields the player built come back as the game spawns them
        /// for a loaded save: placing, until their register is loaded and their construction placed.
        /// </summary>
        public GameObject[] Load(ExampleScene p_saved, params GameObject[] p_fields)
        {
            // The data is saved through the saved scene's own project manager and then loaded into
            // this scene. Field guids come from their names (see Inactive), so a field recreated
            // under the same name matches its saved data.
            var data = p_saved.Project.GetElement<SaveProjectManager>().Save(p_saved.Scene);
            // The fields are created before Load so that their objects exist when the save data
            // arrives.
            var fields = p_fields.Select(p_field => CreateField(p_field.name, p_field.transform.position, ConstructionState.Placing)).ToArray();
            Project.GetElement<SaveProjectManager>().Load(Scene, data);
            foreach (var field in fields)
            {
                Element<Construction>(field).State = ConstructionState.Placed;
            }

            return fields;
        }

        public GameObject CreateField(string p_name, Vector3 p_position, ConstructionState p_state)
        {
            return Create(p_name, p_position, p_field =>
            {
                // The field and its visualizer child each get a 4×1×4 box collider.
                p_field.AddComponent<BoxCollider>().size = new Vector3(4, 1, 4);
                var visualizer = new GameObject("Visualizer");
                visualizer.transform.SetParent(p_field.transform, false);
                visualizer.AddComponent<BoxCollider>().size = new Vector3(4, 1, 4);
                p_field.AddComponent<ConstructionInstaller>()
                    .With("_blueprint", Assets.FieldBlueprint)
                    .With("_site", New<ConstructionSite>())
                    .With("_visualizerReferences", New<ConstructionVisualizerReferences>().With("_visualizerGO", visualizer))
                    .With("_startingState", p_state);
                // One child GameObject per stage. Only the first four stages (Empty to Sowed) are
                // decal stages.
                p_field.AddComponent<AgricultureInteractableInstaller>().With("_references", New<AgricultureObjectReferences>()
                    .With("_emptyStageReferences", Stage(p_field, Assets.EmptyStage, true))
                    .With("_fertillizedStageReferences", Stage(p_field, Assets.FertillizedStage, true))
                    .With("_ploughtStageReferences", Stage(p_field, Assets.PloughedStage, true))
                    .With("_sowedStageReferences", Stage(p_field, Assets.SowedStage, true))
                    .With("_growingStageReferences", Stage(p_field, Assets.GrowingStage, false))
                    .With("_growthStageReferences", Stage(p_field, Assets.GrowthStage, false))
                    .With("_spoiledStageReferences", Stage(p_field, Assets.SpoiledStage, false)));
            });
        }

        public GameObject CreateFarmshed(string p_name, Vector3 p_position, out GameObject p_chest, out GameObject p_plate,
            ConstructionState p_state = ConstructionState.Built)
        {
            // Locals carry the chest and plate out of the lambda, because a lambda cannot use the
            // out parameters directly.
            GameObject chest = null;
            GameObject plate = null;
            var farmshed = Create(p_name, p_position, p_farmshed =>
            {
                // The chest and plate are made before the ConstructionInstaller so that the site
                // can list their FunctionalObject components. The chest gets a weight limit of
                // 100.
                chest = CreateFunctionalObject(p_farmshed, "Chest", p_chestObject =>
                {
                    p_chestObject.AddComponent<InventoryObjectInstaller>().With("_weightLimit", 100f);
                    p_chestObject.AddComponent<ChestObjectInstaller>();
                });
                plate = CreateFunctionalObject(p_farmshed, "Plate", p_plateObject => p_plateObject.AddComponent<AgriculturePlateObjectInstaller>()
                    .With("_data", New<AgriculturePlateObjectData>().With("_name", new LocalizedString("Agriculture", "plate"))));
                p_farmshed.AddComponent<ConstructionInstaller>()
                    .With("_blueprint", Assets.FarmshedBlueprint)
                    .With("_site", New<ConstructionSite>()
                        .With("_functionalObjects", new[] { chest.GetComponent<FunctionalObject>(), plate.GetComponent<FunctionalObject>() })
                        .With("_upgrades", new[] { New<ElleLia.VF.Construction.Data.ConstructionStageElement>()
                            .With("_name", "Better tools").With("_upgrade", Assets.EfficiencyUpgrade) }))
                    .With("_visualizerReferences", New<ConstructionVisualizerReferences>())
                    .With("_startingState", p_state);
                // The farmshed installer uses FarmshedConfig, which sets the settler limit, the
                // orderable schemes and the profession.
                p_farmshed.AddComponent<FarmshedObjectInstaller>().With("_config", Assets.FarmshedConfig);
            });
            p_chest = chest;
            p_plate = plate;
            return farmshed;
        }

        public GameObject CreateSettler(string p_name, Vector3 p_position)
        {
            return Create(p_name, p_position, p_settler =>
            {
                p_settler.AddComponent<InventoryObjectInstaller>();
                // The settler starts with 25 points in Farming, the attribute of the Farmer
                // profession.
                p_settler.AddComponent<SettlerAiInstaller>().With("_name", p_name).With("_startingAttributes", new[]
                {
                    New<SettlerAttributePoints>().With("_attribute", Assets.Farming).With("_points", 25f)
                });
                p_settler.AddComponent<WorkplaceAiInstaller>();
                p_settler.AddComponent<AgricultureAiInstaller>();
            });
        }

        private GameObject CreatePlayer()
        {
            var player = Create("Player", new Vector3(0, 0, -5), p_player =>
            {
                var hand = new GameObject("Hand_R");
                hand.transform.SetParent(p_player.transform, false);
                p_player.AddComponent<InventoryObjectInstaller>();
                // The hand bone is a child transform named Hand_R. The same HandBone definition is
                // where the seeds VFX attaches.
                p_player.AddComponent<EquipmentObjectInstaller>()
                    .With("_slots", new[] { Assets.HandsSlot, Assets.PouchSlot })
                    .With("_bones", new[] { New<EquipmentBoneReference>().With("_definition", Assets.HandBone).With("_transform", hand.transform) });
                p_player.AddComponent<AnimatorObjectInstaller>();
                p_player.AddComponent<InteractionPlayerInstaller>();
                p_player.AddComponent<ConstructionPlayerInstaller>();
                p_player.AddComponent<AgricultureObjectInstaller>().With("_data", New<AgricultureObjectData>()
                    .With("_seedsVfxPrefab", Assets.SeedsVfxPrefab)
                    .With("_seedsVfxBoneDefinition", Assets.HandBone)
                    .With("_startSowingEventDefinition", Assets.SowStartEvent)
                    .With("_endSowingEventDefinition", Assets.SowEndEvent));
            }, true);
            // Called after the player is active.
            ShortcutPlayer.Change(player);
            return player;
        }

        /// <summary>
        /// A GameObject of the scene: its components are added while it is inactive, then it becomes active and the
        /// engine wakes them up.
        /// </summary>
        private GameObject Create(string p_name, Vector3 p_position, Action<GameObject> p_setup, bool p_isPlayer = false)
        {
            var gameObject = Inactive(p_name, p_isPlayer);
            gameObject.transform.position = p_position;
            // The setup may add child objects, such as stages, the chest and the plate. They are
            // parented while the root is still inactive.
            p_setup(gameObject);
            gameObject.SetActive(true);
            return gameObject;
        }

        /// <summary>
        /// Functional objects stay inactive until their building is built.
        /// </summary>
        private GameObject CreateFunctionalObject(GameObject p_building, string p_name, Action<GameObject> p_setup)
        {
            var gameObject = Inactive($"{p_building.name}_{p_name}", false);
            gameObject.transform.SetParent(p_building.transform, false);
            gameObject.AddComponent<FunctionalObject>();
            p_setup(gameObject);
            return gameObject;
        }

        /// <summary>
        /// The object is deactivated before the ObjectInstaller is added. That way Unity does not
        /// run the installer's Awake until _scene, _isPlayer and _guid are set and Create activates
        /// the object.
        /// </summary>
        private GameObject Inactive(string p_name, bool p_isPlayer)
        {
            var gameObject = new GameObject(p_name);
            gameObject.SetActive(false);
            gameObject.AddComponent<ObjectInstaller>()
                .With("_scene", Scene)
                .With("_isPlayer", p_isPlayer)
                .With("_guid", new Guid(MD5.HashData(Encoding.UTF8.GetBytes(p_name))).ToString());
            return gameObject;
        }

        private AgricultureStageReferences Stage(GameObject p_field, AgricultureStageDefinitionSO p_stage, bool p_isDecal)
        {
            // Each stage child is named after the stage's ElementName and starts inactive. Its
            // DecalProjector uses the shared DefaultDecal material.
            var stage = new GameObject(p_stage.ElementName);
            stage.SetActive(false);
            stage.transform.SetParent(p_field.transform, false);
            var decal = stage.AddComponent<DecalProjector>();
            decal.material = Assets.DefaultDecal;
            return new AgricultureStageReferences { Stage = p_stage, DecalProjector = decal, GameObject = stage, IsDecal = p_isDecal };
        }
    }
}
