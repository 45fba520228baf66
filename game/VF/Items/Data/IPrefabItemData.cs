using UnityEngine;
using UnityEngine.Analytics;

namespace ElleLia.VF.Items.Data
{
    public interface IPrefabItemData
    {
        GameObject GetPrefab(Gender p_gender, bool p_forPlayer);
    }
}
