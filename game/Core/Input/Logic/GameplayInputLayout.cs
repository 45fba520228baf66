/*
 * Gameplay input actions, each definition wrapped in an InputActionWrapper at construction;
 * construction panel activation is the only one.
 */
using ElleLia.Core.Input.Data;

namespace ElleLia.Core.Input.Logic
{
    public class GameplayInputLayout
    {
        public GameplayInputLayout(InputActionDefinitionSO p_constructionPanelActivation)
        {
            ConstructionPanelActivation = new InputActionWrapper(p_constructionPanelActivation);
        }

        public InputActionWrapper ConstructionPanelActivation { get; }
    }
}
