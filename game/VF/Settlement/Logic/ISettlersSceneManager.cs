using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Settlement.Logic
{
    public interface ISettlersSceneManager : ILogicManager<ISceneContainer>
    {
        SettlersSceneConfigSO Config { get; }

        IEnumerable<ISettlerAiManager> AliveSettlers { get; }

        /// <summary>
        /// Called by a settler when it is enabled.
        /// </summary>
        void RegisterSettler(ISettlerAiManager p_settler);

        /// <summary>
        /// Called by a settler when it is disabled.
        /// </summary>
        void UnregisterSettler(ISettlerAiManager p_settler);
    }
}
