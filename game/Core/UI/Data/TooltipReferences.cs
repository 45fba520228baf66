/*
 * Lazily turns the inspector's named references into a lookup from name to TextMeshPro text, built
 * on first read of Texts.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace ElleLia.Core.UI.Data
{
    /// <summary>
    /// Sits on a tooltip's root GameObject; the scene's panels find the tooltip by that GameObject's name.
    /// </summary>
    public class TooltipReferences : MonoBehaviour
    {
        /// <summary>
        /// Starts as an empty array so a new component has a list to iterate.
        /// </summary>
        [SerializeField] private UiReference[] _texts = new UiReference[0];

        private Dictionary<string, TextMeshProUGUI> _textsLookup;

        public IReadOnlyDictionary<string, TextMeshProUGUI> Texts => _textsLookup ??= BuildTextsLookup();

        private Dictionary<string, TextMeshProUGUI> BuildTextsLookup()
        {
            var lookup = new Dictionary<string, TextMeshProUGUI>();
            foreach (UiReference reference in _texts)
            {
                // TextMeshProUGUI is matched before the general Component arm, which would
                // otherwise take it; a null Reference falls to the discard and yields null.
                TextMeshProUGUI text = reference.Reference switch
                {
                    TextMeshProUGUI textReference => textReference,
                    GameObject gameObjectReference => gameObjectReference.GetComponent<TextMeshProUGUI>(),
                    Component componentReference => componentReference.GetComponent<TextMeshProUGUI>(),
                    _ => null
                };

                // Also covers a GameObject or component lacking the text component.
                if (text == null)
                {
                    Debug.LogError($"Tooltip \"{name}\": reference \"{reference.Name}\" is not a text.");
                    continue;
                }

                // Indexer assignment, so a repeated name keeps the last valid text.
                lookup[reference.Name] = text;
            }

            return lookup;
        }
    }
}
