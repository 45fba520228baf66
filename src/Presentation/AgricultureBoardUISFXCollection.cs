/*
 * Groups the Wwise events the agriculture board plays for its buttons, tabs and scrollbar,
 * serialized so they can be assigned in the inspector.
 */
using AK.Wwise;

namespace ElleLia.VF.Agriculture.Presentation
{
    [System.Serializable]
    public class AgricultureBoardUISFXCollection
    {
        public Event ToggleListButtonSFX;
        public Event WorkerButtonSFX;
        public Event TabButtonSFX;
        public Event ScrollbarButtonSFX;
        public Event FieldButtonSFX;
        public Event FieldsToSowAmountButtonSFX;
    }
}
