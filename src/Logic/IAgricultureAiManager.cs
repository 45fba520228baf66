/*
 * Declares an object-level manager that keeps a list of collected items with amounts, adds to it,
 * clears it and transfers the items to a workplace.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Items.Data;
using System.Collections.Generic;

namespace ElleLia.VF.Agriculture.Logic
{
    public interface IAgricultureAiManager : ILogicManager<IObjectContainer>
    {
        List<(Item item, int amount)> CollectedItems { get; }

        void TransferItemsToWorkplace();
        /// <summary>
        /// Leaving out the amount adds one unit.
        /// </summary>
        void AddCollectedItem(Item p_item, int p_amount = 1);
        void ClearCollectedItems();
    }
}
