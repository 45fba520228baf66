/*
 * Asset scheme that creates the construction panel's controller from its UI data, a list of radial
 * menu controller implementations and the item schemes to ignore.
 */
using System.Collections.Generic;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Items.Data;
using UnityEngine;

namespace ElleLia.VF.Construction.Presentation
{
    [CreateAssetMenu(menuName = "UI/Construction/Construction Controller Scheme")]
    public class ConstructionUISchemeSO : PanelControllerSchemeSO
    {
        [SerializeField] private ConstructionUIDataSO _uiData;
        /// <summary>
        /// SerializeReference lets the list hold instances of different implementing classes. The
        /// controller copies only the non-null entries.
        /// </summary>
        [SerializeReference] private List<IConstructionRadialMenuController> _radialMenuControllers = new List<IConstructionRadialMenuController>();
        [SerializeField] private ItemSchemeSO[] _ignoredItemSchemes = new ItemSchemeSO[0];

        public override PanelController CreatePanelController(ref PanelControllerBaseData p_baseData)
        {
            return new ConstructionUIController(ref p_baseData, _uiData, _radialMenuControllers, _ignoredItemSchemes);
        }
    }
}
