using System;
using UnityEngine;

namespace ElleLia.VF.Construction.Data
{
    /// <summary>
    /// An upgrade of a construction site. <see cref="Upgrade"/> is the definition that upgrade listeners receive
    /// when the element is built.
    /// </summary>
    [Serializable]
    public class ConstructionStageElement
    {
        [SerializeField] private string _name;
        [SerializeField] private Sprite _icon;
        [SerializeField] private ScriptableObject _upgrade;
        [SerializeField] private bool _isBuilt;

        public string Name => _name;

        public Sprite Icon => _icon;

        public ScriptableObject Upgrade => _upgrade;

        public bool IsBuilt
        {
            get => _isBuilt;
            internal set => _isBuilt = value;
        }
    }
}
