/*
 * Reorders the rows of a UiElement list by the attribute levels printed in each row.
 * InitializeSortingLabels must run first: it stores the list and wires sorting button i to
 * SortBy(i), and until then UpdateSlotsWithCurrentSorting does nothing. SetDefaultSorting and
 * SortBy change the shared attribute index and direction, then rebuild RuntimeElements in sorted
 * order through CompareRows.
 */
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Settlement.Data;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Settlement.Presentation
{
    /// <summary>
    /// A foldable list of worker rows, sorted by the attribute levels shown in the rows: first by the chosen
    /// attribute, then by the others in SortAttributeOrder. A sorting label per attribute (same order) picks the
    /// attribute; picking it again flips the direction.
    /// </summary>
    public class WorkerBoardListUIController : MonoBehaviour
    {
        [SerializeField] private Button _toggleArrow;
        [SerializeField] private GameObject _content;
        [SerializeField] private List<SettlerAttributeDefinitionSO> _sortAttributeOrder = new List<SettlerAttributeDefinitionSO>();
        [SerializeField] private Button[] _sortingLabels = new Button[0];

        private UiElement _list;
        private int _sortAttributeIndex;
        private bool _ascending;

        public Button ToggleArrow => _toggleArrow;
        public List<SettlerAttributeDefinitionSO> SortAttributeOrder => _sortAttributeOrder;

        public void ToggleContent()
        {
            _content.SetActive(!_content.activeSelf);
        }

        public void InitializeSortingLabels(UiElement p_list)
        {
            _list = p_list;
            for (int i = 0; i < _sortingLabels.Length; i++)
            {
                // A per-iteration copy: the lambdas would otherwise share the single loop variable
                // i and all call SortBy with the array length.
                int attributeIndex = i;
                // Clearing first keeps a repeated call from giving the same button a second SortBy
                // listener.
                _sortingLabels[i].onClick.RemoveAllListeners();
                _sortingLabels[i].onClick.AddListener(() => SortBy(attributeIndex));
            }
        }

        /// <summary>
        /// Sorts by the first attribute of SortAttributeOrder, highest levels first unless p_ascending.
        /// </summary>
        public void SetDefaultSorting(bool p_ascending)
        {
            _sortAttributeIndex = 0;
            _ascending = p_ascending;
            UpdateSlotsWithCurrentSorting();
        }

        public void SortBy(int p_attributeIndex)
        {
            // The direction flips only when the same attribute is picked again, and a new
            // attribute starts descending. Example: index 1 descending, SortBy(1) gives ascending,
            // then SortBy(2) gives descending.
            _ascending = p_attributeIndex == _sortAttributeIndex && !_ascending;
            _sortAttributeIndex = p_attributeIndex;
            UpdateSlotsWithCurrentSorting();
        }

        public void UpdateSlotsWithCurrentSorting()
        {
            if (_list == null)
            {
                return;
            }

            // OrderBy is stable, so rows equal on every attribute keep their current order; the
            // sorted copy is built before the list is cleared.
            List<UiElement> sortedRows = _list.RuntimeElements
                .OrderBy(p_row => p_row, Comparer<UiElement>.Create(CompareRows))
                .ToList();

            _list.RuntimeElements.Clear();
            _list.RuntimeElements.AddRange(sortedRows);
        }

        private int CompareRows(UiElement p_first, UiElement p_second)
        {
            WorkerBoardSettlerReferences first = p_first.GetComponent<WorkerBoardSettlerReferences>();
            WorkerBoardSettlerReferences second = p_second.GetComponent<WorkerBoardSettlerReferences>();

            foreach (int attributeIndex in GetComparisonOrder())
            {
                int comparison = GetLevel(first, attributeIndex).CompareTo(GetLevel(second, attributeIndex));
                if (comparison != 0)
                {
                    return _ascending ? comparison : -comparison;
                }
            }

            return 0;
        }

        private IEnumerable<int> GetComparisonOrder()
        {
            // The chosen attribute comes first and is skipped in the loop, so it is not compared
            // twice; index 2 of four attributes gives 2, 0, 1, 3.
            yield return _sortAttributeIndex;
            for (int i = 0; i < _sortAttributeOrder.Count; i++)
            {
                if (i != _sortAttributeIndex)
                {
                    yield return i;
                }
            }
        }

        private static int GetLevel(WorkerBoardSettlerReferences p_row, int p_attributeIndex)
        {
            if (p_row == null || p_attributeIndex >= p_row.Attributes.Length)
            {
                return 0;
            }

            // A row without the component, a missing cell, or text that does not parse as an
            // integer all count as level 0.
            return int.TryParse(p_row.Attributes[p_attributeIndex].Level.text, out int level) ? level : 0;
        }
    }
}
