using UnityEngine;

namespace ElleLia.VF.Construction.Presentation
{
    /// <summary>
    /// One entry of the construction radial menu.
    /// </summary>
    public interface IConstructionUIElement
    {
        string Name { get; }
        Sprite Icon { get; }
    }
}
