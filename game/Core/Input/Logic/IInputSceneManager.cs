/*
 * Scene input contract exposing the gameplay and UI action layouts used in that scene.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.Core.Input.Logic
{
    public interface IInputSceneManager : ILogicManager<ISceneContainer>
    {
        GameplayInputLayout GameplayInputLayout { get; }

        UiInputLayout UiInputLayout { get; }
    }
}
