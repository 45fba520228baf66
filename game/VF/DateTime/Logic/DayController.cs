using System;

namespace ElleLia.VF.DateTime.Logic
{
    /// <summary>
    /// The running day: tells its listeners how many minutes each step of the clock added.
    /// </summary>
    public class DayController
    {
        public event Action<byte> OnMinutesAdded;

        internal void AddMinutes(byte p_minutes)
        {
            OnMinutesAdded?.Invoke(p_minutes);
        }
    }
}
