/*
 * Makes a fertilizer scheme available as a creatable asset, exposing its serialized fertilizer
 * data and building a FertilizerItem from that data for each requested id and guid.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Items.Data;
using System;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Data
{
    [CreateAssetMenu(menuName = "Schemes/Items/Fertilizer Scheme")]
    class FertilizerSchemeSO : ItemSchemeSO
    {
        public override ItemData Data => _fertilizerData;
        [SerializeField]
        private FertilizerData _fertilizerData;

        protected override Item CreateItem(UlongID p_id, Guid p_guid) => new FertilizerItem(p_id, p_guid, _fertilizerData);
    }
}
