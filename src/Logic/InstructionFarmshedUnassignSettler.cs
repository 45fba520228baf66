/*
 * Game Creator instruction that detaches the settler from the farmshed order linked to a chosen
 * field. It uses the same lookup as the complete-order instruction, from the character's workplace
 * through the field's interactable manager to its order.
 */
using System;
using System.Threading.Tasks;
using ElleLia.Core.Extensions;
using ElleLia.VF.Settlement.Logic;
using GameCreator.Runtime.Characters;
using GameCreator.Runtime.Common;
using GameCreator.Runtime.VisualScripting;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Logic
{
    [Title("Farmshed Unassign Settler")]
    [Category("EVVOVO/Farmshed/Farmshed Unassign Settler")]
    [ImageAttribute(typeof(IconVector3), ColorTheme.Type.Blue)]
    [Version(1, 0, 2)]
    [Serializable]
    public class InstructionFarmshedUnassignSettler : Instruction
    {
        public override string Title { get; } = "Farmshed Unassign Settler";

        [SerializeField] protected PropertyGetGameObject _character = GetGameObjectPlayer.Create();
        [SerializeField] protected PropertyGetGameObject _field = new PropertyGetGameObject();

        protected override Task Run(Args p_args)
        {
            IWorkplaceAiManager workplaceManager = _character.GetContainer(p_args).GetElement<IWorkplaceAiManager>();
            // Without a workplace manager, or when the workplace is not a farmshed, nothing is
            // changed.
            if (!(workplaceManager?.Workplace is FarmshedObjectManager farmshedObject)) return DefaultResult;
            GameObject field = _field.Get(p_args);
            var interactableManager = farmshedObject.FieldsController.GetField(field);
            var order = farmshedObject.OrdersController.GetOrderOrDefault(interactableManager);
            // A field with no order leaves nothing to unassign.
            if (order == null) return DefaultResult;
            // Passing null to AssignSetter is how the settler is unassigned; unlike the
            // complete-order instruction, the order is not completed.
            order.AssignSetter(null);
            return DefaultResult;
        }
    }
}
