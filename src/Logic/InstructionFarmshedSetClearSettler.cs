/*
 * Instruction that claims the farmshed's clear slot for the character's settler when no settler
 * holds it. ConditionIsClearSettler checks the claim, and InstructionFarmshedClearField releases
 * it once no fields remain to clear.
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
    [Serializable]
    [Version(1, 0, 2)]
    [Title("Farmshed Set Clear Settler")]
    [Category("EVVOVO/Farmshed/Farmshed Set Clear Settler")]
    [Image(typeof(IconVector3), ColorTheme.Type.TextLight)]
    public class InstructionFarmshedSetClearSettler : Instruction
    {
        [SerializeField] protected PropertyGetGameObject _character = GetGameObjectPlayer.Create();

        public override string Title => $"Farmshed Set Clear {_character} Settler";

        protected override Task Run(Args p_args)
        {
            var container = _character.GetContainer(p_args);
            var manager = container.GetElement<IWorkplaceAiManager>(false);

            if (manager?.Workplace is not FarmshedObjectManager farmshed) return DefaultResult;

            // An existing holder is never replaced, so the first settler to run this keeps the
            // slot. Running it again with any settler changes nothing until the slot is emptied.
            if (farmshed.FieldsController.ClearSettler == null)
            {
                farmshed.FieldsController.ClearSettler = manager.Settler;
            }

            return DefaultResult;
        }
    }
}
