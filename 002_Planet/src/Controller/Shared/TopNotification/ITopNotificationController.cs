/*
 * Declares a top notification view that shows messages, optionally queued, and reports clicks with
 * their source and an object of metadata.
 */
using System;
using Planet.Scripts.Enums.View;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Shared.TopNotification
{
    public interface ITopNotificationController : IViewController
    {
        event Action<TopNotificationSource, object> Clicked;

        event Action WidgetChanged;

        /// <summary>
        /// This property is read-only; the interface gives no setter.
        /// </summary>
        Rect DeadArea { get; }
        bool IsShowingNotification { get; }

        void CloseAndStopQueue();
        void ResumeQueue();

        /// <summary>
        /// Every parameter except message is optional, so named arguments such as
        /// ShowNotification(text, enqueue: false) change one setting without restating the defaults
        /// before it.
        /// </summary>
        void ShowNotification(string message,
            TopNotificationSource source = TopNotificationSource.None,
            object metaData = null, bool nguiFont = true, bool enqueue = true, bool sound = true, bool priority = false, string iconPath = null);
    }
}
