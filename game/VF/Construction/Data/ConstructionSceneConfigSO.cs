/*
 * Construction settings asset for a scene, holding the item category exposed as ShovelsCategory.
 */
using ElleLia.VF.Items.Data;
using UnityEngine;

namespace ElleLia.VF.Construction.Data
{
    [CreateAssetMenu(menuName = "Configs/Construction/Construction Scene Config", fileName = "Construction_Scene_Config")]
    public class ConstructionSceneConfigSO : ScriptableObject
    {
        [SerializeField] private ItemCategorySO _shovelsCategory;

        public ItemCategorySO ShovelsCategory => _shovelsCategory;
    }
}
