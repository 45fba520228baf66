/*
 * Serializable pair that links an agriculture stage definition to the scene prefab for it.
 */
using ElleLia.VF.Agriculture.Data;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Data
{
    [System.Serializable]
    public class AgricultureStagePrefab
    {
        public AgricultureStageDefinitionSO Stage;
        public GameObject Prefab;
    }
}
