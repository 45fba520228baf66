/*
 * Harvest stage of a plot: on enable it spawns the grown prefab and counts down the config's
 * TimeToSpoil in raw minutes, executing with false when it runs out. A harvest gives the
 * configured crop amount plus at most one bonus crop. The bonus chance comes from a queue of
 * per-harvest chances fed by the tool's tier. The harvest then adds any extra loot, records items
 * for non-player harvesters and raises OnHarvest. The timer and the chance queue are saved and
 * restored.
 */
using System.Collections.Generic;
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
	internal class AgricultureGrowthController : AgricultureStageController
	{
		private enum SaveKey : uint
		{
			Timer = 1,
			Chances = 2
		}

		/// <summary>
		/// Entry i holds the chances for the i-th upcoming harvest, with one value per tool use
		/// that added to it. At each harvest entry 0 is summed and removed.
		/// </summary>
		private readonly List<List<float>> _chances;
		private AgricultureGrowthStageConfigSO _growthConfig;
		private float _timer;

		public override UnityEngine.Material DecalMaterial => DefaultDecalMaterial;

		public override string ActionKey => "agriculture_harvest";

		public override string SaveRegisterID => "d840cbf0-ea36-4d0a-b6b4-da08f396fb52";

		public AgricultureGrowthStageConfigSO GrowthConfig => _growthConfig;

		public event System.Action<AgricultureGrowthController, IObjectContainer, int> OnHarvest;

		public AgricultureGrowthController(ISceneContainer p_sceneContainer, AgricultureSceneConfigSO p_config, AgricultureStageReferences p_references) : base(p_sceneContainer, p_config, p_references)
		{
			_chances = new List<List<float>>();
		}

		protected override void OnEnable()
		{
			_growthConfig = Config as AgricultureGrowthStageConfigSO;
			_timer = _growthConfig.TimeToSpoil;
			CreateChild(_growthConfig.GrowthPrefab);
		}

		protected override void OnTick(float p_minutes, float p_growMultiplier)
		{
			// Unlike the growing stage, the grow multiplier does not speed up spoiling.
			_timer -= p_minutes;

			if (_timer <= 0.0f)
			{
				Execute(null, false);
			}
		}

		protected override void OnExecute()
		{
			DecalProjector.material = DefaultDecalMaterial;
			DestroyChild();
		}

		protected override void OnInteract(IObjectContainer p_objectContainer, AgricultureSchemeSO p_scheme, ToolItem p_usedToolItem)
		{
			IInventoryObjectManager inventoryManager = p_objectContainer.GetElement<IInventoryObjectManager>();
			ItemsDatabaseSO itemDatabase = p_objectContainer.Scene.Project.Databases.GetElement<ItemsDatabaseSO>();

			if (p_usedToolItem != null)
			{
				List<float> nextAdditionalChances = SceneConfig.GetShowTierAdditionProductsChances(p_usedToolItem.Tier);
				// Tool chances are queued even when the harvester has no inventory, but the queue
				// is used up only inside the inventory branch below.
				AddChanceToNextAdditionalProducts(nextAdditionalChances);
			}

			if (inventoryManager != null)
			{
				UlongID id = new UlongID(_growthConfig.CropsScheme.ElementID.Value, 0);
				int cropAmount = _growthConfig.CropsAmount;

				// If a tier gives [0.2, 0.1], a first harvest queues [[0.2], [0.1]] and uses 0.2.
				// A second such harvest makes [[0.1, 0.2], [0.1]] and uses 0.3.
				float chance = CalculateChanceForAdditional();
				// A sum of 0 never adds a crop and a sum above 1 always does; at most one crop is
				// added.
				if (Random.Range(0f, 1f) < chance)
				{
					cropAmount++;
				}

				Item newItem = itemDatabase.CreateEntityInstance(p_objectContainer.Scene, id, "", true);
				if (!p_objectContainer.IsPlayer)
				{
					p_objectContainer.GetElement<IAgricultureAiManager>(true).AddCollectedItem(newItem, cropAmount);
				}
				inventoryManager.Add(newItem, cropAmount);
				// The reported amount includes any bonus crop but not the additional loot.
				OnHarvest?.Invoke(this, p_objectContainer, cropAmount);
				foreach (ItemReference loot in _growthConfig.AdditionalLoot)
				{
					UlongID lootId = new UlongID(loot.ItemScheme.ElementID.Value, 0);
					Item lootItem = itemDatabase.CreateEntityInstance(p_objectContainer.Scene, lootId, "", true);
					if (!p_objectContainer.IsPlayer)
					{
						p_objectContainer.GetElement<IAgricultureAiManager>(true).AddCollectedItem(lootItem, loot.GetAmount());
					}
					inventoryManager.Add(lootItem, loot.GetAmount());
				}
			}

			if (Definition.Vfx != null)
			{
				VisualizationUtils.SpawnVfx(Definition.Vfx, References.GameObject.transform.position, Vector3.one, 5.0f);
			}
			AudioManager.Post(Definition.Sfx, References.GameObject);
			Execute(p_objectContainer, true);
		}

		private void AddChanceToNextAdditionalProducts(List<float> p_nextAdditionalChances)
		{
			for (int i = 0; i < p_nextAdditionalChances.Count; i++)
			{
				if (i >= _chances.Count)
				{
					_chances.Add(new List<float>
					{
						p_nextAdditionalChances[i]
					});
				}
				else
				{
					_chances[i].Add(p_nextAdditionalChances[i]);
				}
			}
		}

		private float CalculateChanceForAdditional()
		{
			if (_chances.Count == 0)
			{
				return 0.0f;
			}

			float returnValue = 0.0f;
			for (int i = 0; i < _chances[0].Count; i++)
			{
				returnValue += _chances[0][i];
			}

			// Removing the front entry moves the next harvest's chances to index 0.
			_chances.RemoveAt(0);

			return returnValue;
		}

		public override void Save(ISaveRegisterController p_register)
		{
			base.Save(p_register);
			p_register.SetValue((uint)SaveKey.Timer, _timer);
			p_register.SetValue((uint)SaveKey.Chances, _chances.Select(x => x.ToArray()).ToArray());
		}

		public override bool Load(ILoadRegisterController p_register, bool p_currentController)
		{
			if (!base.Load(p_register, p_currentController))
			{
				return false;
			}

			_timer = p_register.GetValue<float>((uint)SaveKey.Timer);
			_chances.Clear();
			// Clearing first makes loading replace the queue rather than append to it.
			_chances.AddRange(p_register.GetValue<float[][]>((uint)SaveKey.Chances).Select(x => x.ToList()));

			return true;
		}
	}
}
