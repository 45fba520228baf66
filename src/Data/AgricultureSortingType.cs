namespace ElleLia.VF.Agriculture.Data
{
    /// <summary>
    /// Defines the methods used to sort agricultural plants or fields.
    /// </summary>
    public enum AgricultureSortingType
    {
        /// <summary>
        /// Sorts by plant kind.
        /// </summary>
        Plant,

        FieldType,

        Quantity,

        FieldToSow,

        SingleFieldYield,

        /// <summary>
        /// Sorts by yield summed over all fields, unlike the single-field yield option.
        /// </summary>
        CombinedFieldsYield,

        GrowingFields,

        ReadyFields,

        DestroyedFields,

        SeedAmount
    }
}
