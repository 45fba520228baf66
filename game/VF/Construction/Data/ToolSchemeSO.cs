/*
 * Tool asset scheme: the inspector-edited ToolData is both the scheme's Data and the object passed
 * to every ToolItem it creates, so all those items share one ToolData instance.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Items.Data;
using UnityEngine;

namespace ElleLia.VF.Construction.Data
{
    [CreateAssetMenu(menuName = "Schemes/Items/Tool Scheme", fileName = "Tool_Scheme")]
    public class ToolSchemeSO : ItemSchemeSO
    {
        [SerializeField] private ToolData _data = new ToolData();

        public override ItemData Data => _data;

        protected override Item CreateItem(UlongID p_id, Guid p_guid)
        {
            return new ToolItem(p_id, p_guid, _data);
        }
    }
}
