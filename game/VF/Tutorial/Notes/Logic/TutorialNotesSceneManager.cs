/*
 * Keeps the special tutorial notes currently enabled in the scene and exposes them read-only
 * through EnabledSpecialNotes.
 */
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Tutorial.Notes.Logic
{
    public class TutorialNotesSceneManager : LogicManager<ISceneContainer>, ITutorialNotesSceneManager
    {
        /// <summary>
        /// A set, so enabling a note twice keeps one entry and a single disable removes it; enables
        /// are not counted.
        /// </summary>
        private readonly HashSet<TutorialNoteSO> _enabledSpecialNotes = new HashSet<TutorialNoteSO>();

        public TutorialNotesSceneManager(ISceneContainer p_container) : base(p_container)
        {
        }

        public IReadOnlyCollection<TutorialNoteSO> EnabledSpecialNotes => _enabledSpecialNotes;

        public void EnableSpecialNote(TutorialNoteSO p_note)
        {
            if (p_note != null)
            {
                _enabledSpecialNotes.Add(p_note);
            }
        }

        public void DisableSpecialNote(TutorialNoteSO p_note)
        {
            if (p_note != null)
            {
                _enabledSpecialNotes.Remove(p_note);
            }
        }
    }
}
