/*
 * UI input actions, wrapped once at construction; closing a panel is the only action.
 */
using ElleLia.Core.Input.Data;

namespace ElleLia.Core.Input.Logic
{
    public class UiInputLayout
    {
        public UiInputLayout(InputActionDefinitionSO p_closePanel)
        {
            ClosePanel = new InputActionWrapper(p_closePanel);
        }

        public InputActionWrapper ClosePanel { get; }
    }
}
