/*
 * Adds a growing speed modifier to material data; the inspector keeps it at zero or above, and new
 * instances start at 1.
 */
using System;
using ElleLia.VF.Production.Data;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Data
{
    [Serializable]
    public class FertilizerData : MaterialData
    {
        #region Fields

        #region Serialize

        [SerializeField, Min(0)] private float _growingSpeedModifier = 1;

        #endregion

        #endregion


        #region Properties

        public float GrowingSpeedModifier => _growingSpeedModifier;

        #endregion
    }
}
