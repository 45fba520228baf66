/*
 * Keeps the scene's agriculture fields and built farmsheds, links each field to the nearest
 * farmshed within the configured radius, and advances growth from game time. Constructions
 * reported by the construction manager are tracked only once they are built. Minute and time-lapse
 * events from the date-time manager feed TickFields, which scales each field's tick by the
 * averaged global multiplier and, for fields the player sowed, also by the averaged player
 * multiplier. Fields and farmsheds can arrive in either order: a new field looks for the nearest
 * farmshed, and a newly built farmshed takes every unassigned field in range. GetFieldsInformation
 * counts fields by stage for summaries.
 */
using System;
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Utility;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.DateTime.Logic;
using Sirenix.Utilities;

namespace ElleLia.VF.Agriculture.Logic {
    /// <summary>
    /// Counts of fields by stage; SowedAmount also counts growing and grown fields, so EmptyAmount
    /// leaves out every planted and spoiled field.
    /// </summary>
    public struct FieldsInformation {
        public int TotalAmount;
        public int SowedAmount;
        public int GrowingAmount;
        public int GrowthAmount;
        public int SpoiledAmount;

        /// <summary>
        /// For example, 10 fields with 6 sowed (growing and grown included) and 1 spoiled give 3
        /// empty. A field whose controller matches no counted stage ends up counted as empty.
        /// </summary>
        public int EmptyAmount => TotalAmount - SowedAmount - SpoiledAmount;
    }

    public class AgricultureSceneManager : LogicManager<ISceneContainer>, IAgricultureSceneManager {
        private const float DefaultGrowMultiplier = 1f;

        private readonly AgricultureSceneConfigSO _config;

        /// <summary>
        /// Fields enter and leave only through AddField and RemoveField. The same list is exposed
        /// by reference through Fields.
        /// </summary>
        private readonly List<AgricultureInteractableManager> _fields = new List<AgricultureInteractableManager>();
        private readonly List<FarmshedObjectManager> _farmsheds = new List<FarmshedObjectManager>();

        /// <summary>
        /// Keyed by publisher, so each source has at most one entry and adding again replaces its
        /// value.
        /// </summary>
        private readonly Dictionary<object, float>
            _growTimeMultipliers = new Dictionary<object, float>();

        private readonly Dictionary<object, float>
            _growTimePlayerMultipliers = new Dictionary<object, float>();

        /// <summary>
        /// Cached averages of the two dictionaries so TickFields does not recompute them. Each is 1
        /// while its dictionary is empty.
        /// </summary>
        private float _growMultiplier = 1f;
        private float _playerGrowMultiplier = 1f;

        private IConstructionSceneManager _constructionSceneManager;
        private IDateTimeSceneManager _dateTimeManager;

        public AgricultureSceneConfigSO Config => _config;
        public List<AgricultureInteractableManager> Fields => _fields;

        public event Action<AgricultureInteractableManager> OnFieldAdded;
        public event Action<AgricultureInteractableManager> OnFieldRemoved;

        public AgricultureSceneManager(ISceneContainer p_container, AgricultureSceneConfigSO p_config) : base(
            p_container) {
            _config = p_config;
        }

        /// <summary>
        /// DisposeElement removes each of these four subscriptions.
        /// </summary>
        public void InitializeElement() {
            _constructionSceneManager = Container.GetElement<IConstructionSceneManager>(true);
            _constructionSceneManager.OnConstructionAdded += ConstructionAddedHandler;
            _constructionSceneManager.OnConstructionRemoved += ConstrutionRemovedHandler;

            _dateTimeManager = Container.GetElement<IDateTimeSceneManager>(true);
            _dateTimeManager.Day.OnMinutesAdded += TimeMinutesAddedHandler;
            _dateTimeManager.OnTimeLapse += TimeLapseHandler;
        }

        public void DisposeElement() {
            _constructionSceneManager.OnConstructionAdded -= ConstructionAddedHandler;
            _constructionSceneManager.OnConstructionRemoved -= ConstrutionRemovedHandler;

            _dateTimeManager.Day.OnMinutesAdded -= TimeMinutesAddedHandler;
            _dateTimeManager.OnTimeLapse -= TimeLapseHandler;
        }

        private void ConstrutionRemovedHandler(Construction.Logic.IConstruction p_construction) {
            // Only built farmsheds are ever added to _farmsheds, so other states and other
            // construction types are ignored. The removed farmshed keeps its fields for now.
            // Reassigning them waits for its disposal in FarmshedDisposedHandler, and because it
            // is already out of _farmsheds it cannot be picked again.
            if (p_construction.State != Construction.Logic.ConstructionState.Built) {
                return;
            }

            if (!(p_construction.Implementer is FarmshedObjectManager farmshed)) {
                return;
            }

            farmshed.OnDisposed += FarmshedDisposedHandler;
            _farmsheds.Remove(farmshed);
        }

        /// <summary>
        /// Unbuilt constructions are watched until they reach Built, then unsubscribed so they are
        /// handled once.
        /// </summary>
        private void ConstructionAddedHandler(Construction.Logic.IConstruction p_construction) {
            if (p_construction.State == Construction.Logic.ConstructionState.Built) {
                ConstructionBuildHandler(p_construction);
                return;
            }

            p_construction.OnStateChanged += ConstructionStateChangedHandler;
        }

        private void ConstructionBuildHandler(Construction.Logic.IConstruction p_construction) {
            // Only farmsheds are kept. Any other built construction is ignored.
            if (!(p_construction.Implementer is FarmshedObjectManager farmshed)) {
                return;
            }

            _farmsheds.Add(farmshed);
            AssignFieldsToFarmshed(farmshed);
        }

        private void ConstructionStateChangedHandler(Construction.Logic.IConstruction p_construction) {
            // Unsubscribes before handling, so a later state change cannot register the same
            // farmshed twice. A construction that never reaches Built stays subscribed.
            if (p_construction.State == Construction.Logic.ConstructionState.Built) {
                p_construction.OnStateChanged -= ConstructionStateChangedHandler;

                ConstructionBuildHandler(p_construction);
            }
        }

        private void AssignFieldsToFarmshed(FarmshedObjectManager p_farmshed) {
            // Squared distances are compared with the squared radius, which avoids square roots.
            // With a radius of 10 the limit is 100. A field offset by (6, 8) gives exactly 100,
            // which is not greater than 100, so the boundary counts as in range. Fields that
            // already have a farmshed are skipped and keep it.
            float maxDistanceSqr = Config.FarmshedFieldsRadius * Config.FarmshedFieldsRadius;

            UnityEngine.Vector3 farmshedPosition = p_farmshed.Container.GameObject.transform.position;

            foreach (AgricultureInteractableManager field in _fields) {
                if (field.Farmshed != null) {
                    // This field already has assigned farmshed
                    continue;
                }

                UnityEngine.Vector3 fieldPosition = field.DetectableTransform.position;
                if (farmshedPosition.DistanceSquared(fieldPosition) > maxDistanceSqr) {
                    // This field is too far from the farmshed
                    continue;
                }

                p_farmshed.FieldsController.AddField(field);
            }
        }

        public void TickFields(float p_minutes) {
            // With a global multiplier of 1.5 and a player multiplier of 2, a player-sown field
            // ticks with 3 and every other field with 1.5.
            foreach (AgricultureInteractableManager field in _fields) {
                float multiplier = _growMultiplier;
                if (field.IsSowedByPlayer) {
                    multiplier *= _playerGrowMultiplier;
                }

                field.Tick(p_minutes, multiplier);
            }
        }

        public void AddField(AgricultureInteractableManager p_fieldManager) {
            _fields.Add(p_fieldManager);

            // The farmshed lookup runs before OnFieldAdded is raised.
            AssignFieldToFarmshed(p_fieldManager);

            OnFieldAdded?.Invoke(p_fieldManager);
        }

        public void RemoveField(AgricultureInteractableManager p_fieldManager) {
            _fields.Remove(p_fieldManager);

            // Also unlinks the field from its farmshed's controller, if it has one, before
            // listeners hear of the removal.
            if (p_fieldManager.Farmshed != null) {
                p_fieldManager.Farmshed.FieldsController.RemoveField(p_fieldManager);
            }

            OnFieldRemoved?.Invoke(p_fieldManager);
        }

        public FieldsInformation GetFieldsInformation() {
            // TotalAmount counts every field, whatever its stage.
            FieldsInformation fieldsInfo = new FieldsInformation { TotalAmount = _fields.Count };
            foreach (AgricultureInteractableManager field in _fields) {
                CheckAndIncreaseFieldInformation(ref fieldsInfo, field.CurrentController);
            }

            return fieldsInfo;
        }

        public FieldsInformation GetFieldsInformation(AgricultureSchemeSO p_agricultureScheme) {
            FieldsInformation fieldsInfo = new FieldsInformation();
            foreach (AgricultureInteractableManager field in _fields) {
                // Matches by reference. Only fields on this scheme count, in TotalAmount as well,
                // so EmptyAmount is per scheme.
                if (field.CurrentScheme != p_agricultureScheme) {
                    continue;
                }

                fieldsInfo.TotalAmount++;
                CheckAndIncreaseFieldInformation(ref fieldsInfo, field.CurrentController);
            }

            return fieldsInfo;
        }

        private void CheckAndIncreaseFieldInformation(ref FieldsInformation p_fieldsInformation,
            IAgricultureStageController p_stageController) {
            // Growing and grown fields also raise SowedAmount, so SowedAmount covers every planted
            // field, while spoiled fields are counted only as spoiled. Any other controller,
            // including null, adds nothing.
            switch (p_stageController) {
                case AgricultureSowedController _:
                    p_fieldsInformation.SowedAmount++;
                    break;
                case AgricultureGrowingController _:
                    p_fieldsInformation.GrowingAmount++;
                    p_fieldsInformation.SowedAmount++;
                    break;
                case AgricultureGrowthController _:
                    p_fieldsInformation.GrowthAmount++;
                    p_fieldsInformation.SowedAmount++;
                    break;
                case AgricultureSpoiledController _:
                    p_fieldsInformation.SpoiledAmount++;
                    break;
            }
        }

        private void AssignFieldToFarmshed(AgricultureInteractableManager p_field) {
            // Picks the nearest built farmsheds within the radius. Only strictly greater distances
            // are skipped, so on a tie the later farmshed in the list wins. For example, with a
            // radius of 10, farmsheds at squared distances 49 and 81 give the first one, and a
            // field 11 units from every farmshed stays unassigned.
            if (p_field.Farmshed != null) {
                // This field already has assigned farmshed
                return;
            }

            FarmshedObjectManager nearestFarmshed = null;

            // Starting at float.MaxValue lets the first farmshed in range always be taken.
            float minDistanceSqr = float.MaxValue;
            float maxDistanceSqr = Config.FarmshedFieldsRadius * Config.FarmshedFieldsRadius;
            UnityEngine.Vector3 fieldPosition = p_field.DetectableTransform.transform.position;

            foreach (FarmshedObjectManager farmshed in _farmsheds) {
                float distanceSqr =
                    farmshed.Container.GameObject.transform.position.DistanceSquared(fieldPosition);
                if (distanceSqr > maxDistanceSqr || distanceSqr > minDistanceSqr) {
                    continue;
                }

                nearestFarmshed = farmshed;
                minDistanceSqr = distanceSqr;
            }

            if (nearestFarmshed != null) {
                nearestFarmshed.FieldsController.AddField(p_field);
            }
        }

        public void AddGrowMultiplier(object p_publisher, float p_multiplier) {
            // Replaces the publisher's earlier value rather than stacking with it.
            // RemoveGrowMultiplier takes the entry out again.
            _growTimeMultipliers[p_publisher] = p_multiplier;

            RecalculateGrowMultiplier();
        }

        public void RemoveGrowMultiplier(object p_publisher) {
            _growTimeMultipliers.Remove(p_publisher);

            RecalculateGrowMultiplier();
        }

        public void AddPlayerGrowMultiplier(object p_publisher, float p_multiplier) {
            _growTimePlayerMultipliers[p_publisher] = p_multiplier;

            RecalculatePlayerGrowMultiplier();
        }

        public void RemovePlayerGrowMultiplier(object p_publisher) {
            _growTimePlayerMultipliers.Remove(p_publisher);

            RecalculatePlayerGrowMultiplier();
        }

        private void RecalculateGrowMultiplier() {
            // Multipliers are averaged, not multiplied: 0.5 and 2 give 1.25. With no entries the
            // default of 1 applies.
            if (_growTimeMultipliers.Count == 0) {
                _growMultiplier = DefaultGrowMultiplier;

                return;
            }

            float sum = 0;
            _growTimeMultipliers.Values.ForEach(p_multiplier => sum += p_multiplier);

            _growMultiplier = sum / _growTimeMultipliers.Count;
        }

        /// <summary>
        /// Works the same way as RecalculateGrowMultiplier, on the player multipliers only.
        /// </summary>
        private void RecalculatePlayerGrowMultiplier() {
            if (_growTimePlayerMultipliers.Count == 0) {
                _playerGrowMultiplier = DefaultGrowMultiplier;

                return;
            }

            float sum = 0;
            _growTimePlayerMultipliers.Values.ForEach(p_multiplier => sum += p_multiplier);

            _playerGrowMultiplier = sum / _growTimePlayerMultipliers.Count;
        }

        /// <summary>
        /// Minute steps from the day clock and bulk time lapses go through the same per-field tick,
        /// with the count converted to float.
        /// </summary>
        private void TimeMinutesAddedHandler(byte p_minutes) {
            TickFields(p_minutes);
        }

        private void TimeLapseHandler(ulong p_minutes) {
            TickFields(p_minutes);
        }

        private void FarmshedDisposedHandler(IFarmshedObjectManager p_farmshedManager) {
            // Unsubscribes first so each disposal is handled once. Each field's farmshed is
            // cleared so AssignFieldToFarmshed does not skip it, and the field is then offered to
            // the nearest farmshed still in range. The list is cleared only after the loop, so it
            // is not changed while it is being enumerated.
            p_farmshedManager.OnDisposed -= FarmshedDisposedHandler;

            foreach (AgricultureInteractableManager agricultureField in p_farmshedManager.FieldsController.Fields) {
                agricultureField.Farmshed = null;

                AssignFieldToFarmshed(agricultureField);
            }

            UnityEngine.Debug.Log("Farmshed: reassign");
            p_farmshedManager.FieldsController.Fields.Clear();
        }
    }
}
