/*
 * Declares the Game-context banner notification service: plain, friendship and two-button dialog
 * notifications. Each takes a NotificationLevel that defaults to Critical. DeadAreas exposes
 * rectangles, and events report clicks and widget changes.
 */
using Planet.Enums.View;
using Planet.Scripts.Enums.View;
using System;
using UnityEngine;
using Zenjector.Attributes;

namespace Planet.Service.TopNotification
{
    [WhereContext(ProjectContext.Game)]
    [Wrappable]
    public interface ITopNotificationService
    {
        event Action<TopNotificationSource, object> TopNotificationClicked;

        event Action WidgetChanged;

        Rect[] DeadAreas { get; }

        void Close();

        void SetNotificationsLevel(NotificationLevel notificationLevel);

        /// <summary>
        /// friendId defaults to long.MinValue when omitted.
        /// </summary>
        void ShowFriendshipNotification(string message, long friendId = long.MinValue, bool nguiFont = true, bool enqueue = true, NotificationLevel notificationLevel = NotificationLevel.Critical);

        void ShowNotification(string notification, TopNotificationSource source = TopNotificationSource.None,
            object metaData = null, bool nguiFont = true, bool enqueue = true, bool sound = true, bool priority = false, string iconPath = "", NotificationLevel notificationLevel = NotificationLevel.Critical);

        /// <summary>
        /// The callback's parameters mirror the source and metaData types, with a WindowButtonType
        /// between them.
        /// </summary>
        void ShowNotificationDialog(string message, string positiveButtonText,
            string negativeButtonText, Action<TopNotificationSource, WindowButtonType, object> callback,
            TopNotificationSource source = TopNotificationSource.None, object metaData = null, bool nguiFont = true,
            bool sound = true, string iconPath = null, NotificationLevel notificationLevel = NotificationLevel.Critical);
    }
    /// <summary>
    /// Default has value 0 and Critical value 1, so Critical compares greater than Default.
    /// </summary>
    public enum NotificationLevel
    {
        Default = 0,
        Critical = 1
    }
}
