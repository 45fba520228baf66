/*
 * Per-object container contract: the GameObject, its scene, player flag, Guid, and type-based
 * element lookup.
 */
using System;
using UnityEngine;

namespace ElleLia.Core.Architecture.Data
{
    public interface IObjectContainer
    {
        GameObject GameObject { get; }

        ISceneContainer Scene { get; }

        bool IsPlayer { get; }

        Guid Guid { get; }

        T GetElement<T>(bool p_required = false) where T : class;
    }
}
