/*
 * Has the character's agriculture AI manager move its collected items to its workplace; the
 * transfer itself is done inside TransferItemsToWorkplace.
 */
namespace ElleLia.VF.Agriculture.Logic
{
    using System.Threading.Tasks;
    using ElleLia.Core.Extensions;
    using GameCreator.Runtime.Characters;
    using GameCreator.Runtime.Common;
    using GameCreator.Runtime.VisualScripting;
    using UnityEngine;

    [Title("Farmshed Transfer Collected Items To Workplace")]
    [Category("EVVOVO/Farmshed/Farmshed Transfer Collected Items To Workplace")]
    [Image(typeof(IconVector3), ColorTheme.Type.Purple)]
    [Version(1, 0, 2)]
    [System.Serializable]
    public class InstructionFarmshedTransferCollectedItemsToWorkplace : Instruction
    {
        [SerializeField]
        protected PropertyGetGameObject _character = GetGameObjectPlayer.Create();

        public override string Title => $"Farmshed Transfer Collected Items To Workplace on {this._character}";

        protected override Task Run(Args p_args)
        {
            var container = this._character.GetContainer(p_args);

            // Unlike the other farmshed instructions, this looks up IAgricultureAiManager with
            // true and calls it without a null check or a farmshed check.
            var aiManager = container.GetElement<IAgricultureAiManager>(true);

            aiManager.TransferItemsToWorkplace();

            return DefaultResult;
        }
    }
}
