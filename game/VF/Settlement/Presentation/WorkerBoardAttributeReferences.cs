using System;
using TMPro;
using UnityEngine;

namespace ElleLia.VF.Settlement.Presentation
{
    /// <summary>
    /// One attribute cell of a worker row: the level, and a focus mark for the attribute the workplace uses.
    /// </summary>
    [Serializable]
    public class WorkerBoardAttributeReferences
    {
        [SerializeField] private TextMeshProUGUI _level;
        [SerializeField] private GameObject _focus;

        public TextMeshProUGUI Level => _level;
        public GameObject Focus => _focus;
    }
}
