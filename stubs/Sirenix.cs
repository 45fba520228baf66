// Stand-in for Odin Inspector (Sirenix.OdinInspector, Sirenix.Utilities): only the members the module uses.
namespace Sirenix.OdinInspector
{
    using UnityEngine;

    public abstract class SerializedScriptableObject : ScriptableObject
    {
    }
}

namespace Sirenix.Utilities
{
    using System;
    using System.Collections.Generic;

    public static class LinqExtensions
    {
        public static IEnumerable<T> ForEach<T>(this IEnumerable<T> p_source, Action<T> p_action)
        {
            foreach (T item in p_source)
            {
                p_action(item);
            }

            return p_source;
        }
    }
}
