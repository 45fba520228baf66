/*
 * Runs one farm field through seven stage controllers, created in a fixed order with one current
 * at a time. While the field is being placed it snaps next to the nearest field with the same
 * blueprint, and once placed it turns its collider on and picks a starting stage. An instigator
 * holding the right tool gets an AgricultureInteraction. The current stage then acts either at
 * once or on the instigator's animation action event. When a stage reports a result, the field
 * moves to that stage's success or failure stage, grants experience to the farmshed's settlers and
 * raises OnInteractableUpdate. Save and Load keep the stage, scheme and grow multiplier, and hand
 * each controller's own data to runtime registers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Animator.Data;
using ElleLia.Core.Animator.Logic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Detection.Data;
using ElleLia.Core.Detection.Logic;
using ElleLia.Core.Save.Data;
using ElleLia.Core.Save.Logic;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Interaction.Data;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Logic;
using ElleLia.VF.Save.Logic;
using ElleLia.VF.Settlement.Logic;
using UnityEngine;
using ToolItem = ElleLia.VF.Construction.Data.ToolItem;

namespace ElleLia.VF.Agriculture.Logic
{
    public class AgricultureInteractableManager : LogicManager<IObjectContainer>, IAgricultureInteractableManager, ISavableObjectManager
    {
        /// <summary>
        /// Raised at the end of ResultControllerHandler, after the stage change, the multiplier
        /// update and any worker experience.
        /// </summary>
        public event Action OnInteractableUpdate;

        /// <summary>
        /// Assigned from outside this class and may be null, in which case Tick applies no
        /// efficiency factor.
        /// </summary>
        internal FarmshedObjectManager Farmshed { get; set; }
        public InteractionDefinitionSO InteractionDefinition { get; }
        public IAgricultureStageController CurrentController => _currentController;
        public AgricultureSchemeSO CurrentScheme => _currentScheme;
        public AgricultureSceneConfigSO Config => _config;

        public Transform DetectableTransform => Container.GameObject.transform;
        public string InteractableName => GetInteractableName();
        public bool CanBeSelected => true;

        /// <summary>
        /// Fixed identifier under which this manager's values are kept in save data.
        /// </summary>
        public string SaveRegisterID { get; } = "a9b0fc10-391f-4965-8bb3-2a3dd8e1f2a3";
        public bool CanSaveObject { get; } = true;
        public bool IsSowedByPlayer => _isSowedByPlayer;

        private readonly AgricultureObjectReferences _references;
        /// <summary>
        /// Kept in creation order, so index 0 is the empty stage; several methods fall back to it
        /// when no other stage matches.
        /// </summary>
        private readonly List<AgricultureStageController> _controllers = new();
        private readonly AgricultureSchemesDatabaseSO _database;
        private readonly WorkSceneConfigSO _workConfig;
        private readonly AgricultureSceneConfigSO _config;
        private readonly IAnimationProjectManager _animationManager;
        private readonly IDetectionSceneManager _detectionManager;
        private readonly IInteractionSceneManager _interactionSceneManager;
        private PlaySetMode InteractionPlayMode { get; } = PlaySetMode.OverwriteCurrent;
        private AnimationActionSO ToolAnimDefinition => _interactionSceneManager.Config.InteractionAnimDefinition;
        private IConstructionPlayerManager _playerContructionManager;

        private AgricultureStageController _currentController;
        private AgricultureSchemeSO _currentScheme;

        private AgricultureInteraction _interaction;
        private IConstruction _constructionManager;

        private bool _isSowedByPlayer;
        /// <summary>
        /// Product of every controller's GetGrowMultiplier. It is recomputed after interactions and
        /// stage changes, and saved and restored as is.
        /// </summary>
        private float _controllersGrowMultiplier;

        /// <summary>
        /// ElementID of the stage left most recently; default means none. After loading it is used
        /// to restore that stage's decal material.
        /// </summary>
        private UintID _prevStageDefinitionID;

        /// <summary>
        /// Resolves services and builds the controllers, but selects no stage. Until placement or
        /// Load sets one, TryCreateInteraction fails and Tick does nothing.
        /// </summary>
        public AgricultureInteractableManager(IObjectContainer p_container, AgricultureObjectReferences p_references) : base(p_container)
        {
            _references = p_references;

            _animationManager = Container.Scene.Project.GetElement<IAnimationProjectManager>();
            _workConfig = Container.Scene.ResolveFromZenject<WorkSceneConfigSO>();
            var agrSceneManager = Container.Scene.GetElement<IAgricultureSceneManager>();
            _config = agrSceneManager.Config;
            _detectionManager = Container.Scene.GetElement<IDetectionSceneManager>();
            _interactionSceneManager = Container.Scene.GetElement<IInteractionSceneManager>();

            var interactionsDatabase = Container.Scene.Project.Databases.GetElement<InteractionsDatabaseSO>();
            InteractionDefinition = interactionsDatabase.GetElementByID((uint)InteractionDefinitionList.Agriculture);
            _database = Container.Scene.Project.Databases.GetElement<AgricultureSchemesDatabaseSO>();
            InitializeControllers();
        }

        /// <summary>
        /// The collider stays off while the field is being placed. The two subscriptions made here
        /// are dropped again once the construction is Placed, or when Load runs.
        /// </summary>
        public void InitializeElement()
        {
            _playerContructionManager = Container.Scene.Project.Player.GetElement<IConstructionPlayerManager>();
            _constructionManager = Container.GetElement<IConstruction>();
            DisableCollider();
            _playerContructionManager.OnTickPlacing += TickPlacingHandler;
            _constructionManager.OnStateChanged += ConstructionStateChangedHandler;
            RecalculateControllersGrowMultiplier();
        }

        /// <summary>
        /// Only the current controller is destroyed here; the others receive no call.
        /// </summary>
        public void DisposeElement()
        {
            _playerContructionManager.OnTickPlacing -= TickPlacingHandler;
            _constructionManager.OnStateChanged -= ConstructionStateChangedHandler;
            _currentController?.Destroy();
        }

        public void EnableElement()
        {
            // The lookup may return null, and then the field is simply not registered;
            // DisableElement mirrors this.
            Container.Scene.GetElement<IAgricultureSceneManager>(false)?.AddField(this);
        }

        public void DisableElement()
        {
            Container.Scene.GetElement<IAgricultureSceneManager>(false)?.RemoveField(this);
        }

        private void DisableCollider()
        {
            Container.GameObject.GetComponent<BoxCollider>().enabled = false;
        }

        /// <summary>
        /// The growth rate is the caller's multiplier times the stage product times the farmshed
        /// efficiency. For example, 2 × 0.5 × 1.5 = 1.5. An efficiency of 0, or no farmshed, leaves
        /// the rate unscaled rather than stopping growth.
        /// </summary>
        public void Tick(float p_minutes, float p_growMultiplier)
        {
            var growMultiplier = p_growMultiplier * _controllersGrowMultiplier;
            var efficiency = Farmshed?.EfficiencyController.Efficiency ?? 0;
            if(efficiency != 0)
            {
                growMultiplier *= efficiency;
            }
            _currentController?.Tick(p_minutes, growMultiplier);
        }

        /// <summary>
        /// Finishes any interaction still running, so at most one is held. Fails when there is no
        /// stage, the tool check fails, or the stage refuses this instigator. The new interaction
        /// carries the current scheme and the checked tool, which is null when no tool is required.
        /// </summary>
        public bool TryCreateInteraction(IInteractionObjectManager p_insitgator, RaycastHit p_hitData, out Interaction.Logic.Interaction p_interaction)
        {
            p_interaction = null;
            if (_currentController == null)
            {
                return false;
            }
            if (_interaction != null)
            {
                FinishInteraction();
            }

            
            if (!CheckInstigatorTool(p_insitgator, out var item))
            {
                return false;
            }

            
            if(!_currentController.CanInteract(p_insitgator.Container))
            {
                return false;
            }

            _interaction = new AgricultureInteraction(p_insitgator, this, item)
            {
                IsDelayed = false,
                Scheme = _currentScheme
            };

            p_interaction = _interaction;

            return true;
        }

        /// <summary>
        /// Call this after a successful TryCreateInteraction, because it reads _interaction. The
        /// stage only acts once the interaction starts.
        /// </summary>
        public void AssignToInteraction()
        {
            _interaction.OnStartInteraction += HandleToolAnimation;
        }

        /// <summary>
        /// The player flag is updated only while the field is in the sowed stage. The item reaches
        /// the stage as a ToolItem, or as null if it is another kind. The multiplier is recomputed
        /// because Interact may change a controller's state.
        /// </summary>
        private void HandleInteraction()
        {
            if (_currentController is AgricultureSowedController)
            {
                _isSowedByPlayer = _interaction.Instigator is IInteractionPlayerManager;
            }

            _currentController.Interact(_interaction.Instigator.Container, _interaction.Scheme,
                _interaction.Item as ToolItem);

            RecalculateControllersGrowMultiplier();
        }

        /// <summary>
        /// Animator handlers are removed before the interaction ends, so a late animation event or
        /// end cannot reach a cleared _interaction.
        /// </summary>
        private void FinishInteraction()
        {
            if (_interaction.InstigatorAnimator != null)
            {
                _interaction.InstigatorAnimator.Events.OnAnimationEvent -= InstigatorActionHandler;
                _interaction.InstigatorAnimator.OnAnimationEnded -= FinishExtractionOnAnimationEnd;
            }

            _interaction.FinishInteraction();
            _interaction = null;
        }

        /// <summary>
        /// Only the project's default action event triggers the action. It is ignored once the
        /// interaction has already been finished.
        /// </summary>
        private void InstigatorActionHandler(string p_eventName)
        {
            if (p_eventName != _animationManager.DefaultActionEvent.Name)
            {
                return;
            }
            
            if (_interaction == null)
            {
                return;
            }

            HandleInteractionAction();
            HandleInteraction();
        }

        /// <summary>
        /// The scheme is read again from the instigator's seeds at the moment of the action, so
        /// seeds changed during the animation still count. The interaction then carries that scheme
        /// into HandleInteraction.
        /// </summary>
        private void HandleInteractionAction()
        {
            CheckScheme(_interaction.Instigator, true);

            _interaction.IsDelayed = false;
            _interaction.Scheme = _currentScheme;
        }

        /// <summary>
        /// Three paths. With no animator, the stage acts and the interaction finishes at once. An
        /// instigator not driven by an animation event plays the tool animation and acts on its
        /// action event. Otherwise the action runs now. With an animator, the interaction ends when
        /// the animation ends. Handlers are removed first so that repeated starts do not subscribe
        /// twice.
        /// </summary>
        private void HandleToolAnimation()
        {
            if (_interaction.InstigatorAnimator == null)
            {
                HandleInteraction();
                FinishInteraction();
                return;
            }

            _interaction.InstigatorAnimator.Events.OnAnimationEvent -= InstigatorActionHandler;
            _interaction.InstigatorAnimator.OnAnimationEnded -= FinishExtractionOnAnimationEnd;

            if (!_interaction.Instigator.FromAnimationEvent)
            {
                _interaction.IsDelayed = true;
                _interaction.InstigatorAnimator.Play(ToolAnimDefinition, new AnimationPlayConfiguration() { PlaySetMode = InteractionPlayMode });

                _interaction.InstigatorAnimator.Events.OnAnimationEvent += InstigatorActionHandler;
            }
            else
            {
                HandleInteractionAction();
                HandleInteraction();
            }

            _interaction.InstigatorAnimator.OnAnimationEnded += FinishExtractionOnAnimationEnd;
        }

        /// <summary>
        /// Any ended animation finishes the interaction; the animation name is not checked.
        /// </summary>
        private void FinishExtractionOnAnimationEnd(string p_animation)
        {
            _interaction.InstigatorAnimator.OnAnimationEnded -= FinishExtractionOnAnimationEnd;
            FinishInteraction();
        }

        /// <summary>
        /// Returns the first controller of type T, or null if none matches.
        /// </summary>
        internal T GetController<T>() where T : AgricultureStageController
        {
            return _controllers.FirstOrDefault(controller => controller is T) as T;
        }

        private void InitializeControllers()
        {
            CreateControllers();
        }

        private void CreateControllers()
        {
            CreateController<AgricultureEmptyController>(_references.EmptyStageReferences);
            CreateController<AgricultureFertillizedController>(_references.FertillizedStageReferences);
            CreateController<AgriculturePloughedController>(_references.PloughtStageReferences);
            CreateController<AgricultureSowedController>(_references.SowedStageReferences);
            CreateController<AgricultureGrowingController>(_references.GrowingStageReferences);
            CreateController<AgricultureGrowthController>(_references.GrowthStageReferences);
            CreateController<AgricultureSpoiledController>(_references.SpoiledStageReferences);
        }

        /// <summary>
        /// Activator needs each controller type to have a constructor taking (scene, config,
        /// references). If one does not match, creation throws at runtime.
        /// </summary>
        private void CreateController<TController>(AgricultureStageReferences p_stageReferences)
            where TController : AgricultureStageController
        {
            var controller = (TController)Activator.CreateInstance(typeof(TController), Container.Scene, Config, p_stageReferences);
            _controllers.Add(controller);
        }

        /// <summary>
        /// Without an override the field starts at the first stage with the scheme it already
        /// holds. An override selects the stage, its config, its tick switch and the scheme.
        /// </summary>
        private void SetDefaultController()
        {
            var defaultController = _controllers[0];
            if (_references.OverrideStageDefinition != null)
            {
                // The override may name a stage with no matching controller; then the field starts
                // at the first stage, while the override scheme is still applied.
                defaultController = GetController(_references.OverrideStageDefinition);
                if (defaultController != null)
                {
                    defaultController.Config = _references.OverrideStageConfig;
                    defaultController.DisableTick = _references.OverrideDisableTick;
                }

                _currentScheme = _references.OverrideScheme;
            }

            SetController(defaultController);
        }

        private AgricultureStageController GetController(AgricultureStageDefinitionSO p_stageDefinition)
        {
            foreach (var controller in _controllers)
            {
                if (controller.Definition == p_stageDefinition)
                {
                    return controller;
                }
            }

            return null;
        }

        /// <summary>
        /// Records the stage being left, then unhooks and disables it. A null argument falls back
        /// to the first controller. The new stage is enabled with _currentScheme, so the scheme
        /// must be set before this call, as Load and ResetController do.
        /// </summary>
        private void SetController(AgricultureStageController p_controller)
        {
            if(_currentController != null)
            {
                _prevStageDefinitionID = _currentController.Definition.ElementID;
                _currentController.OnExecuted -= ResultControllerHandler;
                _currentController.Disable();
            }
            _currentController = p_controller ?? _controllers[0];
            _currentController.OnExecuted += ResultControllerHandler;
            _currentController.Enable(_currentScheme);
        }

        /// <summary>
        /// The field stays in its stage while that stage refuses to be disabled. If the definition
        /// names no matching next stage, SetController falls back to the first one.
        /// </summary>
        private void ChangeController(bool p_result)
        {
            if(!_currentController.CanDisable())
            {
                return;
            }

            var controller = GetNextController(p_result);
            SetController(controller);
        }

        /// <summary>
        /// Picks SuccessStage or FailureStage from the current definition and returns the
        /// controller whose Definition matches, or null if none does.
        /// </summary>
        private AgricultureStageController GetNextController(bool p_isSuccessful = true)
        {
            var nextStageDefinition = p_isSuccessful ? _currentController.Definition.SuccessStage : _currentController.Definition.FailureStage;
            foreach (var controller in _controllers)
            {
                if (controller.Definition == nextStageDefinition)
                {
                    return controller;
                }
            }

            return null;
        }

        /// <summary>
        /// Results from a stage that is not current are ignored. Experience is granted only when
        /// the executing container is present and not the player. It is granted after the change,
        /// because the points depend on the stage just entered.
        /// </summary>
        private void ResultControllerHandler(IAgricultureStageController p_controller, IObjectContainer p_objectContainer, bool p_result)
        {
            if (p_controller != _currentController)
            {
                return;
            }

            _currentController.OnExecuted -= ResultControllerHandler;
            ChangeController(p_result);
            RecalculateControllersGrowMultiplier();

            if (p_objectContainer is { IsPlayer: false })
            {
                ExperienceWorkers(p_controller);
            }

            OnInteractableUpdate?.Invoke();
        }

        /// <summary>
        /// Points depend on the stage entered, which shows which work was just done: entering the
        /// ploughed stage rewards fertilizing, entering sowed rewards ploughing, and entering
        /// growing rewards sowing. Entering fertilized rewards collecting when the previous stage
        /// was growth, and clearing otherwise. Other stages give 0. With a scheme, a seed factor
        /// scales the points, for example 10 × 1.5 = 15 per settler.
        /// </summary>
        private void ExperienceWorkers(IAgricultureStageController p_prevController)
        {
            float attributePoints = 0;
            switch (_currentController)
            {
                case AgricultureFertillizedController:
                {
                    attributePoints = p_prevController is AgricultureGrowthController ? _workConfig.AgricultureCollectingExperience : _workConfig.AgricultureClearingExperience;
                    break;
                }
                case AgriculturePloughedController:
                    attributePoints = _workConfig.AgricultureFertilizingExperience;
                    break;
                case AgricultureSowedController:
                    attributePoints = _workConfig.AgriculturePloughingExperience;
                    break;
                case AgricultureGrowingController:
                    attributePoints = _workConfig.AgricultureSowingExperience;
                    break;
            }

            if (_currentScheme != null)
            {
                attributePoints *= _workConfig.GetExpMultiplierForAgricultureSeed(_currentScheme.SeedScheme);
            }

            // Every settler in the farmshed receives the same points in the profession's
            // attribute, whoever performed the work.
            foreach (var worker in Farmshed.SettlersController.Settlers)
            {
                worker.Settler.Attributes.AddAttributePoint(Farmshed.SettlersProfession.Attribiute, attributePoints);
            }
        }


        /// <summary>
        /// Starts at 1 and multiplies each controller's factor. For example, 1 × 1.2 × 0.8 = 0.96.
        /// </summary>
        private void RecalculateControllersGrowMultiplier()
        {
            _controllersGrowMultiplier = 1;
            foreach (var controller in _controllers)
            {
                _controllersGrowMultiplier *= controller.GetGrowMultiplier();
            }
        }

        /// <summary>
        /// With no seeds on the instigator, or when the next success stage is decal-only, the
        /// scheme is kept unless p_clearScheme is set. Otherwise the scheme is looked up by the
        /// seed item. The next stage falls back to the first controller.
        /// </summary>
        private void CheckScheme(IInteractionObjectManager p_insitgator, bool p_clearScheme = false)
        {
            var manager = p_insitgator.Container.GetElement<IAgricultureObjectManager>();
            if (manager.SeedsItem == null)
            {
                if(p_clearScheme)
                {
                    _currentScheme = null;
                }
                return;
            }

            var nextController = GetNextController(true) ?? _controllers[0];
            if(nextController.References.IsDecal)
            {
                if(p_clearScheme)
                {
                    _currentScheme = null;
                }
                return;
            }

            _currentScheme = _database.GetSchemeBySeed(manager.SeedsItem);
        }

        /// <summary>
        /// Passes with a null item when the stage needs no tool or the instigator has no equipment.
        /// It fails only when the required slot is empty or holds an item of the wrong category.
        /// </summary>
        private bool CheckInstigatorTool(IInteractionObjectManager p_instigator, out Item p_item)
        {
            p_item = null;
            if (_currentController == null)
            {
                return true;
            }
            var definition = _currentController.Definition;
            var equipmentManager = p_instigator.Container.GetElement<IEquipmentObjectManager>(false);
            if (definition.ToolSlot == null || definition.ToolCategory == null || equipmentManager == null)
            {
                return true;
            }

            var item = equipmentManager.GetItemInSlot(definition.ToolSlot);
            if (item == null || item.ItemCategory != definition.ToolCategory)
            {
                return false;
            }

            p_item = item;

            return true;
        }

        /// <summary>
        /// Unlike CheckInstigatorTool, this checks the slot's item stack and returns false when
        /// there is no equipment manager.
        /// </summary>
        public bool CheckIfProperToolIsEquipped(IEquipmentObjectManager p_equipmentManager)
        {

            var definition = _currentController.Definition;
            if (p_equipmentManager == null)
            {
                return false;
            }

            var slot = p_equipmentManager.GetSlotByDefinition(definition.ToolSlot);
            return slot.HasItem && slot.ItemStack.Item.ItemCategory == definition.ToolCategory;
        }
        
        /// <summary>
        /// The scheme is cleared before SetController, so the first stage is enabled with no
        /// scheme.
        /// </summary>
        public void ResetController()
        {
            _currentScheme = null;
            SetController(_controllers[0]);
        }

        /// <summary>
        /// Acts only once, when the state becomes Placed: it stops snapping, turns the collider on
        /// and starts the default stage. Other states are ignored and the subscription stays.
        /// </summary>
        private void ConstructionStateChangedHandler(IConstruction p_construction)
        {
            if (_constructionManager.State != ConstructionState.Placed)
            {
                return;
            }
            _constructionManager.OnStateChanged -= ConstructionStateChangedHandler;
            _playerContructionManager.OnTickPlacing -= TickPlacingHandler;
            Container.GameObject.GetComponent<Collider>().enabled = true;

            SetDefaultController();
        }

        /// <summary>
        /// Looks within 3 units of p_origin for other fields with the same blueprint and takes the
        /// nearest one. It moves this field next to that one along the target's local x or z axis,
        /// whichever holds the larger part of the offset, and copies its rotation. Returns false
        /// after snapping, and true when there is nothing to snap to.
        /// </summary>
        private bool TickPlacingHandler(Vector3 p_origin)
        {
            var constructions = _detectionManager.GetAllDetectablesOfTypeInRange<IConstruction>(p_origin, 3);
            if (constructions.Count <= 0)
            {
                return true;
            }
            var minDistance = float.MaxValue;
            var bestConstruction = -1;

            for(var i = 0; i < constructions.Count; i++)
            {
                var construction = constructions[i];
                // The field's own construction and fields built from other blueprints cannot be
                // snap targets.
                if (construction == _constructionManager ||
                    construction.Blueprint != _constructionManager.Blueprint)
                {
                    continue;
                }
                var t = construction.Container.GameObject.transform;
                if(t == Container.GameObject.transform)
                {
                    continue;
                }

                var distance = Vector3.Distance(p_origin, t.position);
                if(distance < minDistance)
                {
                    minDistance = distance;
                    bestConstruction = i;
                }
            }

            if (bestConstruction <= -1)
            {
                return true;
            }

            var target = constructions[bestConstruction].GameObject;
            var rotation = target.transform.rotation;

            var position = target.transform.position;
            var localPosition = target.transform.InverseTransformPoint(p_origin);

            var visualizerBoxCollider =
                constructions[bestConstruction].VisualizerReferences.VisualizerGO
                    .GetComponentInChildren<BoxCollider>();
            // The visualizer box is measured in world units, then enlarged by 10%. For example, a
            // lossy x scale of 2 and a box width of 1 give 2.2.
            var size = Vector3.Scale(visualizerBoxCollider.transform.lossyScale, visualizerBoxCollider.size);
            size *= 1.1f;
            // Ties go to the x axis. For example, a local offset of (2, 0, -0.5) shifts the field
            // by size.x along +right.
            if(Mathf.Abs(localPosition.x) >= Mathf.Abs(localPosition.z))
            {
                var direction = Mathf.Sign(localPosition.x) * target.transform.right;
                position += direction * size.x;
            }
            else
            {
                var direction = Mathf.Sign(localPosition.z) * target.transform.forward;
                position += direction * size.z;
            }

            Container.GameObject.transform.SetPositionAndRotation(position, rotation);

            return false;
        }

        /// <summary>
        /// Shows the scheme's name when a scheme is set, and the blueprint's name otherwise.
        /// </summary>
        private string GetInteractableName()
        {
            if(_currentScheme != null)
            {
                return _currentScheme.Name;
            }

            return _constructionManager.Blueprint.Name;
        }

        internal void SetCurrentScheme(AgricultureSchemeSO p_scheme)
        {
            _currentScheme = p_scheme;
        }

        /// <summary>
        /// Slots 0 to 3 hold the stage, the previous stage, the multiplier and the scheme ID; a
        /// missing scheme is stored as the default UintID. Runtime registers are rebuilt as one per
        /// controller in list order, and Load relies on that order.
        /// </summary>
        public void Save(ISaveRegisterController p_register)
        {
            p_register.SetValue(0u, _currentController.Definition.ElementID);
            p_register.SetValue(1u, _prevStageDefinitionID);
            p_register.SetValue(2u, _controllersGrowMultiplier);
            p_register.SetValue(3u, _currentScheme?.ElementID ?? new UintID());

            p_register.RemoveAllRuntimeElements();

            for(var i = 0; i < _controllers.Count; i++)
            {
                var id = p_register.CreateRuntimeRegister(_controllers[i].SaveRegisterID);
                p_register.SubscribeRuntimeRegisterSaveCallback(id, _controllers[i].Save);
            }
        }

        /// <summary>
        /// A loaded field is treated as already placed, so snapping and the placement handler are
        /// dropped and the collider is turned on. The growing, growth and spoiled stages need their
        /// scheme; if it is missing, the error is logged, the field resets and returns early,
        /// skipping the controller and post-load callbacks.
        /// </summary>
        public void Load(ILoadRegisterController p_register)
        {
            _constructionManager.OnStateChanged -= ConstructionStateChangedHandler;
            _playerContructionManager.OnTickPlacing -= TickPlacingHandler;

            var currentControllerID = p_register.GetValue<UintID>(0u);
            _prevStageDefinitionID = p_register.GetValue<UintID>(1u);
            _controllersGrowMultiplier = p_register.GetValue<float>(2u);
            var schemeID = p_register.GetValue<UintID>(3u);
            var optionalScheme = _database.GetElementByID(schemeID, false);

            Container.GameObject.GetComponent<Collider>().enabled = true;

            foreach(var controller in _controllers)
            {
                if(controller.Definition.ElementID != currentControllerID)
                {
                    continue;
                }

                if (controller is AgricultureGrowingController or AgricultureGrowthController or AgricultureSpoiledController)
                {
                    if (optionalScheme == null)
                    {
                        Debug.LogError($"Failed to find scheme with \"{schemeID.ToHex()}\" in database!");
                        ResetController();
                        return;
                    }

                    _currentScheme = optionalScheme;
                }

                SetController(controller);
                break;
            }

            foreach (var controller in _controllers)
            {
                // One load callback per controller, in the same order as Save created the
                // registers. The flag tells each controller whether it is the current stage.
                p_register.SubscribeRuntimeRegisterLoadCallback((ILoadRegisterController register) =>
                {
                    controller.Load(register, controller.Definition.ElementID == currentControllerID);
                });
            }

            // After everything has loaded, the previous stage's decal material is put back on its
            // projector. This is skipped when no previous stage is recorded, and when the current
            // growing stage hides its seeds.
            p_register.SubscribePostLoadedCallback(() =>
            {
                if (_prevStageDefinitionID == default)
                {
                    return;
                }

                var prevController = _controllers.FirstOrDefault(x => x.Definition.ElementID == _prevStageDefinitionID);

                if (prevController == null)
                {
                    return;
                }

                if (prevController.References.DecalProjector != null && prevController.DecalMaterial != null)
                {
                    if (CurrentController is not AgricultureGrowingController growingController || growingController.IsSeedsVisible)
                    {
                        prevController.References.DecalProjector.material = prevController.DecalMaterial;
                    }
                }
            });
        }
    }
}
