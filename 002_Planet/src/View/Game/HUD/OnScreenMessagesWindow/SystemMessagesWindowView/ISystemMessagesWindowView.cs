/*
 * System-message variant of the on-screen messages window. It adds clearing, initialization with
 * message, line and show-time limits, a pivot and a hotbar widget, and vertical reparenting.
 */
using System;
using UnityEngine;

namespace Planet.View.Game.HUD.OnScreenMessagesWindow.SystemMessagesWindowView
{
   internal interface ISystemMessagesWindowView : IOnScreenMessagesWindowViewBase
   {
      void Clear();
      void Initialize(Int32 maxMessagesCount, Int32 maxLinesCount, Int32 showTimeInSecs, UIWidget.Pivot pivot, UIWidget hotbarWidget);
      void SetVerticalParent(Transform parent);
   }
}
