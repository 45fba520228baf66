using System;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Agriculture.Data
{
    /// <summary>
    /// Object representing the display data of an agriculture plate.
    /// </summary>
    [Serializable]
    public class AgriculturePlateObjectData
    {
        #region Fields

        #region Serialize

        /// <summary>
        /// Plate display name.
        /// </summary>
        [SerializeField] private LocalizedString _name = null;

        #endregion

        #endregion


        #region Properties

        /// <summary>
        /// Resolves the localized string on every read. The field must be assigned, or reading it
        /// throws.
        /// </summary>
        public string Name => _name.GetLocalizedString();

        #endregion
    }
}
