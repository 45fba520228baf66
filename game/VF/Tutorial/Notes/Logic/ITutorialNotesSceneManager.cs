/*
 * Scene-level contract for switching special tutorial notes on and off by note asset.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Tutorial.Notes.Logic
{
    public interface ITutorialNotesSceneManager : ILogicManager<ISceneContainer>
    {
        void EnableSpecialNote(TutorialNoteSO p_note);

        void DisableSpecialNote(TutorialNoteSO p_note);
    }
}
