using System;
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Construction.Data;
using UnityEngine;

namespace ElleLia.VF.Construction.Logic
{
    /// <summary>
    /// What a construction consists of: its functional objects, built when the construction reaches Built, and its
    /// upgrades.
    /// </summary>
    [Serializable]
    public class ConstructionSite
    {
        [SerializeField] private FunctionalObject[] _functionalObjects;
        [SerializeField] private ConstructionStageElement[] _upgrades;

        public IEnumerable<FunctionalObject> FunctionalObjects =>
            (_functionalObjects ?? Array.Empty<FunctionalObject>()).Where(p_functionalObject => p_functionalObject != null);

        /// <summary>
        /// Raised once per functional object, when it is built and its container is initialized.
        /// </summary>
        public event Action<FunctionalObject, ObjectInstaller> OnFunctionalObjectBuilt;

        public event Action<ConstructionStageElement> OnUpgradeBuilt;

        public ConstructionStageElement[] GetUpgradesElements()
        {
            return _upgrades ?? Array.Empty<ConstructionStageElement>();
        }

        /// <summary>
        /// Marks an upgrade of this site built. Returns false for an element of another site or one already built.
        /// </summary>
        public bool BuildUpgrade(ConstructionStageElement p_element)
        {
            if (p_element == null || p_element.IsBuilt || !GetUpgradesElements().Contains(p_element))
            {
                return false;
            }

            p_element.IsBuilt = true;
            OnUpgradeBuilt?.Invoke(p_element);
            return true;
        }

        internal void BuildFunctionalObjects()
        {
            foreach (var functionalObject in FunctionalObjects)
            {
                functionalObject.Build(FunctionalObjectReadyHandler);
            }
        }

        private void FunctionalObjectReadyHandler(FunctionalObject p_functionalObject)
        {
            OnFunctionalObjectBuilt?.Invoke(p_functionalObject, p_functionalObject.Installer);
        }
    }
}
