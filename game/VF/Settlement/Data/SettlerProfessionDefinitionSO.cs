/*
 * Profession asset giving a display name and the settler attribute tied to the profession.
 */
using UnityEngine;

namespace ElleLia.VF.Settlement.Data
{
    [CreateAssetMenu(menuName = "Definitions/Settlement/Settler Profession", fileName = "Settler_Profession_Definition")]
    public class SettlerProfessionDefinitionSO : ScriptableObject
    {
        [SerializeField] private string _name;
        [SerializeField] private SettlerAttributeDefinitionSO _attribute;

        public string Name => _name;

        public SettlerAttributeDefinitionSO Attribiute => _attribute;
    }
}
