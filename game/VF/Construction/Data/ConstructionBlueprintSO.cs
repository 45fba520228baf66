/*
 * Blueprint asset for a construction; its only data is a name set in the inspector.
 */
using UnityEngine;

namespace ElleLia.VF.Construction.Data
{
    [CreateAssetMenu(menuName = "Configs/Construction/Blueprint", fileName = "Construction_Blueprint")]
    public class ConstructionBlueprintSO : ScriptableObject
    {
        [SerializeField] private string _name;

        public string Name => _name;
    }
}
