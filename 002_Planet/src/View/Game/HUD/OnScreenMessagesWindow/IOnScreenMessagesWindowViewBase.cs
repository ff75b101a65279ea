/*
 * Shared contract for on-screen message windows, built on IWidgetView. Adding a message returns an
 * IOnScreenMessage handle, and the window keeps a toggle state.
 */
using System;
using Planet.Enums;
using Planet.View.Shared.OnScreenMessage;
using UnityEngine;

namespace Planet.View.Game.HUD.OnScreenMessagesWindow
{
   internal interface IOnScreenMessagesWindowViewBase : IWidgetView
   {
      Boolean ToggleState { get; set; }
      IOnScreenMessage Add(String mainMessage, String message, Color color, MessageSpriteType messageSpriteType = MessageSpriteType.None);
      /// <summary>
      /// Same as the overload above but without a Color argument; both default the sprite type to
      /// None.
      /// </summary>
      IOnScreenMessage Add(String mainMessage, String message, MessageSpriteType messageSpriteType = MessageSpriteType.None);
      void SetToggleState();
   }
}
