/*
 * Bit flags for settler state; None means no flag is set.
 */
using System;

namespace ElleLia.VF.Settlement.Data
{
    [Flags]
    public enum SettlerFlags
    {
        None = 0,
        IsSleeping = 1
    }
}
