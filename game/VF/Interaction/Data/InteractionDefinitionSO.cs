/*
 * Database entry for one kind of interaction: the input actions that trigger it and its localized
 * prompt text.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Input.Data;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Interaction.Data
{
    [CreateAssetMenu(menuName = "Interaction/Interaction Definition")]
    public class InteractionDefinitionSO : DatabaseElementSO
    {
        /// <summary>
        /// Order matters: the first entry is returned as the main Input.
        /// </summary>
        [SerializeField] private InputActionDefinitionSO[] _inputs = new InputActionDefinitionSO[0];
        [SerializeField] private LocalizedString _interactionText;

        /// <summary>
        /// The main input: the first of Inputs.
        /// </summary>
        public InputActionDefinitionSO Input => _inputs != null && _inputs.Length > 0 ? _inputs[0] : null;
        public InputActionDefinitionSO[] Inputs => _inputs;

        public string GetInteractionText()
        {
            // Returns an empty string when no localized text is assigned.
            return _interactionText != null ? _interactionText.GetLocalizedString() : string.Empty;
        }
    }
}
