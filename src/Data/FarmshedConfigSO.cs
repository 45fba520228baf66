/*
 * Extends the building config for a farmshed with the crop schemes it offers for orders and the
 * settler profession it uses, both exposed unchanged from the serialized fields.
 */
using System;
using ElleLia.VF.Construction.Data;
using ElleLia.VF.Settlement.Data;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Data
{
    [Serializable]
    [CreateAssetMenu(menuName = "Configs/Construction/Buildings/Farmshed Config", fileName = "Farmshed_Config")]
    public class FarmshedConfigSO : BuildingConfigSO
    {
        #region Fields

        #region Serialize

        [SerializeField] private AgricultureSchemeSO[] _ordersSchemes = null;

        [SerializeField] private SettlerProfessionDefinitionSO _settlersProfession = null;

        #endregion

        #endregion


        #region Properties

        public AgricultureSchemeSO[] OrdersSchemes => _ordersSchemes;

        public SettlerProfessionDefinitionSO SettlersProfession => _settlersProfession;

        #endregion
    }
}
