/*
 * Defines the fertilizer item, a material item that stores the growing speed modifier from its
 * fertilizer data when it is created. Its save and load hooks write and read nothing.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Save.Logic;
using ElleLia.VF.Production.Data;
using System;

namespace ElleLia.VF.Agriculture.Data
{
    public class FertilizerItem : MaterialItem
    {
        public float GrowingSpeedModifier { get; }

        public FertilizerItem(UlongID p_id, Guid p_guid, FertilizerData p_data) : base(p_id, p_guid, p_data)
        {
            // The value is read once here and the property has no setter, so later edits to the
            // data do not reach an existing item.
            GrowingSpeedModifier = p_data.GrowingSpeedModifier;
        }

        protected override void OnSave(ISaveRegisterController p_register)
        {

        }

        protected override void OnLoad(ILoadRegisterController p_register)
        {

        }
    }
}
