/*
 * Fertilize stage of a plot: it checks that the actor can supply fertilizer, consumes one unit on
 * interaction and keeps that fertilizer's growing-speed modifier as the multiplier it reports.
 * Players must have a fertilizer equipped and in stock, and they get a warning when none is
 * equipped. Other actors, such as a farmshed order's settler, use the first fertilizer found in
 * their inventory. The effects and Execute run only after a successful removal, and the multiplier
 * resets to 1 on enable and is saved and loaded with the base state.
 */
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Save.Logic;
using ElleLia.VF.Agriculture.Data;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Notification.Logic;
using ElleLia.VF.Visualization.Logic;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic
{
	internal class AgricultureFertillizedController : AgricultureStageController
	{
		private enum SaveKey : uint
		{
			/// <summary>
			/// Save writes the multiplier under this key and Load reads it back, so both must use
			/// this same value.
			/// </summary>
			GrowMultiplier = 1
		}

		/// <summary>
		/// Stays 1.0 until a fertilizer is consumed, then holds that item's GrowingSpeedModifier.
		/// </summary>
		private float _growMultiplier = 1.0f;

		private INotificationSceneManager _notificationManager;

		public override string ActionKey => "agriculture_fertilize";

		public override string SaveRegisterID => "62e91d7e-bfe7-4b9b-a2d7-205159aece17";

		public override UnityEngine.Material DecalMaterial => (Definition as AgricultureFertillizedStageDefinitionSO).DecalMaterial;

		public AgricultureFertillizedController(ISceneContainer p_sceneContainer, AgricultureSceneConfigSO p_sceneConfig, AgricultureStageReferences p_references) : base(p_sceneContainer, p_sceneConfig, p_references)
		{
			_notificationManager = SceneContainer.GetElement<INotificationSceneManager>(true);
		}

		protected override void OnEnable()
		{
			_growMultiplier = 1.0f;
		}

		public override bool CanInteract(IObjectContainer p_objectContainer)
		{

			IAgricultureObjectManager agricultureManager = p_objectContainer.GetElement<IAgricultureObjectManager>();
			if (agricultureManager == null || agricultureManager.FertilizerItem == null)
			{
				// This warning appears only when the manager or the equipped fertilizer is
				// missing; a missing or empty stack below returns false without a message.
				_notificationManager.Print(new WarningNotification((Definition as AgricultureFertillizedStageDefinitionSO).EquipFertilizerNotificationText));
				return false;
			}

			IInventoryObjectManager inventoryManager = p_objectContainer.GetElement<IInventoryObjectManager>();
			// With no inventory the null-conditional leaves the stack null, and the next check
			// rejects it along with stacks of zero or fewer.
			ItemStack fertilizerStack = inventoryManager?.GetStack(agricultureManager.FertilizerItem);
			if (inventoryManager == null || fertilizerStack == null || fertilizerStack.Amount <= 0)
			{
				return false;
			}

			return true;
		}

		public override bool CanInteract(FarmshedOrderController p_orderController)
		{
			// Accepts any fertilizer type in the settler's inventory, which matches
			// RemoveFertilizerFromAI taking whichever fertilizer it reaches first.
			foreach (Dictionary<string, ItemStack> itemStacks in p_orderController
				.Settler.Container
				.GetElement<IInventoryObjectManager>()
				.ItemStacksLookup.Values)
			{
				foreach (ItemStack itemStack in itemStacks.Values)
				{
					if (itemStack.Item is FertilizerItem)
					{
						return true;
					}
				}
			}

			return false;
		}

		public override float GetGrowMultiplier()
		{
			return _growMultiplier;
		}

		protected override void OnExecute()
		{
			var material = (Definition as AgricultureFertillizedStageDefinitionSO).DecalMaterial;
			DecalProjector.material = material;
		}

		protected override void OnInteract(IObjectContainer p_objectContainer, AgricultureSchemeSO p_scheme, ToolItem p_usedToolItem)
		{
			// When no fertilizer could be removed, the stage stays as it is, with no effects and
			// no Execute.
			if(!RemoveFerilizer(p_objectContainer))
				return;
				
			if (Definition.Vfx != null)
			{
				VisualizationUtils.SpawnVfx(Definition.Vfx, References.GameObject.transform.position, Vector3.one, 5.0f);
			}
			AudioManager.Post(Definition.Sfx, References.GameObject);
			Execute(p_objectContainer, true);
		}

		public bool RemoveFerilizer(IObjectContainer p_objectContainer)
		{
			IInventoryObjectManager inventoryManager = p_objectContainer.GetElement<IInventoryObjectManager>();

			if (inventoryManager == null)
			{
				return false;
			}

			if (p_objectContainer.IsPlayer)
			{
				return RemoveFertilizerFromPlayer(inventoryManager, p_objectContainer);
			}

			// Any non-player container takes the inventory scan rather than the equipped-item
			// path.
			return RemoveFertilizerFromAI(inventoryManager);
		}

		private bool RemoveFertilizerFromPlayer(IInventoryObjectManager p_inventoryManager, IObjectContainer p_objectContainer)
		{
			IAgricultureObjectManager agricultureManager = p_objectContainer.GetElement<IAgricultureObjectManager>();

			if (agricultureManager == null)
			{
				return false;
			}

			FertilizerItem fertilizer = agricultureManager.FertilizerItem;
			if (fertilizer == null)
			{
				return false;
			}

			if (p_inventoryManager.Remove(fertilizer))
			{
				// The multiplier changes only after the item has actually been removed.
				_growMultiplier = fertilizer.GrowingSpeedModifier;
				return true;
			}

			return false;
		}

		private bool RemoveFertilizerFromAI(IInventoryObjectManager p_inventoryManager)
		{
			foreach (Dictionary<string, ItemStack> itemStacks in p_inventoryManager.ItemStacksLookup.Values)
			{
				foreach (ItemStack itemStack in itemStacks.Values)
				{
					// A failed Remove moves on to the next stack. Returning right after a
					// successful one means the dictionaries are never enumerated again after being
					// changed.
					if (itemStack.Item is FertilizerItem fertilizer &&
						p_inventoryManager.Remove(fertilizer))
					{
						_growMultiplier = fertilizer.GrowingSpeedModifier;
						return true;
					}
				}
			}

			return false;
		}

		public override void Save(ISaveRegisterController p_register)
		{
			base.Save(p_register);
			p_register.SetValue((uint)SaveKey.GrowMultiplier, _growMultiplier);
		}

		public override bool Load(ILoadRegisterController p_register, bool p_currentController)
		{
			// A failed base load is passed on and leaves the multiplier untouched.
			if (!base.Load(p_register, p_currentController))
			{
				return false;
			}
			_growMultiplier = p_register.GetValue<float>((uint)SaveKey.GrowMultiplier);

			return true;
		}
	}
}
