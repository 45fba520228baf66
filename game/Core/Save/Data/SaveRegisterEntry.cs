using System;
using UnityEngine;

namespace ElleLia.Core.Save.Data
{
    /// <summary>
    /// A register definition and the guid string it is saved under.
    /// </summary>
    [Serializable]
    public class SaveRegisterEntry
    {
        [SerializeField] private SaveRegisterDefinitionSO _definition;
        [SerializeField] private string _guid;

        public SaveRegisterDefinitionSO Definition => _definition;
        public string Guid => _guid;
    }
}
