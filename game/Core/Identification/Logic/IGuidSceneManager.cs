using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.Core.Identification.Logic
{
    public interface IGuidSceneManager : ILogicManager<ISceneContainer>
    {
        /// <summary>
        /// The object container of the scene with that guid, or null.
        /// </summary>
        IObjectContainer ResolveGuid(Guid p_guid);
    }
}
