/*
 * A material scheme asset holds MaterialData and turns it into ResourceItem instances for the id
 * and guid it is given. ResourceItem adds nothing beyond MaterialItem.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Save.Logic;
using ElleLia.VF.Items.Data;
using UnityEngine;

namespace ElleLia.VF.Production.Data
{
    /// <summary>
    /// A plain material such as crops or plant waste.
    /// </summary>
    public class ResourceItem : MaterialItem
    {
        public ResourceItem(UlongID p_id, Guid p_guid, MaterialData p_data) : base(p_id, p_guid, p_data)
        {
        }

        /// <summary>
        /// Empty overrides: a resource item writes and reads no extra fields.
        /// </summary>
        protected override void OnSave(ISaveRegisterController p_register)
        {
        }

        protected override void OnLoad(ILoadRegisterController p_register)
        {
        }
    }

    [CreateAssetMenu(menuName = "Schemes/Items/Material Scheme", fileName = "Material_Scheme")]
    public class MaterialSchemeSO : ItemSchemeSO
    {
        [SerializeField] private MaterialData _data = new MaterialData();

        /// <summary>
        /// Exposes the material data through the base type, which the inventory's weight check
        /// reads.
        /// </summary>
        public override ItemData Data => _data;

        protected override Item CreateItem(UlongID p_id, Guid p_guid)
        {
            return new ResourceItem(p_id, p_guid, _data);
        }
    }
}
