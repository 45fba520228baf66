namespace ElleLia.VF.Construction.Presentation
{
    /// <summary>
    /// An entry that opens another group, or closes the menu when it is the exit tab.
    /// </summary>
    public interface IConstructionUITab : IConstructionUIElement
    {
        ConstructionUIGroupSO RelatedGroup { get; }
        bool ExitTab { get; }
    }
}
