/*
 * Serializable 32-bit ID compared by value, convertible from uint and printed as eight hex digits.
 */
using System;
using UnityEngine;

namespace ElleLia.Core.Architecture.Data
{
    [Serializable]
    public struct UintID : IEquatable<UintID>
    {
        /// <summary>
        /// Serialized so the ID can be set in the inspector and stored with assets.
        /// </summary>
        [SerializeField] private uint _value;

        public UintID(uint p_value)
        {
            _value = p_value;
        }

        public uint Value => _value;

        /// <summary>
        /// Implicit, so a plain uint such as 42u can be passed wherever a UintID is expected.
        /// </summary>
        public static implicit operator UintID(uint p_value)
        {
            return new UintID(p_value);
        }

        public static bool operator ==(UintID p_a, UintID p_b)
        {
            return p_a._value == p_b._value;
        }

        public static bool operator !=(UintID p_a, UintID p_b)
        {
            return p_a._value != p_b._value;
        }

        public string ToHex()
        {
            // X8 pads to eight uppercase hex digits: 255 becomes 0x000000FF.
            return $"0x{_value:X8}";
        }

        public bool Equals(UintID p_other)
        {
            return _value == p_other._value;
        }

        public override bool Equals(object p_obj)
        {
            return p_obj is UintID other && Equals(other);
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        public override string ToString()
        {
            return ToHex();
        }
    }
}
