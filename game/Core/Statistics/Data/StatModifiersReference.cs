using System;

namespace ElleLia.Core.Statistics.Data
{
    /// <summary>
    /// A change to one statistic of the character that equips the item.
    /// </summary>
    [Serializable]
    public class StatModifiersReference
    {
    }
}
