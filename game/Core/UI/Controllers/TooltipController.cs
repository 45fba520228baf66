/*
 * Wraps one tooltip's references, hidden from construction on; visibility is the tooltip
 * GameObject's own active flag.
 */
using ElleLia.Core.UI.Data;

namespace ElleLia.Core.UI.Controllers
{
    /// <summary>
    /// Shows and hides one tooltip of the scene at the pointer.
    /// </summary>
    public class TooltipController
    {
        private readonly TooltipReferences _tooltipReferences;

        public TooltipController(TooltipReferences p_tooltipReferences)
        {
            _tooltipReferences = p_tooltipReferences;
            _tooltipReferences.gameObject.SetActive(false);
        }

        public TooltipReferences TooltipReferences => _tooltipReferences;
        /// <summary>
        /// activeSelf ignores parents, so this can be true while an inactive parent keeps the
        /// tooltip hidden.
        /// </summary>
        public bool IsVisible => _tooltipReferences.gameObject.activeSelf;

        public void ShowTooltipAndSnapToMouse()
        {
            // Fully qualified because, within ElleLia.Core, a bare Input would resolve to the
            // ElleLia.Core.Input namespace.
            _tooltipReferences.transform.position = UnityEngine.Input.mousePosition;
            _tooltipReferences.gameObject.SetActive(true);
        }

        public void HideTooltip()
        {
            _tooltipReferences.gameObject.SetActive(false);
        }
    }
}
