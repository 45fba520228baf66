using System;
using ElleLia.Core.Input.Data;

namespace ElleLia.Core.Input.Logic
{
    public class InputActionWrapper
    {
        private readonly InputActionDefinitionSO _definition;

        public InputActionWrapper(InputActionDefinitionSO p_definition)
        {
            _definition = p_definition;
        }

        public event Action OnPerformed;

        public string ActionName => _definition.ActionName;

        /// <summary>
        /// Called by the input backend when the player performs the action.
        /// </summary>
        public void Perform()
        {
            OnPerformed?.Invoke();
        }
    }
}
