using System;
using ElleLia.VF.Settlement.Data;

namespace ElleLia.VF.Settlement.Logic
{
    public class WorkplaceEfficiencyController
    {
        private readonly WorkplaceSettlersController _settlers;
        private readonly SettlerAttributeDefinitionSO _attribute;
        private readonly WorkSceneConfigSO _workConfig;

        public WorkplaceEfficiencyController(WorkplaceSettlersController p_settlers, SettlerAttributeDefinitionSO p_attribute, WorkSceneConfigSO p_workConfig)
        {
            _settlers = p_settlers;
            _attribute = p_attribute;
            _workConfig = p_workConfig;
        }

        /// <summary>
        /// Each result is added to the modifiers sum that scales the efficiency (0.1 makes it 10% higher).
        /// </summary>
        public event Func<float> OnGetModifiers;

        /// <summary>
        /// 0 without settlers; otherwise the mean over the settlers of BaseEfficiency + attribute level x
        /// EfficiencyPerAttributeLevel, times 1 + the sum of the modifiers.
        /// </summary>
        public float Efficiency
        {
            get
            {
                var settlers = _settlers.Settlers;
                if (settlers.Count == 0)
                {
                    return 0f;
                }

                var sum = 0f;
                foreach (var settler in settlers)
                {
                    var level = settler.Settler?.Attributes.GetAttributeLevel(_attribute) ?? 0;
                    sum += _workConfig.BaseEfficiency + level * _workConfig.EfficiencyPerAttributeLevel;
                }

                return sum / settlers.Count * (1f + GetModifiersSum());
            }
        }

        private float GetModifiersSum()
        {
            var sum = 0f;
            if (OnGetModifiers == null)
            {
                return sum;
            }

            foreach (var handler in OnGetModifiers.GetInvocationList())
            {
                sum += ((Func<float>)handler)();
            }

            return sum;
        }
    }
}
