/*
 * Instruction that stores, in a number property, how many of the character's farmshed fields are
 * ready to harvest. The count comes from the fields controller. A graph can read that number to
 * decide whether to start harvesting.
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
    [Title("Farmshed Get Fields Count Ready To Harvest")]
    [Category("EVVOVO/Farmshed/Farmshed Get Fields Count Ready To Harvest")]
    [Image(typeof(IconVector3), ColorTheme.Type.TextLight)]
    public class InstructionFarmshedGetFieldsCountReadyToHarvest : Instruction
    {
        /// <summary>
        /// Character whose workplace AI manager supplies the farmshed; it defaults to the player.
        /// </summary>
        [SerializeField] protected PropertyGetGameObject _character = GetGameObjectPlayer.Create();
        [SerializeField] protected PropertySetNumber _fieldCount = new();

        public override string Title => $"Farmshed Get Fields Count Ready To Harvest on {_character}";

        protected override Task Run(Args p_args)
        {
            var container = _character.GetContainer(p_args);

            // Ends the step and leaves the number untouched when the character has no
            // farmshed workplace.
            if (container.GetElement<IWorkplaceAiManager>(false)?.Workplace is not FarmshedObjectManager farmshed) return DefaultResult;

            // The integer count is written as the number property's value.
            _fieldCount.Set(farmshed.FieldsController.GetFieldsToHarvestCount(), p_args);

            return DefaultResult;
        }
    }
}
