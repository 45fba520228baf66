using System;
using UnityEngine;

namespace ElleLia.Core.UI.Data
{
    /// <summary>
    /// A named reference set in the inspector: a component or a GameObject.
    /// </summary>
    [Serializable]
    public class UiReference
    {
        [SerializeField] private string _name;
        [SerializeField] private UnityEngine.Object _reference;

        public string Name => _name;
        public UnityEngine.Object Reference => _reference;
    }
}
