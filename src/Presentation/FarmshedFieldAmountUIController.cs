/*
 * Shows the number of fields to sow and exposes its minus and plus buttons for an outer controller
 * to wire; the amount is only displayed, not stored.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Agriculture.Presentation
{
    public class FarmshedFieldAmountUIController : MonoBehaviour
    {
        public Button ReduceButton => _reduceButton;
        public Button AddButton => _addButton;

        [SerializeField] private TextMeshProUGUI _amountText;
        [SerializeField] private Button _reduceButton;
        [SerializeField] private Button _addButton;

        public void UpdateAmount(int p_newAmount)
        {
            _amountText.text = p_newAmount.ToString();
        }
    }
}
