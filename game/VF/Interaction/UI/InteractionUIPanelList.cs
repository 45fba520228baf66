namespace ElleLia.VF.Interaction.UI
{
    /// <summary>
    /// Indices into the interaction prompt panel's PanelElements.
    /// </summary>
    public enum InteractionUIPanelList : uint
    {
        Agriculture = 0,
        Farmshed = 1
    }
}
