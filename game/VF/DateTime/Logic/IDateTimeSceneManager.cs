using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.DateTime.Logic
{
    public interface IDateTimeSceneManager : ILogicManager<ISceneContainer>
    {
        /// <summary>
        /// Raised with the minutes skipped at once (sleeping, waiting).
        /// </summary>
        event Action<ulong> OnTimeLapse;

        DayController Day { get; }
    }
}
