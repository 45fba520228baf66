/*
 * Base asset for database entries: an inspector-set ID, plus a display name defaulting to the
 * asset name.
 */
using UnityEngine;

namespace ElleLia.Core.Architecture.Data
{
    public abstract class DatabaseElementSO : ScriptableObject
    {
        [SerializeField] private UintID _elementID;

        public UintID ElementID => _elementID;

        public virtual string ElementName => name;
    }
}
