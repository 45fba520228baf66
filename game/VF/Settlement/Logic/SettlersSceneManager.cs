/*
 * Keeps the scene's settlement config and the list of alive settlers. Each SettlerAiManager
 * registers itself when enabled and unregisters when disabled, so the list follows the enabled
 * settler objects in the order they were enabled.
 */
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Settlement.Logic
{
    public class SettlersSceneManager : LogicManager<ISceneContainer>, ISettlersSceneManager
    {
        private readonly SettlersSceneConfigSO _config;
        private readonly List<ISettlerAiManager> _aliveSettlers = new List<ISettlerAiManager>();

        public SettlersSceneManager(ISceneContainer p_container, SettlersSceneConfigSO p_config) : base(p_container)
        {
            _config = p_config;
        }

        public SettlersSceneConfigSO Config => _config;

        /// <summary>
        /// The read-only wrapper stops callers from adding or removing settlers through a cast.
        /// </summary>
        public IEnumerable<ISettlerAiManager> AliveSettlers => _aliveSettlers.AsReadOnly();

        public void RegisterSettler(ISettlerAiManager p_settler)
        {
            // The Contains check keeps one entry per settler; removing a settler that is absent
            // changes nothing.
            if (!_aliveSettlers.Contains(p_settler))
            {
                _aliveSettlers.Add(p_settler);
            }
        }

        public void UnregisterSettler(ISettlerAiManager p_settler)
        {
            _aliveSettlers.Remove(p_settler);
        }
    }
}
