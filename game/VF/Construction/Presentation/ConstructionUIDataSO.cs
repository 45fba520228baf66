using UnityEngine;

namespace ElleLia.VF.Construction.Presentation
{
    [CreateAssetMenu(menuName = "UI/Construction/Construction UI Data")]
    public class ConstructionUIDataSO : ScriptableObject
    {
        [SerializeField] private ConstructionUITabSO _defaultExitTab;
        [SerializeField] private ConstructionUIGroupSO _mainGroup;

        /// <summary>
        /// The exit entry that groups made by other systems put first.
        /// </summary>
        public IConstructionUITab DefaultExitTab => _defaultExitTab;

        /// <summary>
        /// The group the menu opens on when no system supplies one.
        /// </summary>
        public ConstructionUIGroupSO MainGroup => _mainGroup;
    }
}
