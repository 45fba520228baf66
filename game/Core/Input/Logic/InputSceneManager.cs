/*
 * Scene input manager that keeps the gameplay and UI layouts given at construction and hands its
 * container to LogicManager for registration.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.Core.Input.Logic
{
    public class InputSceneManager : LogicManager<ISceneContainer>, IInputSceneManager
    {
        public InputSceneManager(ISceneContainer p_container, GameplayInputLayout p_gameplayInputLayout, UiInputLayout p_uiInputLayout) : base(p_container)
        {
            GameplayInputLayout = p_gameplayInputLayout;
            UiInputLayout = p_uiInputLayout;
        }

        public GameplayInputLayout GameplayInputLayout { get; }

        public UiInputLayout UiInputLayout { get; }
    }
}
