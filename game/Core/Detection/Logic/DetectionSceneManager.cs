/*
 * Finds elements of a requested type on scene objects within a distance of a point, scanning every
 * object the concrete SceneContainer lists.
 */
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Utility;
using UnityEngine;

namespace ElleLia.Core.Detection.Logic
{
    public class DetectionSceneManager : LogicManager<ISceneContainer>, IDetectionSceneManager
    {
        private readonly SceneContainer _scene;

        public DetectionSceneManager(SceneContainer p_container) : base(p_container)
        {
            _scene = p_container;
        }

        /// <summary>
        /// Elements of type <typeparamref name="T"/> on the active objects of the scene whose GameObject lies within
        /// <paramref name="p_range"/> of <paramref name="p_origin"/>.
        /// </summary>
        public List<T> GetAllDetectablesOfTypeInRange<T>(Vector3 p_origin, float p_range) where T : class
        {
            // Squared once so each object compares squared distances; a negative range squares to
            // the same value as its absolute.
            var rangeSquared = p_range * p_range;
            var detectables = new List<T>();

            foreach (var objectContainer in _scene.Objects)
            {
                var gameObject = objectContainer.GameObject;
                // Unity's == treats destroyed GameObjects as null, so destroyed and inactive
                // objects are skipped.
                if (gameObject == null || !gameObject.activeInHierarchy)
                {
                    continue;
                }

                // Only greater distances are excluded: with range 3, a squared distance of 8 or
                // exactly 9 is kept.
                if (gameObject.transform.position.DistanceSquared(p_origin) > rangeSquared)
                {
                    continue;
                }

                detectables.AddRange(objectContainer.GetElements<T>());
            }

            return detectables;
        }
    }
}
