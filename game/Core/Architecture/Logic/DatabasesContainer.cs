/*
 * Holds the project's database assets in constructor order and answers both database lookups by
 * type and element lookups by ID across every database.
 */
using System;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using UnityEngine;

namespace ElleLia.Core.Architecture.Logic
{
    public class DatabasesContainer : IDatabasesContainer
    {
        private readonly ScriptableObject[] _databases;

        public DatabasesContainer(params ScriptableObject[] p_databases)
        {
            _databases = p_databases;
        }

        public T GetElement<T>(bool p_required = false) where T : class
        {
            // The first database assignable to T in constructor order; T may be an interface a
            // database implements.
            var database = _databases.OfType<T>().FirstOrDefault();
            if (database == null && p_required)
            {
                throw new InvalidOperationException($"No database of type {typeof(T).Name}.");
            }

            return database;
        }

        public T GetDatabaseElement<T>(UintID p_id, bool p_required) where T : DatabaseElementSO
        {
            // Searches databases, then their elements, in order, so a repeated ID resolves to the
            // earliest database; OfType drops null slots and elements of other types.
            var element = _databases.OfType<IDatabase>()
                .SelectMany(p_database => p_database.DatabaseElements)
                .OfType<T>()
                .FirstOrDefault(p_element => p_element.ElementID == p_id);
            if (element == null && p_required)
            {
                throw new InvalidOperationException($"No {typeof(T).Name} with ID {p_id.ToHex()} in the databases.");
            }

            return element;
        }
    }
}
