/*
 * Base config asset for buildings, holding the maximum number of settlers.
 */
using UnityEngine;

namespace ElleLia.VF.Settlement.Data
{
    public class BuildingConfigSO : ScriptableObject
    {
        [SerializeField] private int _settlersMaxAmount;

        public int SettlersMaxAmount => _settlersMaxAmount;
    }
}
