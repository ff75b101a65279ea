/*
 * Extends the top notification contract with a two-button form whose callback receives the source,
 * the pressed button and the metadata, and adds a Dismissed event.
 */
using System;
using Planet.Enums.View;
using Planet.Scripts.Enums.View;
using UnityEngine;

namespace Planet.Controller.Shared.TopNotification
{
    public interface ITopNotificationDialogController : ITopNotificationController
    {
        event Action Dismissed;

        /// <summary>
        /// This is an overload, not a replacement: ShowNotification(text) still binds to the
        /// inherited method, because this version needs at least four arguments.
        /// </summary>
        void ShowNotification(string message, string positiveButtonText, string negativeButtonText, Action<TopNotificationSource, WindowButtonType, object> callback,
            TopNotificationSource source = TopNotificationSource.None, object metaData = null,
            bool nguiFont = true, bool sound = true, string iconPath = null);
    }
}
