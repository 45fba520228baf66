using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Input.Data;

namespace ElleLia.VF.Interaction.Logic
{
    public class InteractionSceneManager : LogicManager<ISceneContainer>, IInteractionSceneManager
    {
        public InteractionSceneManager(ISceneContainer p_scene, InteractionSceneConfigSO p_config) : base(p_scene)
        {
            Config = p_config;
        }

        public InteractionSceneConfigSO Config { get; }

        /// <summary>
        /// The text shown for an input in prompts, e.g. "[E]"; empty without an input.
        /// </summary>
        public string GetInputBindingString(InputActionDefinitionSO p_input)
        {
            return p_input == null ? string.Empty : $"[{p_input.Binding}]";
        }
    }
}
