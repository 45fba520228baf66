/*
 * Resolves a Guid to the scene object container carrying it by a linear scan of the scene's
 * objects.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.Core.Identification.Logic
{
    public class GuidSceneManager : LogicManager<ISceneContainer>, IGuidSceneManager
    {
        private readonly SceneContainer _scene;

        public GuidSceneManager(SceneContainer p_container) : base(p_container)
        {
            _scene = p_container;
        }

        public IObjectContainer ResolveGuid(Guid p_guid)
        {
            // First match in list order wins, so duplicate Guids resolve to the earlier object;
            // null when none matches.
            foreach (var objectContainer in _scene.Objects)
            {
                if (objectContainer.Guid == p_guid)
                {
                    return objectContainer;
                }
            }

            return null;
        }
    }
}
