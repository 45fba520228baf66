/*
 * Swaps a tab button between two image layers. Hovering shows the selected look. SelectButton pins
 * that look on the one tab passed in and forces every other tab it is called on back to the
 * unselected look. While a tab is pinned, hover changes are ignored, so only the forced call from
 * SelectButton can change its images.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ElleLia.VF.Agriculture.Presentation
{
    public class AgricultureBoardTabButtonController : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public Button Button => _button;

        [SerializeField] private Button _button;
        [SerializeField] private CanvasGroup _nonSelectedImage;
        [SerializeField] private CanvasGroup _selectedImage;

        private bool _isSelected = false;

        public void SelectButton(AgricultureBoardTabButtonController p_tabController)
        {
            // Every tab can receive the same argument. Only the tab equal to it becomes selected,
            // and the forced toggle below resets the others even if they were pinned.
            _isSelected = p_tabController == this;

            ToggleSelection(_isSelected, true);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            ToggleSelection(true);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            ToggleSelection(false);
        }

        private void ToggleSelection(bool p_flag, bool p_isForce = false)
        {
            if (_isSelected && !p_isForce)
                return;

            _nonSelectedImage.alpha = p_flag ? 0 : 1;
            _selectedImage.alpha = p_flag ? 1 : 0;
        }
    }
}
