/*
 * Tracks which bag, seeds, shovel and fertilizer the owning object has equipped, and switches a
 * seed-sowing visual effect on and off from animation events. The constructor creates the effect
 * hidden and resolves scene services. InitializeElement fetches the object's equipment and
 * animator managers and attaches the effect to an equipment bone, so it has to run before
 * EnableElement, which subscribes to those same managers. Equip and unequip events update the
 * cached items and raise OnItemUpdated. The equip check lets seeds in only while a bag is equipped
 * and fertilizer only while a shovel is equipped, and taking off the bag or the shovel unequips
 * the item that depends on it.
 */
using System;
using ElleLia.Core.Animator.Logic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Utility;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Data;
using ElleLia.VF.Items.Inventory.Equipment.Logic;
using ElleLia.VF.Tutorial.Notes.Logic;
using UnityEngine.VFX;

namespace ElleLia.VF.Agriculture.Logic {
    public class AgricultureObjectManager : LogicManager<IObjectContainer>, IAgricultureObjectManager {
        /// <summary>
        /// Name of the boolean exposed on the visual effect graph that turns sowing particles on
        /// and off; it has to match the property name in the effect asset.
        /// </summary>
        private const string ActiveBoolVfx = "IsActive";

        private readonly AgricultureObjectData _data;
        private readonly VisualEffect _seedsVfx;

        private ConstructionSceneConfigSO _constructionConfig;
        private AgricultureSceneConfigSO _sceneConfig;
        private IEquipmentObjectManager _equipmentManager;
        private IAnimatorObjectManager _animatorManager;
        private ITutorialNotesSceneManager _notesManager;

        private BagItem _equippedBag;
        private SeedItem _equippedSeeds;
        private ToolItem _equippedShovel;
        private FertilizerItem _equippedFerilizer;

        public SeedItem SeedsItem => _equippedSeeds;
        public FertilizerItem FertilizerItem => _equippedFerilizer;

        /// <summary>
        /// Raised after every equip and unequip event this manager receives, including for items it
        /// does not track; DisposeElement drops all subscribers.
        /// </summary>
        public event Action OnItemUpdated;

        public bool HasEquippedBag => _equippedBag != null;
        public bool HasEquippedShovel => _equippedShovel != null;

        public AgricultureObjectManager(IObjectContainer p_container, AgricultureObjectData p_data) : base(p_container) {
            _data = p_data;

            // The effect stays inactive until InitializeSeedsVfx finds a bone transform to attach
            // it to; if none is found it is never activated.
            _seedsVfx = UnityEngine.Object.Instantiate(p_data.SeedsVfxPrefab);
            _seedsVfx.gameObject.SetActive(false);

            // Scene-level services are resolved in the constructor, while the object-level
            // equipment and animator managers are fetched in InitializeElement.
            _sceneConfig = Container.Scene.ResolveFromZenject<AgricultureSceneConfigSO>();

            _constructionConfig = Container.Scene.GetElement<IConstructionSceneManager>(true).Config;
            _notesManager = Container.Scene.GetElement<ITutorialNotesSceneManager>(true);
        }

        public void InitializeElement() {
            _equipmentManager = Container.GetElement<IEquipmentObjectManager>(true);
            _animatorManager = Container.GetElement<IAnimatorObjectManager>(true);

            InitializeSeedsVfx();
        }

        public void DisposeElement() {
            OnItemUpdated = null;
        }

        public void EnableElement() {
            // DisableElement removes exactly these four subscriptions, so repeated Enable and
            // Disable calls stay balanced.
            _equipmentManager.OnEquipped += EquipHandler;
            _equipmentManager.OnUnequipped += UnequippedHandler;
            _equipmentManager.OnCanEquip += CanEquipHandler;

            _animatorManager.Events.OnAnimationEvent += AnimationEventHandler;
        }

        public void DisableElement() {
            _equipmentManager.OnEquipped -= EquipHandler;
            _equipmentManager.OnUnequipped -= UnequippedHandler;
            _equipmentManager.OnCanEquip -= CanEquipHandler;

            _animatorManager.Events.OnAnimationEvent -= AnimationEventHandler;
        }

        private void EquipHandler(EquipmentSlot p_slot) {
            // The item is sorted by runtime type into its matching field. Equipping a bag also
            // enables the seeds radial tutorial note. A tool counts as a shovel only when its
            // category equals the shovels category from the construction config; other tools and
            // unmatched items change nothing here.
            Item item = p_slot.ItemStack.Item;

            switch (item) {
                case SeedItem seed:
                    _equippedSeeds = seed;
                    break;
                case BagItem bag:
                    _equippedBag = bag;
                    _notesManager.EnableSpecialNote(_sceneConfig.SeedsRadialNote);
                    break;
                case FertilizerItem fertilizer:
                    _equippedFerilizer = fertilizer;
                    break;
                case ToolItem shovel when item.ItemCategory == _constructionConfig.ShovelsCategory:
                    _equippedShovel = shovel;
                    break;
            }

            OnItemUpdated?.Invoke();
        }

        private void UnequippedHandler(EquipmentSlot p_slot, Item p_item) {
            // Items are matched by reference against the cached fields, and only the first match
            // is handled. Removing the bag clears its note and unequips any seeds, because
            // CanEquipSeedItem needs a bag. Removing the shovel unequips any fertilizer in the
            // same way.
            if (p_item == _equippedSeeds) {
                _equippedSeeds = null;
            } else if (p_item == _equippedBag) {
                _equippedBag = null;
                _notesManager.DisableSpecialNote(_sceneConfig.SeedsRadialNote);
                if (_equippedSeeds != null) {
                    _equipmentManager.UnEquip(_equippedSeeds, true, false);
                }
            } else if (p_item == _equippedFerilizer) {
                _equippedFerilizer = null;
            } else if (p_item == _equippedShovel) {
                _equippedShovel = null;
                if (_equippedFerilizer != null) {
                    _equipmentManager.UnEquip(_equippedFerilizer, true, false);
                }
            }

            OnItemUpdated?.Invoke();
        }

        private bool CanEquipHandler(Item p_item) {
            // Answers the equipment manager's veto query. Seeds are refused without a bag and
            // fertilizer without a shovel; every other item type is allowed.
            switch (p_item) {
                case SeedItem _:
                    return CanEquipSeedItem();
                case FertilizerItem _:
                    return CanEquipFertilizerItem();
            }

            return true;
        }

        private bool CanEquipSeedItem() {
            return _equippedBag != null;
        }

        private bool CanEquipFertilizerItem() {
            return _equippedShovel != null;
        }

        private void InitializeSeedsVfx() {
            // Parents the effect to the bone named by the data's bone definition with zero local
            // offset and identity rotation, so it follows that bone while it animates.
            EquipmentBone bone = _equipmentManager.GetBone(_data.SeedsVfxBoneDefinition);

            if (bone.BoneTransform != null) {
                _seedsVfx.transform.SetParent(bone.BoneTransform);
                _seedsVfx.transform.localPosition = UnityEngine.Vector3.zero;
                _seedsVfx.transform.localRotation = UnityEngine.Quaternion.identity;

                _seedsVfx.gameObject.SetActive(true);

                // Ignore any previous state of the vfx, start with sowing disabled
                _seedsVfx.SetBool(ActiveBoolVfx, false);
            }
        }

        private void AnimationEventHandler(string p_eventName) {
            // The start and end checks are independent, so if both definitions had the same name
            // the effect would end up off.
            if (_data.StartSowingEventDefinition.Name == p_eventName) {
                _seedsVfx.SetBool(ActiveBoolVfx, true);
            }

            if (_data.EndSowingEventDefinition.Name == p_eventName) {
                _seedsVfx.SetBool(ActiveBoolVfx, false);
            }
        }
    }
}
