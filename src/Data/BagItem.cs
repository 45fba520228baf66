using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Construction.Data;

namespace ElleLia.VF.Agriculture.Data
{
    /// <summary>
    /// Object representing a <see cref="BagSchemeSO"/> representation in the inventory.
    /// </summary>
    public class BagItem : ToolItem
    {
        #region Constructors

        /// <summary>
        /// Carries the bag scheme's ToolData into the base tool item.
        /// </summary>
        public BagItem(UlongID p_id, Guid p_guid, ToolData p_data)
        : base(p_id, p_guid, p_data)
        {
        }

        #endregion
    }
}
