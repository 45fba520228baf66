/*
 * Abstract base for notifications: an immutable text set at construction.
 */
namespace ElleLia.VF.Notification.Logic
{
    public abstract class Notification
    {
        protected Notification(string p_text)
        {
            Text = p_text;
        }

        public string Text { get; }
    }
}
