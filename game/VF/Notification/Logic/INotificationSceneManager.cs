/*
 * Scene-level contract for printing notifications, which callers pass as Notification subclasses.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Notification.Logic
{
    public interface INotificationSceneManager : ILogicManager<ISceneContainer>
    {
        void Print(Notification p_notification);
    }
}
