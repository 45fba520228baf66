/*
 * Bundle every panel controller is built from: its scene, panel references and the scene's
 * tooltips keyed by name, all fixed at construction.
 */
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.UI.Controllers;
using ElleLia.Core.UI.Data;

namespace ElleLia.Core.UI.Logic
{
    public struct PanelControllerBaseData
    {
        public PanelControllerBaseData(ISceneContainer p_scene, PanelReferences p_panelReferences,
            IReadOnlyDictionary<string, TooltipController> p_tooltips)
        {
            Scene = p_scene;
            PanelReferences = p_panelReferences;
            Tooltips = p_tooltips;
        }

        public ISceneContainer Scene { get; }
        public PanelReferences PanelReferences { get; }
        /// <summary>
        /// Read-only view, so panels look tooltips up without altering the shared set.
        /// </summary>
        public IReadOnlyDictionary<string, TooltipController> Tooltips { get; }
    }
}
