/*
 * Instruction that finds the field to clear nearest to the character's current position and writes
 * that field's game object into the target property. The farmshed comes from the character's
 * workplace AI manager. If there is no farmshed workplace, or no field to clear, the target is
 * left unchanged.
 */
using System;
using System.Threading.Tasks;
using ElleLia.Core.Architecture.Data;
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
    [Title("Farmshed Get Field To Clear")]
    [Category("EVVOVO/Farmshed/Farmshed Get Field To Clear")]
    [Image(typeof(IconVector3), ColorTheme.Type.TextLight)]
    public class InstructionFarmshedGetFieldToClear : Instruction
    {
        [SerializeField] protected PropertyGetGameObject _character = GetGameObjectPlayer.Create();
        [SerializeField] protected PropertySetGameObject _field = new();

        public override string Title => $"Farmshed Get Field To Clear on {_character}";

        protected override Task Run(Args p_args)
        {
            var container = _character.GetContainer(p_args);

            if (container.GetElement<IWorkplaceAiManager>(false)?.Workplace is not FarmshedObjectManager farmshed) return DefaultResult;

            var position = container.GameObject.transform.position;
            var fieldToClear = farmshed.FieldsController.GetClosestFieldToClear(position);

            if (fieldToClear != null)
            {
                // Nothing is written when no field is found, so a value from an earlier run can
                // remain in the target.
                _field.Set(fieldToClear.Container.GameObject, p_args);
            }

            return DefaultResult;
        }
    }
}
