/*
 * Tree of in-memory save registers. Each register stores values by uint key and owns runtime
 * children created from definitions its SaveElementsDatabaseSO lists by guid string. Callers
 * attach save, load and post-load callbacks to children; the internal Run methods copy and clear a
 * register's list, call its callbacks, then recurse into children in creation order, walking the
 * tree depth first with parents before children. Bind carries a whole tree over to another
 * database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Save.Data;
using UnityEngine;

namespace ElleLia.Core.Save.Logic
{
    /// <summary>
    /// Saved values by key and the runtime child registers, kept in memory. The callbacks subscribed on it belong
    /// to one save or load and are dropped once they have run.
    /// </summary>
    public class SaveRegister : ISaveRegisterController, ILoadRegisterController
    {
        /// <summary>
        /// Not readonly: Bind swaps it for the loading project's database.
        /// </summary>
        private SaveElementsDatabaseSO _database;
        private readonly Dictionary<uint, object> _values = new Dictionary<uint, object>();
        /// <summary>
        /// Children in creation order, each under the fresh Guid CreateRuntimeRegister returned.
        /// </summary>
        private readonly List<(Guid Guid, SaveRegister Register)> _children = new List<(Guid Guid, SaveRegister Register)>();
        private readonly List<(Guid Guid, Action<ISaveRegisterController> Callback)> _saveCallbacks = new List<(Guid Guid, Action<ISaveRegisterController> Callback)>();
        /// <summary>
        /// A null Guid marks a callback that runs once for every child at load time.
        /// </summary>
        private readonly List<(Guid? Guid, Action<ILoadRegisterController> Callback)> _loadCallbacks = new List<(Guid? Guid, Action<ILoadRegisterController> Callback)>();
        private readonly List<Action> _postLoadedCallbacks = new List<Action>();

        internal SaveRegister(SaveElementsDatabaseSO p_database, SaveRegisterDefinitionSO p_definition)
        {
            _database = p_database;
            Definition = p_definition;
        }

        public SaveRegisterDefinitionSO Definition { get; private set; }

        public void SetValue<T>(uint p_key, T p_value, bool p_copy = false)
        {
            // With p_copy an array is stored as a shallow clone, so later writes to the caller's
            // array don't change the saved one; its elements are still shared.
            _values[p_key] = p_copy && p_value is Array array ? array.Clone() : p_value;
        }

        public T GetValue<T>(uint p_key, bool p_required = false)
        {
            // A missing key returns default whether or not required; required only adds a logged
            // error.
            if (!_values.TryGetValue(p_key, out var value))
            {
                if (p_required)
                {
                    Debug.LogError($"Register has no value under key {p_key}.");
                }

                return default;
            }

            // Null stored values give default; a type mismatch throws, e.g. an int stored under
            // key 3 read as long fails because a boxed int is not a long.
            return value switch
            {
                T typedValue => typedValue,
                null => default,
                _ => throw new InvalidCastException($"Register value under key {p_key} is a {value.GetType().Name}, not a {typeof(T).Name}."),
            };
        }

        /// <summary>
        /// Drops children and pending save and load callbacks; post-loaded callbacks and stored
        /// values stay.
        /// </summary>
        public void RemoveAllRuntimeElements()
        {
            _children.Clear();
            _saveCallbacks.Clear();
            _loadCallbacks.Clear();
        }

        public Guid CreateRuntimeRegister(string p_registerID)
        {
            var definition = _database.GetDefinition(p_registerID);
            if (definition == null)
            {
                throw new InvalidOperationException($"Register \"{p_registerID}\" is not listed in the save database \"{_database.name}\".");
            }

            // A new Guid per call, so the same register ID can yield several independent children.
            var guid = Guid.NewGuid();
            _children.Add((guid, new SaveRegister(_database, definition)));
            return guid;
        }

        public void SubscribeRuntimeRegisterSaveCallback(Guid p_registerGuid, Action<ISaveRegisterController> p_callback)
        {
            // Saving to an unknown child throws, while the load overload below only logs and
            // ignores the callback.
            if (GetChild(p_registerGuid) == null)
            {
                throw new ArgumentException($"Register has no runtime register {p_registerGuid}.", nameof(p_registerGuid));
            }

            _saveCallbacks.Add((p_registerGuid, p_callback));
        }

        public void SubscribeRuntimeRegisterLoadCallback(Action<ILoadRegisterController> p_callback)
        {
            _loadCallbacks.Add((null, p_callback));
        }

        public void SubscribeRuntimeRegisterLoadCallback(Guid p_registerGuid, Action<ILoadRegisterController> p_callback)
        {
            if (GetChild(p_registerGuid) == null)
            {
                Debug.LogError($"Register has no runtime register {p_registerGuid} to load.");
                return;
            }

            _loadCallbacks.Add((p_registerGuid, p_callback));
        }

        public void SubscribePostLoadedCallback(Action p_callback)
        {
            _postLoadedCallbacks.Add(p_callback);
        }

        /// <summary>
        /// Runs the save callbacks of the child registers, then those the children subscribed in turn.
        /// </summary>
        internal void RunSaveCallbacks()
        {
            // Snapshot and clear first, so callbacks can subscribe again without changing the list
            // being walked; those wait for the next run. A callback whose child was removed since
            // subscribing is skipped.
            var callbacks = _saveCallbacks.ToList();
            _saveCallbacks.Clear();

            foreach (var (guid, callback) in callbacks)
            {
                var child = GetChild(guid);
                if (child != null)
                {
                    callback(child);
                }
            }

            // Children run after all of this register's callbacks, so those callbacks can still
            // subscribe on a child before it runs.
            foreach (var (_, child) in _children.ToList())
            {
                child.RunSaveCallbacks();
            }
        }

        internal void RunLoadCallbacks()
        {
            var callbacks = _loadCallbacks.ToList();
            _loadCallbacks.Clear();

            foreach (var (guid, callback) in callbacks)
            {
                // A null Guid hands every current child to the same callback in turn.
                if (guid == null)
                {
                    foreach (var (_, child) in _children.ToList())
                    {
                        callback(child);
                    }
                }
                else if (GetChild(guid.Value) is { } child)
                {
                    callback(child);
                }
            }

            foreach (var (_, child) in _children.ToList())
            {
                child.RunLoadCallbacks();
            }
        }

        internal void RunPostLoadedCallbacks()
        {
            var callbacks = _postLoadedCallbacks.ToList();
            _postLoadedCallbacks.Clear();

            foreach (var callback in callbacks)
            {
                callback();
            }

            foreach (var (_, child) in _children.ToList())
            {
                child.RunPostLoadedCallbacks();
            }
        }

        /// <summary>
        /// Points the register and its children at the loading project's definitions, matched by guid as a save
        /// file names them, since a newly started project loads its own instances of the definition assets.
        /// </summary>
        internal void Bind(SaveElementsDatabaseSO p_database)
        {
            // The guid is read from the old database before _database is replaced; a definition it
            // doesn't list is kept, and one the new database lacks becomes null.
            if (Definition != null && _database.RegisterToGuid.TryGetValue(Definition, out var guid))
            {
                Definition = p_database.GetDefinition(guid.ToString());
            }

            _database = p_database;
            foreach (var (_, child) in _children)
            {
                child.Bind(p_database);
            }
        }

        private SaveRegister GetChild(Guid p_guid)
        {
            // FirstOrDefault on the tuple list yields a default tuple when nothing matches, so its
            // Register is null.
            return _children.FirstOrDefault(p_child => p_child.Guid == p_guid).Register;
        }
    }
}
