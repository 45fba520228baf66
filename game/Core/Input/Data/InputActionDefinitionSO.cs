using UnityEngine;

namespace ElleLia.Core.Input.Data
{
    [CreateAssetMenu(menuName = "Input/Action Definition")]
    public class InputActionDefinitionSO : ScriptableObject
    {
        [SerializeField] private string _actionName;
        [SerializeField] private string _binding;

        public string ActionName => _actionName;

        /// <summary>
        /// The control that performs the action, as shown to the player (e.g. "E").
        /// </summary>
        public string Binding => _binding;
    }
}
