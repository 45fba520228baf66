using ElleLia.VF.Items.Data;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Construction.Presentation
{
    [CreateAssetMenu(menuName = "UI/Construction/Construction UI Tab")]
    public class ConstructionUITabSO : ScriptableObject, IConstructionUITab
    {
        [SerializeField] private string _guid;
        [SerializeField] private LocalizedString _name;
        [SerializeField] private LocalizedString _description;
        [SerializeField] private Sprite _icon;
        [SerializeField] private ConstructionUIGroupSO _relatedGroup;
        [SerializeField] private bool _exitTab;
        [SerializeField] private ConstructionMenuBlockerDefinitionSO _availabilityBlockerDefinition;

        public string Name => _name != null ? _name.GetLocalizedString() : name;
        public Sprite Icon => _icon;
        public string Description => _description != null ? _description.GetLocalizedString() : string.Empty;
        public bool HasDescription => _description != null;
        public string GUID => _guid;
        public ItemStack ItemStack => null;
        public ConstructionMenuBlockerDefinitionSO AvailabilityBlockerDefinition => _availabilityBlockerDefinition;
        public ConstructionUIGroupSO RelatedGroup => _relatedGroup;
        public bool ExitTab => _exitTab;
    }
}
