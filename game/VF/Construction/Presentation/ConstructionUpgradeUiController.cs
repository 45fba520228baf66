using ElleLia.VF.Construction.Data;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.LargeResources.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Construction.Presentation
{
    /// <summary>
    /// One upgrade row of a building board: the upgrade's name and icon, and a mark when it is built.
    /// </summary>
    public class ConstructionUpgradeUiController : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI _nameText;
        [SerializeField] private Image _icon;
        [SerializeField] private GameObject _builtMark;

        public void Initialize(ConstructionStageElement p_element, LargeResourcesDatabaseSO p_largeResources,
            IConstructionSceneManager p_constructionSceneManager)
        {
            _nameText.text = p_element.Name;
            _icon.sprite = p_element.Icon;
            _builtMark.SetActive(p_element.IsBuilt);
        }

        public void Dispose()
        {
        }
    }
}
