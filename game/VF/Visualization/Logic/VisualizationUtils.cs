using UnityEngine;

namespace ElleLia.VF.Visualization.Logic
{
    public static class VisualizationUtils
    {
        /// <summary>
        /// Spawns a one-shot effect that removes itself after <paramref name="p_lifetime"/> seconds; nothing is
        /// spawned for a missing prefab.
        /// </summary>
        public static void SpawnVfx(GameObject p_prefab, Vector3 p_position, Vector3 p_scale, float p_lifetime)
        {
            if (p_prefab == null)
            {
                return;
            }

            var instance = Object.Instantiate(p_prefab);
            instance.transform.position = p_position;
            instance.transform.localScale = p_scale;
            Object.Destroy(instance, p_lifetime);
        }
    }
}
