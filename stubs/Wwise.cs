// Stand-in for the Wwise Unity integration (AK.Wwise): the audio engine is not rebuilt;
// posting an event does nothing.
namespace AK.Wwise
{
    using System;
    using UnityEngine;

    [Serializable]
    public class Event
    {
        public uint Post(GameObject p_gameObject)
        {
            return 0;
        }
    }
}
