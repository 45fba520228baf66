using UnityEngine;

namespace ElleLia.VF.Construction.Presentation
{
    /// <summary>
    /// Names a reason that blocks construction menu elements (e.g. a tutorial step); elements point at it.
    /// </summary>
    [CreateAssetMenu(menuName = "UI/Construction/Menu Blocker Definition")]
    public class ConstructionMenuBlockerDefinitionSO : ScriptableObject
    {
    }
}
