/*
 * Builds the interaction panel's controller from this asset, handing it the base data and the
 * subcontroller list configured on the asset.
 */
using System.Collections.Generic;
using ElleLia.Core.UI.Logic;
using UnityEngine;

namespace ElleLia.VF.Interaction.Presentation
{
    [CreateAssetMenu(menuName = "UI/Gameplay/Interaction/Interaction Controller Scheme")]
    public class InteractionUISchemeSO : PanelControllerSchemeSO
    {
        /// <summary>
        /// SerializeReference lets Unity store different concrete implementations of the interface
        /// in one list.
        /// </summary>
        [SerializeReference] private List<IInteractionSubcontroller> _subcontrollers = new List<IInteractionSubcontroller>();

        public override PanelController CreatePanelController(ref PanelControllerBaseData p_baseData)
        {
            return new InteractionUIController(ref p_baseData, _subcontrollers);
        }
    }
}
