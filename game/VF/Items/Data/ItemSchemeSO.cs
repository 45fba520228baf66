/*
 * Abstract item scheme: a database element that exposes its item data and builds item instances
 * for a given id and guid.
 */
using System;
using ElleLia.Core.Architecture.Data;

namespace ElleLia.VF.Items.Data
{
    public abstract class ItemSchemeSO : DatabaseElementSO
    {
        public abstract ItemData Data { get; }

        /// <summary>
        /// Internal entry point; each subclass supplies the actual item through CreateItem.
        /// </summary>
        internal Item CreateEntity(UlongID p_id, Guid p_guid)
        {
            return CreateItem(p_id, p_guid);
        }

        protected abstract Item CreateItem(UlongID p_id, Guid p_guid);
    }
}
