/*
 * Interaction service for a scene: it exposes the scene's interaction config and a display string
 * for an input's binding.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Input.Data;

namespace ElleLia.VF.Interaction.Logic
{
    public interface IInteractionSceneManager : ILogicManager<ISceneContainer>
    {
        InteractionSceneConfigSO Config { get; }

        string GetInputBindingString(InputActionDefinitionSO p_input);
    }
}
