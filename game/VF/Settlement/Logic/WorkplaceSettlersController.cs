using System;
using System.Collections.Generic;
using ElleLia.VF.Settlement.Data;
using UnityEngine;

namespace ElleLia.VF.Settlement.Logic
{
    /// <summary>
    /// The settlers working at a workplace, at most the config's SettlersMaxAmount.
    /// </summary>
    public class WorkplaceSettlersController
    {
        private readonly IWorkplaceBuilingManager _workplace;
        private readonly BuildingConfigSO _config;
        private readonly List<WorkplaceAiManager> _settlers = new List<WorkplaceAiManager>();

        public WorkplaceSettlersController(IWorkplaceBuilingManager p_workplace, BuildingConfigSO p_config)
        {
            _workplace = p_workplace;
            _config = p_config;
        }

        public event Action<WorkplaceAiManager> OnSettlerAssigned;

        public event Action<WorkplaceAiManager> OnSettlerUnassigned;

        public List<WorkplaceAiManager> Settlers => _settlers;

        public int SettlerCount => _settlers.Count;

        /// <summary>
        /// Adds the settler and raises <see cref="OnSettlerAssigned"/>. A settler already here, or one past
        /// SettlersMaxAmount, is refused (the latter with a warning) and false is returned.
        /// </summary>
        public bool AddSettler(WorkplaceAiManager p_settler)
        {
            if (p_settler == null || _settlers.Contains(p_settler))
            {
                return false;
            }

            if (_config != null && _settlers.Count >= _config.SettlersMaxAmount)
            {
                Debug.LogWarning($"Workplace \"{_workplace?.Transform?.name}\" is full ({_config.SettlersMaxAmount} settlers); settler not added.");
                return false;
            }

            _settlers.Add(p_settler);
            OnSettlerAssigned?.Invoke(p_settler);
            return true;
        }

        /// <summary>
        /// Removes the settler and raises <see cref="OnSettlerUnassigned"/>; false when it was not here.
        /// </summary>
        public bool RemoveSettler(WorkplaceAiManager p_settler)
        {
            if (!_settlers.Remove(p_settler))
            {
                return false;
            }

            OnSettlerUnassigned?.Invoke(p_settler);
            return true;
        }

        /// <summary>
        /// The workplace is going away: every settler still working here loses it, without the unassign events
        /// (their handlers belong to the workplace being disposed).
        /// </summary>
        public void Dispose()
        {
            foreach (var settler in _settlers)
            {
                if (settler.Workplace == _workplace)
                {
                    settler.SetWorkplace(null);
                }
            }

            _settlers.Clear();
            OnSettlerAssigned = null;
            OnSettlerUnassigned = null;
        }
    }
}
