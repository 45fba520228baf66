/*
 * Condition that tells whether the character's settler may work one given field right now. It gets
 * the farmshed from the workplace AI manager, then the settler's current order from the orders
 * controller. It then asks the field's active controller whether it can interact with that order.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Extensions;
using ElleLia.VF.Settlement.Logic;
using GameCreator.Runtime.Common;
using GameCreator.Runtime.Variables;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic
{
    [Serializable]
    [Version(1, 0, 2)]
    [Title("Farmshed Can Interact With Field")]
    [Category("EVVOVO/Farmshed/Farmshed Can Interact With Field")]
    [Image(typeof(IconVector3), ColorTheme.Type.TextLight)]

    public class ConditionCanInteractWithField : ObjectContainerCondition<IWorkplaceAiManager>
    {
        [SerializeField] protected PropertySetGameObject _field = new();
        protected override string Summary => $"Can {_character} Interact With Field";

        protected override bool Result(Args p_args, IObjectContainer p_container, IWorkplaceAiManager p_manager)
        {
            // A null manager, or a workplace other than a farmshed, gives false before any order
            // lookup.
            if (p_manager?.Workplace is not FarmshedObjectManager farmshed)
            {
                return false;
            }

            // Orders are looked up by settler, so a settler without an order in this farmshed
            // fails the condition.
            FarmshedOrderController order = farmshed.OrdersController.GetOrder(p_manager.Settler);

            if (order == null)
            {
                return false;
            }

            GameObject field = _field.Get(p_args);

            // An object that is not one of the farmshed's fields gives false.
            return farmshed.FieldsController.GetField(field)?.CurrentController.CanInteract(order) == true;
        }
    }
}
