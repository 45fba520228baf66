using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine;

namespace ElleLia.VF.Construction.Logic
{
    public class ConstructionPlayerManager : LogicManager<IObjectContainer>, IConstructionPlayerManager
    {
        public ConstructionPlayerManager(IObjectContainer p_container) : base(p_container)
        {
        }

        public event Func<Vector3, bool> OnTickPlacing;

        /// <summary>
        /// One placing tick: asks every handler (none is skipped). Returns true when the construction keeps the
        /// default position at <paramref name="p_cursor"/>, false when a handler placed it.
        /// </summary>
        public bool TickPlacing(Vector3 p_cursor)
        {
            var keepDefaultPosition = true;
            if (OnTickPlacing == null)
            {
                return keepDefaultPosition;
            }

            foreach (var handler in OnTickPlacing.GetInvocationList())
            {
                keepDefaultPosition &= ((Func<Vector3, bool>)handler)(p_cursor);
            }

            return keepDefaultPosition;
        }
    }
}
