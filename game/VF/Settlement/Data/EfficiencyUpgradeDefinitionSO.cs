using UnityEngine;

namespace ElleLia.VF.Settlement.Data
{
    /// <summary>
    /// An upgrade that adds <see cref="EfficiencyModifier"/> to the efficiency modifiers of its building once built.
    /// </summary>
    [CreateAssetMenu(menuName = "Definitions/Settlement/Efficiency Upgrade", fileName = "Efficiency_Upgrade_Definition")]
    public class EfficiencyUpgradeDefinitionSO : ScriptableObject
    {
        [SerializeField] private float _efficiencyModifier;

        public float EfficiencyModifier => _efficiencyModifier;
    }
}
