/*
 * A set of radial menu elements that are shown together as buttons.
 */
namespace ElleLia.VF.Construction.Presentation
{
    public interface IConstructionUIGroup
    {
        IConstructionUIElement[] Elements { get; }
    }
}
