/*
 * Growing stage of a plot: a timer counts down from the config's Time, faster under a higher grow
 * multiplier, and the elapsed fraction picks which grow-stage prefab is shown. When the timer
 * reaches zero the stage executes on its own. Interacting instead removes the planting, pays out
 * loot by stage and returns the seed. The timer, stage count and current stage are saved, and Load
 * rebuilds the visuals only for the current controller.
 */
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Save.Logic;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Visualization.Logic;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic
{
	internal class AgricultureGrowingController : AgricultureStageController
	{
		private enum SaveKey : uint
		{
			Timer = 1,
			MaxStages = 2,
			CurrentStage = 3
		}

		private AgricultureGrowingStageConfigSO _growingConfig;
		private float _timer;
		private int _maxStages;
		private int _currentStage;

		/// <summary>
		/// Stage 0 means no grow-stage prefab has been spawned yet.
		/// </summary>
		public bool IsSeedsVisible => _currentStage == 0;

		public override UnityEngine.Material DecalMaterial => (Definition as AgricultureGrowingStageDefinitionSO).DecalMaterial;

		public override string ActionKey => "agriculture_remove";

		public override string SaveRegisterID => "de43e6a5-8b8e-4d98-972d-cd443cb39a20";

		public AgricultureGrowingController(ISceneContainer p_sceneContainer, AgricultureSceneConfigSO p_sceneConfig, AgricultureStageReferences p_references) : base(p_sceneContainer, p_sceneConfig, p_references)
		{
		}

		protected override void OnExecute()
		{
			DecalProjector.material = DefaultDecalMaterial;
		}

		protected override void OnEnable()
		{
			_growingConfig = Config as AgricultureGrowingStageConfigSO;
			_timer = _growingConfig.Time;
			_maxStages = _growingConfig.GrowStages.Length;
			_currentStage = 0;
		}

		protected override void OnDisable()
		{
			DestroyChild();
		}

		protected override void OnDestoyed()
		{
			RestoreSeedItem(SceneContainer.Project.Player);
		}

		protected override void OnTick(float p_minutes, float p_growMultiplier)
		{
			// Clamped at zero; with Time 60, a tick of 10 minutes at multiplier 1.5 takes the
			// timer from 60 to 45.
			_timer = Mathf.Max(_timer - p_minutes * p_growMultiplier, 0.0f);

			// With Time 60 and three grow stages, a timer of 45 gives (1 - 0.75) * 3 = 0.75, which
			// rounds to stage 1. A timer of 0 gives 3, whose prefab index 2 is still valid.
			int newStage = Mathf.RoundToInt(
				(1.0f - _timer / _growingConfig.Time) * _maxStages
			);

			// Only forward changes rebuild the prefab, so ticks within one stage change nothing
			// visible.
			if (newStage > _currentStage)
			{
				_currentStage = newStage;
				ChangeChild();
				DecalProjector.material = (Definition as AgricultureGrowingStageDefinitionSO).DecalMaterial;
			}

			if (_timer > 0.0f)
			{
				return;
			}

			Execute(null, true);
		}

		protected override void OnInteract(IObjectContainer p_objectContainer, AgricultureSchemeSO p_scheme, ToolItem p_usedToolItem)
		{
			IInventoryObjectManager inventoryManager = p_objectContainer.GetElement<IInventoryObjectManager>();
			// Stage 0 pays out the first list, and any later stage pays out the second.
			foreach (ItemReference loot in _currentStage == 0 ? _growingConfig.ItemsToAddAfterDestroyingStage0 : _growingConfig.ItemsToAddAfterDestroyingStage1)
			{
				inventoryManager?.Add(loot);
			}

			RestoreSeedItem(p_objectContainer);
			if (Definition.Vfx != null)
			{
				VisualizationUtils.SpawnVfx(Definition.Vfx, References.GameObject.transform.position, Vector3.one, 5.0f);
			}
			AudioManager.Post(Definition.Sfx, References.GameObject);
			Execute(p_objectContainer, false);
		}

		private void ChangeChild()
		{
			DestroyChild();
			// Grow stage N shows prefab N - 1, so callers must keep _currentStage at 1 or more.
			CreateChild(_growingConfig.GrowStages[_currentStage - 1]);
		}

		private void RestoreSeedItem(IObjectContainer p_objectContainer)
		{
			// OnDestoyed passes null here when the scene has no player, and then no seed is
			// returned.
			if (p_objectContainer == null)
			{
				return;
			}

			p_objectContainer
				.GetElement<IInventoryObjectManager>()?
				.Add(Scheme.SeedScheme);
		}

		public override void Save(ISaveRegisterController p_register)
		{
			base.Save(p_register);
			p_register.SetValue((uint)SaveKey.Timer, _timer);
			p_register.SetValue((uint)SaveKey.MaxStages, _maxStages);
			p_register.SetValue((uint)SaveKey.CurrentStage, _currentStage);
		}

		public override bool Load(ILoadRegisterController p_register, bool p_currentController)
		{
			if (!base.Load(p_register, p_currentController))
			{
				return false;
			}

			_timer = p_register.GetValue<float>((uint)SaveKey.Timer);
			_maxStages = p_register.GetValue<int>((uint)SaveKey.MaxStages);
			_currentStage = p_register.GetValue<int>((uint)SaveKey.CurrentStage);

			if (p_currentController)
			{
				// Stage 0 has no prefab, and ChangeChild would index below zero.
				if (_currentStage > 0)
				{
					ChangeChild();
				}

				if (IsSeedsVisible)
				{
					DecalProjector.material = (Definition as AgricultureGrowingStageDefinitionSO).DecalMaterial;
				}
			}

			return true;
		}
	}
}
