/*
 * Scene audio contract: posts a Wwise event on a given GameObject.
 */
using AK.Wwise;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine;

namespace ElleLia.Core.Audio.Logic
{
    public interface ISceneAudioManager : ILogicManager<ISceneContainer>
    {
        void Post(Event p_event, GameObject p_gameObject);
    }
}
