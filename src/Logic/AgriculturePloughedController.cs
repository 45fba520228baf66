/*
 * Plough stage of a plot: interacting with a tool sets the grow multiplier from the hoe tier in
 * the scene config, then plays the effects and executes. Without a tool the multiplier stays at
 * the 1.0 set on enable. The value is reported through GetGrowMultiplier and is saved and loaded
 * alongside the base state.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Save.Logic;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Visualization.Logic;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic
{
	internal class AgriculturePloughedController : AgricultureStageController
	{
		private enum SaveKey : uint
		{
			GrowMultiplier = 1
		}

		private float _growMultiplier = 1.0f;

		/// <summary>
		/// OnExecute also applies this material to the decal projector.
		/// </summary>
		public override UnityEngine.Material DecalMaterial => (Definition as AgriculturePloughedStageDefinitionSO).DecalMaterial;

		public override string ActionKey => "agriculture_plough";

		public override string SaveRegisterID => "95c4ae2e-d4e4-4c1f-95a0-0f66db223cc2";

		public AgriculturePloughedController(ISceneContainer p_sceneContainer, AgricultureSceneConfigSO p_config, AgricultureStageReferences p_references) : base(p_sceneContainer, p_config, p_references)
		{
		}

		protected override void OnEnable()
		{
			_growMultiplier = 1.0f;
		}

		protected override void OnExecute()
		{
			UnityEngine.Material material = (Definition as AgriculturePloughedStageDefinitionSO).DecalMaterial;
			DecalProjector.material = material;
		}

		protected override void OnInteract(IObjectContainer p_objectContainer, AgricultureSchemeSO p_scheme, ToolItem p_usedToolItem)
		{
			if (p_usedToolItem != null)
			{
				// Each ploughing with a tool overwrites the value, so only the last tool's tier
				// counts.
				_growMultiplier = SceneConfig.GetHoeTierGrowMultiplier(p_usedToolItem.Tier);
			}

			if (Definition.Vfx != null)
			{
				VisualizationUtils.SpawnVfx(Definition.Vfx, References.GameObject.transform.position, Vector3.one, 5.0f);
			}
			AudioManager.Post(Definition.Sfx, References.GameObject);
			Execute(p_objectContainer, true);
		}

		public override float GetGrowMultiplier()
		{
			return _growMultiplier;
		}

		public override void Save(ISaveRegisterController p_register)
		{
			base.Save(p_register);
			p_register.SetValue((uint)SaveKey.GrowMultiplier, _growMultiplier);
		}

		public override bool Load(ILoadRegisterController p_register, bool p_currentController)
		{
			// A failed base load is passed on without reading the multiplier.
			if (!base.Load(p_register, p_currentController))
			{
				return false;
			}
			_growMultiplier = p_register.GetValue<float>((uint)SaveKey.GrowMultiplier);

			return true;
		}
	}
}
