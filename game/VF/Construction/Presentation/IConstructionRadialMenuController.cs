using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Items.Data;

namespace ElleLia.VF.Construction.Presentation
{
    /// <summary>
    /// Handles the construction radial menu's elements of one kind.
    /// </summary>
    public interface IConstructionRadialMenuController
    {
        void Initialize(ISceneContainer p_container, Action p_hideRadialMenu, ItemSchemeSO[] p_ignoreItemSchemes);

        bool IsAvailable(IConstructionUIElement p_uiBlueprint);

        /// <summary>
        /// True when this controller handled the click.
        /// </summary>
        bool HandleUIBlueprintClick(IConstructionUIElement p_uiBlueprint);
    }
}
