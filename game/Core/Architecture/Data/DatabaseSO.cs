/*
 * Typed asset databases that find elements by ID; the internal IDatabase view exposes the same
 * elements as the base type for searches spanning many databases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ElleLia.Core.Architecture.Data
{
    internal interface IDatabase
    {
        IEnumerable<DatabaseElementSO> DatabaseElements { get; }
    }

    public abstract class DatabaseSO<TElement> : ScriptableObject, IDatabase where TElement : DatabaseElementSO
    {
        public abstract TElement[] Elements { get; set; }

        IEnumerable<DatabaseElementSO> IDatabase.DatabaseElements => Elements ?? Array.Empty<TElement>();

        public TElement GetElementByID(UintID p_id, bool p_required = false)
        {
            // A null array yields null, null slots are skipped and the first match wins when IDs
            // repeat; only a required lookup throws.
            var element = Elements?.FirstOrDefault(p_element => p_element != null && p_element.ElementID == p_id);
            if (element == null && p_required)
            {
                throw new InvalidOperationException($"Database \"{name}\" holds no element with ID {p_id.ToHex()}.");
            }

            return element;
        }
    }
}
