/*
 * Settlement settings shared by a scene's settlers manager, which returns this asset as its
 * Config; it names the profession definition used for warriors.
 */
using ElleLia.VF.Settlement.Data;
using UnityEngine;

namespace ElleLia.VF.Settlement.Logic
{
    [CreateAssetMenu(menuName = "Configs/Settlement/Settlers Scene Config", fileName = "Settlers_Scene_Config")]
    public class SettlersSceneConfigSO : ScriptableObject
    {
        [SerializeField] private SettlerProfessionDefinitionSO _warriorProfessionDefinition;

        public SettlerProfessionDefinitionSO WarriorProfessionDefinition => _warriorProfessionDefinition;
    }
}
