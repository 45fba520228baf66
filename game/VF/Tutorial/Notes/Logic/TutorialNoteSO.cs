using UnityEngine;

namespace ElleLia.VF.Tutorial.Notes.Logic
{
    /// <summary>
    /// A tutorial hint; special notes are shown only while a system enables them.
    /// </summary>
    [CreateAssetMenu(menuName = "Tutorial/Note")]
    public class TutorialNoteSO : ScriptableObject
    {
    }
}
