/*
 * Squared distance between two points, which skips the square root a plain distance would need.
 */
using UnityEngine;

namespace ElleLia.Utility
{
    public static class VectorExtensions
    {
        public static float DistanceSquared(this Vector3 p_a, Vector3 p_b)
        {
            return (p_a - p_b).sqrMagnitude;
        }
    }
}
