using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.DateTime.Logic
{
    /// <summary>
    /// The scene's game clock; the host advances it with <see cref="AddMinutes"/> as time runs and with
    /// <see cref="TimeLapse"/> when time is skipped.
    /// </summary>
    public class DateTimeSceneManager : LogicManager<ISceneContainer>, IDateTimeSceneManager
    {
        public DateTimeSceneManager(ISceneContainer p_container) : base(p_container)
        {
        }

        public event Action<ulong> OnTimeLapse;

        public DayController Day { get; } = new DayController();

        public void AddMinutes(byte p_minutes)
        {
            Day.AddMinutes(p_minutes);
        }

        public void TimeLapse(ulong p_minutes)
        {
            OnTimeLapse?.Invoke(p_minutes);
        }
    }
}
