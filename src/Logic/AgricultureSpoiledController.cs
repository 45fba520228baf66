/*
 * Handles the spoiled stage of a plot. While the stage is enabled it shows the spoiled prefab as a
 * child of the plot object. Clearing the plot gives the interactor plant waste, plays effects and
 * executes the stage, which puts back the projector's default decal. Interactors that are not the
 * player also report the waste to their agriculture AI manager.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Visualization.Logic;
using System;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic
{
    internal class AgricultureSpoiledController : AgricultureStageController
    {
        private AgricultureSpoiledStageConfigSO _spoiledConfig;

        public override Material DecalMaterial => DefaultDecalMaterial;
        public override string ActionKey => "agriculture_clear";
        public override string SaveRegisterID => "ea1b0043-3ed6-4cc4-81d2-98be9bd00157";

        public AgricultureSpoiledController(ISceneContainer p_sceneContainer, AgricultureSceneConfigSO p_config, AgricultureStageReferences p_references) : base(p_sceneContainer, p_config, p_references)
        {
        }

        protected override void OnEnable()
        {
            // Config is set by the base Enable from the scheme before this hook runs, and the cast
            // expects a spoiled stage config.
            _spoiledConfig = Config as AgricultureSpoiledStageConfigSO;
            CreateChild(_spoiledConfig.SpoiledPrefab);
        }

        protected override void OnDisable()
        {
            // Removes the child that OnEnable created, which is the first child of the plot
            // object.
            DestroyChild();
        }

        protected override void OnExecute()
        {
            DecalProjector.material = DefaultDecalMaterial;
        }

        protected override void OnInteract(IObjectContainer p_objectContainer, AgricultureSchemeSO p_scheme, ToolItem p_usedToolItem)
        {
            var inventory = p_objectContainer.GetElement<IInventoryObjectManager>(false);
            var database = p_objectContainer.Scene.Project.Databases.GetElement<ItemsDatabaseSO>();

            var itemID = new UlongID(_spoiledConfig.PlantWasteReference.ItemScheme.ElementID.Value);
            // A new item instance is created from the waste reference's scheme ID with an empty
            // GUID string; GetAmount decides how many are added.
            var spoiledItem = database.CreateEntityInstance(p_objectContainer.Scene, itemID, Guid.Empty.ToString(), true);
            var amount = _spoiledConfig.PlantWasteReference.GetAmount();
            inventory.Add(spoiledItem, amount);

            // Only interactors that are not the player record the waste, and for them the AI
            // manager is required (true).
            if (!p_objectContainer.IsPlayer)
            {
                var agricultureManager = p_objectContainer.GetElement<IAgricultureAiManager>(true);
                agricultureManager.AddCollectedItem(spoiledItem, amount);
            }

            if (Definition.Vfx != null)
            {
                VisualizationUtils.SpawnVfx(Definition.Vfx, References.GameObject.transform.position, Vector3.one, 5);
            }

            AudioManager.Post(Definition.Sfx, References.GameObject);

            Execute(p_objectContainer);
        }
    }
}
