/*
 * An empty database asset for large resources, creatable from the asset menu.
 */
using UnityEngine;

namespace ElleLia.VF.LargeResources.Data
{
    [CreateAssetMenu(menuName = "Databases/Large Resources Database")]
    public class LargeResourcesDatabaseSO : ScriptableObject
    {
    }
}
