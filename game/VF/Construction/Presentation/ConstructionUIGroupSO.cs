using System.Linq;
using UnityEngine;

namespace ElleLia.VF.Construction.Presentation
{
    /// <summary>
    /// A group of the construction radial menu; its elements are assets that are construction UI elements
    /// (tabs, blueprints).
    /// </summary>
    [CreateAssetMenu(menuName = "UI/Construction/Construction UI Group")]
    public class ConstructionUIGroupSO : ScriptableObject, IConstructionUIGroup
    {
        [SerializeField] private ScriptableObject[] _elements = new ScriptableObject[0];

        public IConstructionUIElement[] Elements => _elements.OfType<IConstructionUIElement>().ToArray();
    }
}
