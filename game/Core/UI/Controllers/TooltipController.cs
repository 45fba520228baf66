using ElleLia.Core.UI.Data;
using UnityEngine;

namespace ElleLia.Core.UI.Controllers
{
    /// <summary>
    /// Shows and hides one tooltip of the scene. The pointer position comes from whoever drives the pointer
    /// (UpdatePointerPosition), as the engine's event system would report it.
    /// </summary>
    public class TooltipController
    {
        private readonly TooltipReferences _tooltipReferences;
        private Vector3 _pointerPosition;

        public TooltipController(TooltipReferences p_tooltipReferences)
        {
            _tooltipReferences = p_tooltipReferences;
            _tooltipReferences.gameObject.SetActive(false);
        }

        public TooltipReferences TooltipReferences => _tooltipReferences;
        public bool IsVisible => _tooltipReferences.gameObject.activeSelf;

        public void UpdatePointerPosition(Vector3 p_pointerPosition)
        {
            _pointerPosition = p_pointerPosition;
            if (IsVisible)
            {
                SnapToPointer();
            }
        }

        public void ShowTooltipAndSnapToMouse()
        {
            SnapToPointer();
            _tooltipReferences.gameObject.SetActive(true);
        }

        public void HideTooltip()
        {
            _tooltipReferences.gameObject.SetActive(false);
        }

        private void SnapToPointer()
        {
            _tooltipReferences.transform.position = _pointerPosition;
        }
    }
}
