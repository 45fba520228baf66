/*
 * Writes the game object of the field in the settler's current farmshed order into _feld, so later
 * instructions can act on that field. The character from _character leads to its workplace AI
 * manager, whose farmshed holds the orders. Nothing is written when there is no farmshed workplace
 * or no order.
 */
namespace ElleLia.VF.Agriculture.Logic
{
    using System.Threading.Tasks;
    using ElleLia.Core.Extensions;
    using ElleLia.VF.Settlement.Logic;
    using GameCreator.Runtime.Characters;
    using GameCreator.Runtime.Common;
    using GameCreator.Runtime.Variables;
    using GameCreator.Runtime.VisualScripting;
    using UnityEngine;

    [Title("Farmshed Get Field Position")]
    [Category("EVVOVO/Farmshed/Farmshed Get Field Position")]
    [Image(typeof(IconVector3), ColorTheme.Type.Purple)]
    [Version(1, 0, 2)]
    [System.Serializable]
    public class InstructionFarmshedGetFieldPosition : Instruction
    {
        [SerializeField]
        protected PropertyGetGameObject _character = GetGameObjectPlayer.Create();
        [SerializeField]
        protected PropertySetGameObject _feld = new();

        public override string Title => $"Farmshed Get Field Position on {this._character}";

        protected override Task Run(Args p_args)
        {
            var container = this._character.GetContainer(p_args);

            var aiManager = container.GetElement<IWorkplaceAiManager>();

            if (aiManager?.Workplace is not FarmshedObjectManager farmshedManager)
            {
                return DefaultResult;
            }

            var order = farmshedManager.OrdersController.GetOrder(aiManager.Settler);

            // A settler without an order leaves _feld holding whatever it held before.
            if (order == null)
            {
                return DefaultResult;
            }

            // The game object comes from the container of the field assigned to the order.
            GameObject fieldGameObject = order.Field.Container.GameObject;

            this._feld.Set(fieldGameObject, p_args);

            return DefaultResult;
        }
    }
}
