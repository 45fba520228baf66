using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.Core.UI.Logic
{
    public interface IUiSceneManager : ILogicManager<ISceneContainer>
    {
        IReadOnlyList<PanelController> Panels { get; }

        /// <summary>
        /// True while at least one panel asks for the cursor.
        /// </summary>
        bool IsCursorAvailable { get; }

        T GetPanel<T>() where T : PanelController;

        void SetCursorAvailability(PanelController p_panel, bool p_available);
    }
}
