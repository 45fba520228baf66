using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Settlement.Presentation
{
    /// <summary>
    /// One worker row of a building board; its attribute cells follow the list's SortAttributeOrder.
    /// </summary>
    public class WorkerBoardSettlerReferences : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI _name;
        [SerializeField] private TextMeshProUGUI _profession;
        [SerializeField] private WorkerBoardAttributeReferences[] _attributes = new WorkerBoardAttributeReferences[0];
        [SerializeField] private Button _button;

        public TextMeshProUGUI Name => _name;
        public TextMeshProUGUI Profession => _profession;
        public WorkerBoardAttributeReferences[] Attributes => _attributes;
        public Button Button => _button;
    }
}
