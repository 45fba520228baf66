/*
 * Element container for one scene object, holding its GameObject, scene, player flag and Guid, all
 * fixed at construction.
 */
using System;
using ElleLia.Core.Architecture.Data;
using UnityEngine;

namespace ElleLia.Core.Architecture.Logic
{
    public class ObjectContainer : ElementsContainer<IObjectContainer>, IObjectContainer
    {
        /// <summary>
        /// Starts empty; elements arrive through AddElement, as LogicManager's constructor calls
        /// it.
        /// </summary>
        public ObjectContainer(GameObject p_gameObject, ISceneContainer p_scene, bool p_isPlayer, Guid p_guid)
        {
            GameObject = p_gameObject;
            Scene = p_scene;
            IsPlayer = p_isPlayer;
            Guid = p_guid;
        }

        public GameObject GameObject { get; }

        public ISceneContainer Scene { get; }

        public bool IsPlayer { get; }

        public Guid Guid { get; }
    }
}
