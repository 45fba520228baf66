/*
 * Serializable holder for the visualizer GameObject assigned in the inspector.
 */
using System;
using UnityEngine;

namespace ElleLia.VF.Construction.Logic
{
    [Serializable]
    public class ConstructionVisualizerReferences
    {
        [SerializeField] private GameObject _visualizerGO;

        public GameObject VisualizerGO => _visualizerGO;
    }
}
