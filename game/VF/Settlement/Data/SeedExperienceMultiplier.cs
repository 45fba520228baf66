/*
 * Serializable pairing of a seed scheme with an experience multiplier, which defaults to 1.
 */
using System;
using ElleLia.VF.Items.Data;
using UnityEngine;

namespace ElleLia.VF.Settlement.Data
{
    [Serializable]
    public class SeedExperienceMultiplier
    {
        [SerializeField] private ItemSchemeSO _seedScheme;
        [SerializeField] private float _multiplier = 1f;

        public ItemSchemeSO SeedScheme => _seedScheme;

        public float Multiplier => _multiplier;
    }
}
