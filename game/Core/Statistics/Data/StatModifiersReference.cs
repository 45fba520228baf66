using System;
using UnityEngine;

namespace ElleLia.Core.Statistics.Data
{
    /// <summary>
    /// A change to one statistic of the character that equips the item.
    /// </summary>
    [Serializable]
    public class StatModifiersReference
    {
        [SerializeField] private string _stat;
        [SerializeField] private float _value;

        public string Stat => _stat;
        public float Value => _value;
    }
}
