/*
 * Fills one farmshed warehouse row with a plant icon, a seed icon and their amounts, written as
 * plain integer text. The four UI references are assigned in the inspector. UpdateValues
 * overwrites all of them on each call.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Agriculture.Presentation
{
    public class FarmshedWarehouseItemUIController : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI _plantText;
        [SerializeField]
        private TextMeshProUGUI _seedText;
        [SerializeField]
        private Image _plantIcon;
        [SerializeField]
        private Image _seedIcon;
        public void UpdateValues(Sprite p_plantIcon, Sprite p_seedIcon, int p_plantAmount, int p_seedAmount)
        {
            _plantText.text = p_plantAmount.ToString();
            _seedText.text = p_seedAmount.ToString();
            _plantIcon.sprite = p_plantIcon;
            _seedIcon.sprite = p_seedIcon;
        }
    }
}
