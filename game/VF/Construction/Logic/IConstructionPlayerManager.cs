using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine;

namespace ElleLia.VF.Construction.Logic
{
    public interface IConstructionPlayerManager : ILogicManager<IObjectContainer>
    {
        /// <summary>
        /// Asked on every placing tick with the cursor point. A handler that positions the construction itself
        /// returns false; the construction goes to the cursor only when every handler returns true.
        /// </summary>
        event Func<Vector3, bool> OnTickPlacing;
    }
}
