/*
 * Gets an order for the settler from a farmshed and writes the game object of the order's field
 * into _field. Unlike the position lookup, this one goes through the orders controller's
 * ResolveOrder instead of reading an existing order. It does so only when the controller reports
 * free orders.
 */
namespace ElleLia.VF.Agriculture.Logic
{
    using System.Threading.Tasks;
    using ElleLia.Core.Extensions;
    using ElleLia.VF.Settlement.Logic;
    using GameCreator.Runtime.Characters;
    using GameCreator.Runtime.Common;
    using GameCreator.Runtime.VisualScripting;
    using UnityEngine;

    [Title("Farmshed Get Field To Fertilize")]
    [Category("EVVOVO/Farmshed/Farmshed Get Field To Fertilize")]
    [Image(typeof(IconVector3), ColorTheme.Type.Purple)]
    [Version(1, 0, 2)]
    [System.Serializable]
    public class InstructionFarmshedGetFieldToFertilize : Instruction
    {
        [SerializeField]
        [HideInInspector]
        protected PropertyGetGameObject _character = GetGameObjectSelf.Create();
        [SerializeField]
        protected PropertySetGameObject _field = new();

        public override string Title => "Farmshed Get Field To Fertilize";

        protected override Task Run(Args p_args)
        {
            var container = this._character.GetContainer(p_args);

            var aiManager = container.GetElement<IWorkplaceAiManager>();

            if (aiManager?.Workplace is not FarmshedObjectManager farmshedManager)
            {
                return DefaultResult;
            }

            // A free-order count of zero or less stops here, before ResolveOrder is called.
            if (farmshedManager.OrdersController.GetFreeOrdersAmount() <= 0)
            {
                return DefaultResult;
            }

            var order = farmshedManager.OrdersController.ResolveOrder(aiManager.Settler);

            // When ResolveOrder returns null, _field keeps its previous value.
            if (order == null)
            {
                return DefaultResult;
            }

            GameObject fieldGameObject = order.Field.Container.GameObject;

            this._field.Set(fieldGameObject, p_args);

            return DefaultResult;
        }
    }
}
