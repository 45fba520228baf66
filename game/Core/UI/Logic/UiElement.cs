/*
 * Panel building block: named references are resolved to components on request, and rows are
 * cloned from a template, tracked in a list and destroyed through that list.
 */
using System.Collections.Generic;
using ElleLia.Core.UI.Data;
using UnityEngine;

namespace ElleLia.Core.UI.Logic
{
    /// <summary>
    /// A part of a panel: named references to its components, and rows cloned at runtime from a template
    /// (kept inactive in the scene) under a content parent.
    /// </summary>
    public class UiElement : MonoBehaviour
    {
        [SerializeField] private UiReference[] _references = new UiReference[0];
        [SerializeField] private UiElement _runtimeElementTemplate;
        [SerializeField] private Transform _runtimeElementsParent;

        /// <summary>
        /// Exposed as the live list, so callers see additions and removals immediately and can
        /// change it directly.
        /// </summary>
        private readonly List<UiElement> _runtimeElements = new List<UiElement>();

        public List<UiElement> RuntimeElements => _runtimeElements;

        public T GetReference<T>(string p_name)
        {
            // Entries whose name matches but whose Reference fits none of the cases are passed
            // over, so a later entry with that name can still match.
            foreach (UiReference reference in _references)
            {
                if (reference.Name != p_name)
                {
                    continue;
                }

                switch (reference.Reference)
                {
                    case T match:
                        return match;
                    case GameObject gameObjectReference:
                        // Returns whatever GetComponent yields, null included, without logging.
                        return gameObjectReference.GetComponent<T>();
                    case Component componentReference:
                        return componentReference.GetComponent<T>();
                }
            }

            Debug.LogError($"UI element \"{name}\" has no reference \"{p_name}\" of type {typeof(T).Name}.");
            return default;
        }

        public UiElement AddRuntimeElement()
        {
            // Without a content parent, rows go under this element itself.
            Transform parent = _runtimeElementsParent != null ? _runtimeElementsParent : transform;
            UiElement runtimeElement = Instantiate(_runtimeElementTemplate, parent);
            // The clone copies the template's inactive state, so it is activated here.
            runtimeElement.gameObject.SetActive(true);
            _runtimeElements.Add(runtimeElement);
            return runtimeElement;
        }

        public void DestroyRuntimeElement(RectTransform p_element)
        {
            // Matched by transform; a RectTransform not made here is ignored.
            UiElement runtimeElement = _runtimeElements.Find(p_runtimeElement => p_runtimeElement.transform == p_element);
            if (runtimeElement == null)
            {
                return;
            }

            // Destroy finishes at end of frame, but the row leaves the list now.
            _runtimeElements.Remove(runtimeElement);
            Destroy(runtimeElement.gameObject);
        }

        public void DestroyAllRuntimeElements()
        {
            foreach (UiElement runtimeElement in _runtimeElements)
            {
                Destroy(runtimeElement.gameObject);
            }

            _runtimeElements.Clear();
        }
    }
}
