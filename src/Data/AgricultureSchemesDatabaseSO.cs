/*
 * Database of agriculture schemes, serialized through the auto-property's backing field, with a
 * lookup from a seed item to its scheme.
 */
using ElleLia.Core.Architecture.Data;
using UnityEngine;

namespace ElleLia.VF.Agriculture.Data
{
    [CreateAssetMenu(menuName = "Databases/Agriculture/Agriculture Schemes Database", fileName = "Agriculture_Schemes_Database")]
    public class AgricultureSchemesDatabaseSO : DatabaseSO<AgricultureSchemeSO>
    {
        #region Fields

        #region Serialize

        [field: SerializeField] public override AgricultureSchemeSO[] Elements { get; set; }

        #endregion

        #endregion


        #region Public Methods

        /// <summary>
        /// Compares each scheme's seed scheme element ID with the item's ID.Uint1 and returns the
        /// first match, or null when none matches.
        /// </summary>
        public AgricultureSchemeSO GetSchemeBySeed(SeedItem p_seedItem)
        {
            foreach (var scheme in Elements)
            {
                if (scheme.SeedScheme.ElementID.Value == p_seedItem.ID.Uint1)
                {
                    return scheme;
                }
            }

            return null;
        }

        #endregion
    }
}
