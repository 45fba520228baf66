using UnityEngine;

namespace ElleLia.VF.Settlement.Data
{
    [CreateAssetMenu(menuName = "Definitions/Settlement/Settler Attribute", fileName = "Settler_Attribute_Definition")]
    public class SettlerAttributeDefinitionSO : ScriptableObject
    {
        [SerializeField, Min(0)] private float _pointsPerLevel;

        /// <summary>
        /// Attribute points a settler needs for each level of this attribute.
        /// </summary>
        public float PointsPerLevel => _pointsPerLevel;
    }
}
