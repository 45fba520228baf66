using UnityEngine;

namespace ElleLia.Core.Save.Data
{
    /// <summary>
    /// Identifies a kind of register; its guid is assigned in the <see cref="SaveElementsDatabaseSO"/>.
    /// </summary>
    [CreateAssetMenu(menuName = "Save/Register Definition")]
    public class SaveRegisterDefinitionSO : ScriptableObject
    {
    }
}
