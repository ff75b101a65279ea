/*
 * Contract for the chat variant of the on-screen messages window. It adds author-attributed
 * messages, clears, sizes, scrolls and offsets the window, and raises events for message clicks,
 * resizing and view-area shrinking.
 */
using System;
using Planet.Enums;
using Planet.Model.Network.Multiplayer;
using Planet.Tools.NGUIExtensions;
using Planet.View.Shared.OnScreenMessage;
using UnityEngine;

namespace Planet.View.Game.HUD.OnScreenMessagesWindow.ChatMessagesWindow
{
   internal interface IChatMessagesWindowView : IOnScreenMessagesWindowViewBase
   {
      event Action<IOnScreenMessage> MessageClicked;
      event Action<Boolean> Resizing;
      event Action ViewAreaShrunk;
      /// <summary>
      /// Adds a chat line tied to an EnemyInfo author and a player name; the sprite type defaults
      /// to None.
      /// </summary>
      void Add(EnemyInfo author, String playerName, String message, MessageSpriteType messageSpriteType = MessageSpriteType.None);
      void Clear();
      void Initialize(Int32 width, Vector2 collidersSize, Int32 maxMessagesCount, Int32 maxLinesCount, Vector2 maxSize, Int32 maxVisibleHeight, AnchorAdvanced anchor);
      void ResetSize();
      void Scroll(Single val);
      void SetOffset(Int32 offset);
   }
}
