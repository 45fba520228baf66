using System;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;

namespace ElleLia.VF.Agriculture.Data
{
    /// <summary>
    /// Object representing the scene references binded with an agriculture stage.
    /// </summary>
    [Serializable]
    public class AgricultureStageReferences
    {
        #region Fields

        #region Serialize

        /// <summary>
        /// Stage definition binded with the prefab.
        /// </summary>
        public AgricultureStageDefinitionSO Stage = null;

        /// <summary>
        /// Decal projector.
        /// </summary>
        public DecalProjector DecalProjector = null;

        /// <summary>
        /// Game object reference.
        /// </summary>
        public GameObject GameObject = null;

        /// <summary>
        /// Shows if the binded stage uses decal or not.
        /// </summary>
        public bool IsDecal = false;

        #endregion

        #endregion
    }
}
