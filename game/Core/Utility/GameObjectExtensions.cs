using System.Collections.Generic;
using UnityEngine;

namespace ElleLia.Utility
{
    public static class GameObjectExtensions
    {
        /// <summary>
        /// The names from the scene root down to the object, joined by '/'.
        /// </summary>
        public static string GetPathOnScene(this GameObject p_gameObject)
        {
            var names = new List<string>();
            for (var transform = p_gameObject.transform; transform != null; transform = transform.parent)
            {
                names.Add(transform.gameObject.name);
            }

            names.Reverse();
            return string.Join("/", names);
        }
    }
}
