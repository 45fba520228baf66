/*
 * Holds inspector-set references for a sorting column label: its button, its arrow transform and
 * the sorting type it stands for, all read-only.
 */
using ElleLia.VF.Agriculture.Data;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Agriculture.Presentation
{
    public class AgricultureUISortingLabelRef : MonoBehaviour
    {
        [SerializeField] private Button _button;
        [SerializeField] private Transform _arrow;
        [SerializeField] private AgricultureSortingType _sorting;

        public Button Button => _button;
        public Transform Arrow => _arrow;
        public AgricultureSortingType Sorting => _sorting;
    }
}
