/*
 * Scene UI contract returning the panel controller of a requested type.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.Core.UI.Logic
{
    public interface IUiSceneManager : ILogicManager<ISceneContainer>
    {
        T GetPanel<T>() where T : PanelController;
    }
}
