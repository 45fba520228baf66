using ElleLia.Core.UI.Logic;
using UnityEngine;

namespace ElleLia.Core.UI.Data
{
    /// <summary>
    /// Sits on a panel's root GameObject: the scheme that builds the panel's controller and the panel's elements,
    /// which controllers read by index.
    /// </summary>
    public class PanelReferences : MonoBehaviour
    {
        [SerializeField] private PanelControllerSchemeSO _scheme;
        [SerializeField] private UiElement[] _panelElements = new UiElement[0];

        public PanelControllerSchemeSO Scheme => _scheme;
        public UiElement[] PanelElements => _panelElements;
        public Transform PanelTransform => transform;
    }
}
