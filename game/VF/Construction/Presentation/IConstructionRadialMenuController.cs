using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Items.Data;
using TMPro;
using UnityEngine;

namespace ElleLia.VF.Construction.Presentation
{
    /// <summary>
    /// Handles the construction radial menu's elements of one kind.
    /// </summary>
    public interface IConstructionRadialMenuController
    {
        void Initialize(ISceneContainer p_container, Action p_hideRadialMenu, ItemSchemeSO[] p_ignoreItemSchemes);

        /// <summary>
        /// Fills the description area for the element; false when this controller does not describe it.
        /// </summary>
        bool SetupBlueprintDescription(IConstructionUIElement p_uiBlueprint, TextMeshProUGUI p_resourceTitle,
            Transform p_descResourceGroup, Transform p_resourcesImagesGroup, TextMeshProUGUI p_descriptionTitle,
            TextMeshProUGUI p_descriptionText);

        bool IsAvailable(IConstructionUIElement p_uiBlueprint);

        /// <summary>
        /// True when this controller handled the click.
        /// </summary>
        bool HandleUIBlueprintClick(IConstructionUIElement p_uiBlueprint);
    }
}
