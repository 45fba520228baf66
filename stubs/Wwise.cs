// Stand-in for the Wwise Unity integration (AK.Wwise): the audio engine is not rebuilt;
// posting an event only records which event was posted on which GameObject.
namespace AK.Wwise
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    [Serializable]
    public class Event
    {
        private static readonly List<(string EventName, GameObject GameObject)> _posted = new List<(string EventName, GameObject GameObject)>();
        private static readonly object _postedLock = new object();
        private static uint _lastPlayingId;

        [SerializeField] private string _name;

        public string Name => _name;

        /// <summary>
        /// Every post so far, oldest first; a snapshot, as posts may come from several threads.
        /// </summary>
        public static IReadOnlyList<(string EventName, GameObject GameObject)> Posted
        {
            get
            {
                lock (_postedLock)
                {
                    return _posted.ToArray();
                }
            }
        }

        public uint Post(GameObject p_gameObject)
        {
            lock (_postedLock)
            {
                _posted.Add((_name, p_gameObject));
                return ++_lastPlayingId;
            }
        }
    }
}
