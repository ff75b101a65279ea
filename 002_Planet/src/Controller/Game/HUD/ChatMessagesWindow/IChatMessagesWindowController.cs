/*
 * Contract for the chat messages widget, built on IWidgetController, so it also carries that
 * interface's anchor, scale, dead area and Ready members. It raises MessageClicked with an
 * EnemyInfo, Resizing with a bool and ViewAreaShrunk with no arguments. Its calls add, clear and
 * scroll messages and set the window's size, offset and toggle state.
 */
using System;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Network.Multiplayer;
using Planet.Tools.NGUIExtensions;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.ChatMessagesWindow
{
    public interface IChatMessagesWindowController : IWidgetController
    {
        event Action<EnemyInfo> MessageClicked;
        event Action<bool> Resizing;
        event Action ViewAreaShrunk;
        
        bool Toggle { get; set; }
        
        /// <summary>
        /// messageSpriteType defaults to MessageSpriteType.None, so callers may leave it out.
        /// </summary>
        void Add(ChatMessageType messageType, EnemyInfo author, string name, string message, MessageSpriteType messageSpriteType = MessageSpriteType.None);
        void ClearChat();
        /// <summary>
        /// Takes widths and a maximum visible height as ints, a maximum size as a Vector2, and an
        /// AnchorAdvanced.
        /// </summary>
        void Initialize(int width, int colliderWidth, Vector2 maxSize, int maxVisibleHeight, AnchorAdvanced anchor);
        void ResetSize();
        void Scroll(float value);
        void SetOffset(int offset);
        void SetToggleState();
    }
}
