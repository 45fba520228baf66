/*
 * Records the character's settler as the farmshed's harvest settler when none is recorded yet. The
 * farmshed is reached through the character's workplace AI manager, and a character without a
 * farmshed workplace changes nothing.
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

    [Title("Farmshed Set Harvest Settler")]
    [Category("EVVOVO/Farmshed/Farmshed Set Harvest Settler")]
    [Image(typeof(IconVector3), ColorTheme.Type.Purple)]
    [Version(1, 0, 2)]
    [System.Serializable]
    public class InstructionFarmshedSetHarvestSettler : Instruction
    {
        [SerializeField]
        protected PropertyGetGameObject _character = GetGameObjectPlayer.Create();

        public override string Title => $"Farmshed Set Harvest {this._character} Settler";

        protected override Task Run(Args p_args)
        {
            var container = this._character.GetContainer(p_args);

            var aiManager = container.GetElement<IWorkplaceAiManager>();

            if (aiManager?.Workplace is not FarmshedObjectManager farmshedManager)
            {
                return DefaultResult;
            }

            // An existing harvest settler is kept, so the first settler to run this instruction
            // holds the role and later calls by others have no effect.
            if (farmshedManager.FieldsController.HarvestSettler == null)
            {
                farmshedManager.FieldsController.HarvestSettler = aiManager.Settler;
            }

            return DefaultResult;
        }
    }
}
