/*
 * Game Creator instruction that completes the farmshed order linked to a chosen field. It resolves
 * the character's workplace and requires it to be a farmshed. It then maps the field object to its
 * interactable manager and asks the orders controller for that manager's order.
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
    [Title("Farmshed Complete Order")]
    [Category("EVVOVO/Farmshed/Farmshed Complete Order")]
    [ImageAttribute(typeof(IconVector3), ColorTheme.Type.Blue)]
    [Version(1, 0, 2)]
    [Serializable]
    public class InstructionFarmshedCompleteOrder : Instruction
    {
        public override string Title { get; } = "Farmshed Complete Order";

        [SerializeField] protected PropertyGetGameObject _character = GetGameObjectPlayer.Create();
        [SerializeField] protected PropertyGetGameObject _field = new PropertyGetGameObject();

        protected override Task Run(Args p_args)
        {
            IWorkplaceAiManager workplaceManager = _character.GetContainer(p_args).GetElement<IWorkplaceAiManager>();
            // A missing workplace manager, or a workplace that is not a farmshed, ends the
            // instruction without effect.
            if (!(workplaceManager?.Workplace is FarmshedObjectManager farmshedObject)) return DefaultResult;
            GameObject field = _field.Get(p_args);
            var interactableManager = farmshedObject.FieldsController.GetField(field);
            var order = farmshedObject.OrdersController.GetOrderOrDefault(interactableManager);
            // No order exists for this field, so there is nothing to complete.
            if (order == null) return DefaultResult;
            order.Complete();
            // Every path returns DefaultResult straight away, since all the work is synchronous.
            return DefaultResult;
        }
    }
}
