/*
 * Asset mapping save register definitions to guids and back; both maps are built lazily from the
 * serialized entries on first use and reused after that.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElleLia.Core.Save.Data
{
    [CreateAssetMenu(menuName = "Save/Elements Database")]
    public class SaveElementsDatabaseSO : ScriptableObject
    {
        [SerializeField] private SaveRegisterEntry[] _registers;

        private Dictionary<SaveRegisterDefinitionSO, Guid> _registerToGuid;
        private Dictionary<Guid, SaveRegisterDefinitionSO> _guidToRegister;

        public IReadOnlyDictionary<SaveRegisterDefinitionSO, Guid> RegisterToGuid
        {
            get
            {
                BuildLookups();
                return _registerToGuid;
            }
        }

        /// <summary>
        /// The definition listed under that guid string, or null when none is.
        /// </summary>
        public SaveRegisterDefinitionSO GetDefinition(string p_registerID)
        {
            BuildLookups();

            // Text that isn't a guid in any format Guid.TryParse accepts returns null.
            if (!Guid.TryParse(p_registerID, out var guid))
            {
                return null;
            }

            _guidToRegister.TryGetValue(guid, out var definition);
            return definition;
        }

        private void BuildLookups()
        {
            // Built once; entries changed after the first lookup are not reflected.
            if (_registerToGuid != null)
            {
                return;
            }

            _registerToGuid = new Dictionary<SaveRegisterDefinitionSO, Guid>();
            _guidToRegister = new Dictionary<Guid, SaveRegisterDefinitionSO>();

            foreach (var entry in _registers ?? Array.Empty<SaveRegisterEntry>())
            {
                // Null entries, missing definitions and unparsable guids are logged and skipped
                // rather than stopping the build.
                if (entry?.Definition == null || !Guid.TryParse(entry.Guid, out var guid))
                {
                    Debug.LogError($"Save database \"{name}\" has an entry without a definition or a valid guid.");
                    continue;
                }

                // Duplicates overwrite: two entries sharing a guid leave it pointing at the later
                // definition, while both definitions map to that guid.
                _registerToGuid[entry.Definition] = guid;
                _guidToRegister[guid] = entry.Definition;
            }
        }
    }
}
