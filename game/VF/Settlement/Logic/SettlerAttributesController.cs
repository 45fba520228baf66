using System.Collections.Generic;
using ElleLia.VF.Settlement.Data;
using UnityEngine;

namespace ElleLia.VF.Settlement.Logic
{
    public class SettlerAttributesController
    {
        private readonly Dictionary<SettlerAttributeDefinitionSO, float> _points = new Dictionary<SettlerAttributeDefinitionSO, float>();

        public void AddAttributePoint(SettlerAttributeDefinitionSO p_attribute, float p_points)
        {
            if (p_attribute == null)
            {
                return;
            }

            _points.TryGetValue(p_attribute, out var points);
            _points[p_attribute] = points + p_points;
        }

        /// <summary>
        /// Whole levels reached: the attribute's points divided by its points per level, rounded down. An attribute
        /// without points per level stays at level 0.
        /// </summary>
        public int GetAttributeLevel(SettlerAttributeDefinitionSO p_attribute)
        {
            if (p_attribute == null
                || p_attribute.PointsPerLevel <= 0
                || !_points.TryGetValue(p_attribute, out var points))
            {
                return 0;
            }

            return Mathf.Max(0, Mathf.FloorToInt(points / p_attribute.PointsPerLevel));
        }
    }
}
