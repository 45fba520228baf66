using System;
using UnityEngine;

namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// An entity ID: Uint1 is the ID of the database element it comes from, the second part tells entities of one
    /// element apart.
    /// </summary>
    [Serializable]
    public struct UlongID : IEquatable<UlongID>
    {
        [SerializeField] private uint _uint1;
        [SerializeField] private uint _uint2;

        public UlongID(uint p_uint1, uint p_uint2 = 0)
        {
            _uint1 = p_uint1;
            _uint2 = p_uint2;
        }

        public uint Uint1 => _uint1;

        public bool Equals(UlongID p_other)
        {
            return _uint1 == p_other._uint1 && _uint2 == p_other._uint2;
        }

        public override bool Equals(object p_obj)
        {
            return p_obj is UlongID other && Equals(other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(_uint1, _uint2);
        }

        public override string ToString()
        {
            return $"0x{_uint1:X8}{_uint2:X8}";
        }
    }
}
