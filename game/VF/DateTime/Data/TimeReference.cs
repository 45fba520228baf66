using System;
using UnityEngine;

namespace ElleLia.VF.DateTime.Data
{
    /// <summary>
    /// A span of game time set in days, hours and minutes.
    /// </summary>
    [Serializable]
    public class TimeReference
    {
        private const int MinutesPerHour = 60;
        private const int HoursPerDay = 24;

        [SerializeField] private int _days;
        [SerializeField] private int _hours;
        [SerializeField] private int _minutes;

        public double TotalMinutes => ((double)_days * HoursPerDay + _hours) * MinutesPerHour + _minutes;
    }
}
