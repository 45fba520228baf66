namespace ElleLia.VF.Interaction.Data
{
    /// <summary>
    /// Element IDs of the interaction definitions in the interactions database.
    /// </summary>
    public enum InteractionDefinitionList : uint
    {
        Agriculture = 0x70009,
        Farmshed = 0x7001F
    }
}
