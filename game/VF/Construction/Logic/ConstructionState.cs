namespace ElleLia.VF.Construction.Logic
{
    /// <summary>
    /// The states a construction goes through, in order.
    /// </summary>
    public enum ConstructionState
    {
        Placing,
        Placed,
        Built
    }
}
