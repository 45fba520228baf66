using AK.Wwise;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine;

namespace ElleLia.Core.Audio.Logic
{
    public class SceneAudioManager : LogicManager<ISceneContainer>, ISceneAudioManager
    {
        public SceneAudioManager(ISceneContainer p_container) : base(p_container)
        {
        }

        /// <summary>
        /// A stage without a sound has no event; nothing is posted then.
        /// </summary>
        public void Post(Event p_event, GameObject p_gameObject)
        {
            p_event?.Post(p_gameObject);
        }
    }
}
