// Stand-in for TextMeshPro (TMPro): only the members the module calls.
namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : MonoBehaviour
    {
        [SerializeField] private string _text = string.Empty;

        public string text
        {
            get => _text;
            set => _text = value;
        }
    }
}
