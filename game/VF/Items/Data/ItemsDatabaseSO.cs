using System;
using ElleLia.Core.Architecture.Data;
using UnityEngine;

namespace ElleLia.VF.Items.Data
{
    [CreateAssetMenu(menuName = "Databases/Items/Items Database", fileName = "Items_Database")]
    public class ItemsDatabaseSO : DatabaseSO<ItemSchemeSO>
    {
        [field: SerializeField] public override ItemSchemeSO[] Elements { get; set; }

        /// <summary>
        /// Creates an item of the scheme whose element id is <c>p_id.Uint1</c>. A null or empty
        /// <paramref name="p_guid"/> gives <see cref="Guid.Empty"/> (an item without its own state);
        /// <paramref name="p_scene"/> and <paramref name="p_flag"/> are accepted as callers pass them
        /// and do not change the result.
        /// </summary>
        public Item CreateEntityInstance(ISceneContainer p_scene, UlongID p_id, string p_guid, bool p_flag)
        {
            ItemSchemeSO scheme = GetElementByID(p_id.Uint1, true);
            return scheme.CreateEntity(p_id, ItemsUtils.ParseGuid(p_guid));
        }
    }
}
