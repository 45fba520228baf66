/*
 * Serializable pairing of a settler attribute definition with a number of points.
 */
using System;
using UnityEngine;

namespace ElleLia.VF.Settlement.Data
{
    [Serializable]
    public class SettlerAttributePoints
    {
        [SerializeField] private SettlerAttributeDefinitionSO _attribute;
        [SerializeField] private float _points;

        public SettlerAttributeDefinitionSO Attribute => _attribute;

        public float Points => _points;
    }
}
