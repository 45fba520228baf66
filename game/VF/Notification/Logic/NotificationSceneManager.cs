/*
 * Records each printed notification in order and writes it to the Unity console, prefixed with its
 * concrete type name.
 */
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine;

namespace ElleLia.VF.Notification.Logic
{
    public class NotificationSceneManager : LogicManager<ISceneContainer>, INotificationSceneManager
    {
        private readonly List<Notification> _notifications = new List<Notification>();

        public NotificationSceneManager(ISceneContainer p_container) : base(p_container)
        {
        }

        /// <summary>
        /// Every notification printed so far, oldest first.
        /// </summary>
        public IReadOnlyList<Notification> Notifications => _notifications;

        public void Print(Notification p_notification)
        {
            _notifications.Add(p_notification);
            // Example: a WarningNotification with the text Low food logs [WarningNotification] Low
            // food.
            Debug.Log($"[{p_notification.GetType().Name}] {p_notification.Text}");
        }
    }
}
