/*
 * Finds the field nearest the character whose current controller is AgriculturePloughedController
 * and whose order has no settler. It then binds that order to the field and the settler and writes
 * the field's game object into _field. A character without a farmshed workplace, or with no
 * matching field, leaves everything unchanged.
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

    [Title("Farmshed Get Field To Plough")]
    [Category("EVVOVO/Farmshed/Farmshed Get Field To Plough")]
    [Image(typeof(IconVector3), ColorTheme.Type.Purple)]
    [Version(1, 0, 2)]
    [System.Serializable]
    public class InstructionFarmshedGetFieldToPlough : Instruction
    {
        [SerializeField]
        [HideInInspector]
        protected PropertyGetGameObject _character = GetGameObjectSelf.Create();
        [SerializeField]
        protected PropertySetGameObject _field = new();

        public override string Title => "Farmshed Get Field To Plough";

        protected override Task Run(Args p_args)
        {
            var container = this._character.GetContainer(p_args);

            var aiManager = container.GetElement<IWorkplaceAiManager>();

            if (aiManager?.Workplace is not FarmshedObjectManager farmshedManager)
            {
                return DefaultResult;
            }

            var characterPosition = container.GameObject.transform.position;

            var field = farmshedManager.FieldsController.GetClosestField(characterPosition, (p_field) =>
            {
                // The property pattern fails on a null order, so fields without any order are
                // skipped along with fields whose order already has a Settler.
                return p_field.CurrentController is AgriculturePloughedController && farmshedManager.OrdersController.GetOrderOrDefault(p_field) is { Settler: null };
            });

            if (field == null)
            {
                return DefaultResult;
            }

            // The order is fetched again for the chosen field. If that returns null, the method
            // exits with no assignment.
            var order = farmshedManager.OrdersController.GetOrderOrDefault(field);

            if (order == null)
            {
                return DefaultResult;
            }

            // The order is tied to the chosen field and to this settler before the field's game
            // object is published to _field.
            order.AssignField(field);
            order.AssignSetter(aiManager.Settler);

            this._field.Set(field.Container.GameObject, p_args);

            return DefaultResult;
        }
    }
}
