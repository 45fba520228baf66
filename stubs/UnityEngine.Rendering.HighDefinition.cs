// Stand-in for the HD render pipeline's decal projector (UnityEngine.Rendering.HighDefinition): it only holds its material.
namespace UnityEngine.Rendering.HighDefinition
{
    public class DecalProjector : MonoBehaviour
    {
        [SerializeField] private Material _material;

        public Material material
        {
            get => _material;
            set => _material = value;
        }
    }
}
