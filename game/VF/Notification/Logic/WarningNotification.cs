/*
 * A notification kind that adds no data; its type name tags the log line.
 */
namespace ElleLia.VF.Notification.Logic
{
    public class WarningNotification : Notification
    {
        public WarningNotification(string p_text) : base(p_text)
        {
        }
    }
}
