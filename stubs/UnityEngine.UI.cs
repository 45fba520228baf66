// Stand-in for Unity's UI package (UnityEngine.UI, UnityEngine.EventSystems): only the members the module calls.
namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Button : MonoBehaviour
    {
        /// <summary>
        /// Not serialized, so a cloned button starts with its own empty event instead of sharing
        /// the original's listeners.
        /// </summary>
        private readonly ButtonClickedEvent _onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick => _onClick;

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    public class Image : MonoBehaviour
    {
        [SerializeField] private Sprite _sprite;

        public Sprite sprite
        {
            get => _sprite;
            set => _sprite = value;
        }
    }

    public class Scrollbar : MonoBehaviour
    {
        [SerializeField] private float _value;

        public float value
        {
            get => _value;
            set => _value = value;
        }
    }

    // There is no layout engine here: the layout calls below change nothing.
    public class HorizontalLayoutGroup : MonoBehaviour
    {
        public void SetLayoutHorizontal()
        {
        }
    }

    public class VerticalLayoutGroup : MonoBehaviour
    {
        public void SetLayoutVertical()
        {
        }
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform p_layoutRoot)
        {
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData p_eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData p_eventData);
    }

    public class PointerEventData
    {
    }
}
