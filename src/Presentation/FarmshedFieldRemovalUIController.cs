/*
 * Shows a field count and exposes the remove button for an outer controller to wire. The component
 * stores no count of its own.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Agriculture.Presentation
{
    public class FarmshedFieldRemovalUIController : MonoBehaviour
    {
        public Button RemoveButton => _removeButton;

        [SerializeField] private TextMeshProUGUI _amountText;
        [SerializeField] private Button _removeButton;

        public void UpdateAmount(int p_newAmount)
        {
            _amountText.text = p_newAmount.ToString();
        }
    }
}
