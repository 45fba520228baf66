/*
 * Handles the sown stage of a field plot. Interacting takes one seed of the chosen scheme from the
 * interactor's inventory, remembers that scheme, plays effects and executes the stage. Executing
 * looks up the scheme's sown stage config and swaps the plot's decal material. Interaction is
 * allowed only when the interactor, or a farmshed order's settler, holds at least one seed. The
 * chosen scheme is saved by element ID under key 1, so loading can rebuild the config without a
 * new interaction.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Save.Data;
using ElleLia.Core.Save.Logic;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Visualization.Logic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;

namespace ElleLia.VF.Agriculture.Logic
{
    internal class AgricultureSowedController : AgricultureStageController
    {
        /// <summary>
        /// Sown stage config taken from the cached scheme; set by OnExecute or, after loading, by
        /// Load while it is still null.
        /// </summary>
        private AgricultureSownStageConfigSO _sownConfig;

        /// <summary>
        /// Scheme whose seed was used by the last interaction; OnExecute and Load both read it, so
        /// it must be set before either resolves the config.
        /// </summary>
        private AgricultureSchemeSO _cacheScheme;
        public AgricultureSchemeSO CacheScheme => _cacheScheme;

        [CanBeNull]
        public override Material DecalMaterial => _cacheDecalMat;
        /// <summary>
        /// Decal material from the sown config; it can be null, and then the projector keeps the
        /// material it already has.
        /// </summary>
        private Material _cacheDecalMat;

        public override string ActionKey => "agriculture_sow";
        public override string SaveRegisterID => "e958415b-93ce-4ef3-a6e2-5530efd924a9";

        public AgricultureSowedController(ISceneContainer p_sceneContainer, AgricultureSceneConfigSO p_config, AgricultureStageReferences p_references) : base(p_sceneContainer, p_config, p_references)
        {
        }

        protected override void OnDisable()
        {
        }

        protected override void OnExecute()
        {
            // Relies on _cacheScheme being set, which OnInteract does just before it calls
            // Execute.
            _sownConfig = (AgricultureSownStageConfigSO)_cacheScheme.GetStageConfig(Definition);
            _cacheDecalMat = _sownConfig.DecalMaterial;

            if (_cacheDecalMat != null)
            {
                DecalProjector.material = _cacheDecalMat;
            }
        }

        protected override void OnInteract(IObjectContainer p_objectContainer, AgricultureSchemeSO p_scheme, ToolItem p_usedToolItem)
        {
            // Without an inventory there is nothing to take a seed from, so the stage is neither
            // charged nor executed.
            if (p_objectContainer.GetElement<IInventoryObjectManager>(false) is not { } inventory)
            {
                return;
            }

            // The seed stack is looked up by the scheme's seed element ID widened to a UlongID,
            // and exactly one seed is removed per sowing.
            var itemID = new UlongID(p_scheme.SeedScheme.ElementID.Value);
            var seedItem = inventory.GetStack(itemID).Item as SeedItem;
            inventory.Remove(seedItem, 1);

            // Cached before Execute so that OnExecute can resolve this scheme's stage config.
            _cacheScheme = p_scheme;

            if (Definition.Vfx != null)
            {
                VisualizationUtils.SpawnVfx(Definition.Vfx, References.GameObject.transform.position, Vector3.one, 5);
            }

            AudioManager.Post(Definition.Sfx, References.GameObject);

            Execute(p_objectContainer);
        }

        public override bool CanInteract(IObjectContainer p_objectContainer)
        {
            // The interactor must have a seed item set in its agriculture manager and at least one
            // of that item in its inventory.
            if (p_objectContainer.GetElement<IAgricultureObjectManager>(false) is not { } agricultureManager || agricultureManager.SeedsItem == null)
            {
                return false;
            }

            if (p_objectContainer.GetElement<IInventoryObjectManager>(false) is not { } inventory || inventory.GetStack(agricultureManager.SeedsItem) is not { } stack || stack.Amount <= 0)
            {
                return false;
            }

            return true;
        }

        public override bool CanInteract(FarmshedOrderController p_orderController)
        {
            // Here the settler's inventory is required (true), and the order's scheme decides
            // which seed must be in stock.
            if (p_orderController.Settler.Container.GetElement<IInventoryObjectManager>(true).GetStack(p_orderController.Scheme.SeedScheme) is not { } stack || stack.Amount <= 0)
            {
                return false;
            }

            return true;
        }

        public override void Save(ISaveRegisterController p_register)
        {
            base.Save(p_register);
            // Key 1 holds the scheme ID and key 0 is written by the base for DisableTick; when no
            // scheme is cached, the default ID is written.
            p_register.SetValue(1u, _cacheScheme?.ElementID ?? default);
        }

        public override bool Load(ILoadRegisterController p_register, bool p_currentController)
        {
            if (!base.Load(p_register, p_currentController))
            {
                return false;
            }

            var elementID = p_register.GetValue<UintID>(1);
            // A default ID means nothing was sown when the game was saved, so only the base state
            // is restored.
            if (elementID == default)
            {
                return true;
            }

            _cacheScheme = SceneContainer.Project.Databases.GetDatabaseElement<AgricultureSchemeSO>(elementID, true);

            // Config and decal material are rebuilt only if nothing has set them yet; the
            // projector's material is not reassigned here.
            if (_sownConfig == null)
            {
                _sownConfig = (AgricultureSownStageConfigSO)_cacheScheme.GetStageConfig(Definition);
                _cacheDecalMat = _sownConfig.DecalMaterial;
            }

            return true;
        }
    }
}
