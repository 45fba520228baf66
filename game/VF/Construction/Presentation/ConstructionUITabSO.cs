/*
 * Asset for one radial menu tab: when clicked, it either closes the menu or opens its related
 * group, as ConstructionUIController.Click decides.
 */
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Construction.Presentation
{
    [CreateAssetMenu(menuName = "UI/Construction/Construction UI Tab")]
    public class ConstructionUITabSO : ScriptableObject, IConstructionUITab
    {
        [SerializeField] private LocalizedString _name;
        [SerializeField] private Sprite _icon;
        [SerializeField] private ConstructionUIGroupSO _relatedGroup;
        [SerializeField] private bool _exitTab;

        /// <summary>
        /// Falls back to the asset's own name when no localized string is assigned.
        /// </summary>
        public string Name => _name != null ? _name.GetLocalizedString() : name;
        public Sprite Icon => _icon;
        public ConstructionUIGroupSO RelatedGroup => _relatedGroup;
        public bool ExitTab => _exitTab;
    }
}
