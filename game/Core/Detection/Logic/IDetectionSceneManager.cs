/*
 * Scene contract for collecting elements of a type on objects within range of a point.
 */
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine;

namespace ElleLia.Core.Detection.Logic
{
    public interface IDetectionSceneManager : ILogicManager<ISceneContainer>
    {
        List<T> GetAllDetectablesOfTypeInRange<T>(Vector3 p_origin, float p_range) where T : class;
    }
}
