using System;
using ElleLia.Core.Statistics.Data;

namespace ElleLia.VF.Items.Data
{
    public static class ItemsUtils
    {
        /// <summary>
        /// Returns a new array with the same modifiers (an empty one for null), so an item can change
        /// its own list without touching the scheme's.
        /// </summary>
        public static StatModifiersReference[] CopyStatModifiers(StatModifiersReference[] p_modifiers)
        {
            if (p_modifiers == null)
            {
                return Array.Empty<StatModifiersReference>();
            }

            var copy = new StatModifiersReference[p_modifiers.Length];
            Array.Copy(p_modifiers, copy, p_modifiers.Length);

            return copy;
        }

        /// <summary>
        /// <see cref="Guid.Empty"/> for a null or empty text.
        /// </summary>
        public static Guid ParseGuid(string p_guid)
        {
            return string.IsNullOrEmpty(p_guid) ? Guid.Empty : Guid.Parse(p_guid);
        }
    }
}
