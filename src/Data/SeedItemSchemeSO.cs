/*
 * Makes a seed item scheme available as a creatable asset that owns seed data and builds a
 * SeedItem from it for each id and guid.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Data;
using System;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Data
{
    [CreateAssetMenu(menuName = "Schemes/Items/Seed Item Scheme")]
    public class SeedItemSchemeSO : ItemSchemeSO
    {
        public override ItemData Data => _data;

        /// <summary>
        /// The initializer gives a new scheme asset a non-null SeedData before anything is set in
        /// the inspector.
        /// </summary>
        [SerializeField]
        private SeedData _data = new SeedData();

        protected override Item CreateItem(UlongID p_id, Guid p_guid) => new SeedItem(p_id, p_guid, _data);
    }

}
