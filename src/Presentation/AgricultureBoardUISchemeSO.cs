/*
 * Asset that builds the agriculture board's panel controller, handing it the config, localized
 * label and sound events set on the asset.
 */
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Agriculture.Data;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Agriculture.Presentation
{
    [CreateAssetMenu(menuName = "UI/Gameplay/Agriculture/Agriculture Board Controller Scheme")]
    public class AgricultureBoardUISchemeSO : PanelControllerSchemeSO
    {
        [SerializeField] private AgricultureBoardUIConfigSO _config;
        [SerializeField] private LocalizedString _workEfficiencyLabel;
        [SerializeField] private AgricultureBoardUISFXCollection _sfxCollection;

        /// <summary>
        /// Each call builds a new controller and passes the base data straight through by
        /// reference.
        /// </summary>
        public override PanelController CreatePanelController(ref PanelControllerBaseData p_baseData)
        {
            return new AgricultureBoardUIController(ref p_baseData, _config, _workEfficiencyLabel, _sfxCollection);
        }
    }
}
