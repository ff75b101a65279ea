/*
 * View controller contract for a message list. Initialize sets maximum message and line counts, a
 * show time in seconds, a pivot and a hotbar widget. Messages are then fed through Add and emptied
 * with Clear.
 */
using Planet.Enums;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.SystemMessagesWindow
{
    public interface ISystemMessagesWindowController : IViewController
    {
        Transform Widget { get; }

        /// <summary>
        /// messageSpriteType defaults to MessageSpriteType.None.
        /// </summary>
        void Add(string message, SystemMessagesType messagesType, MessageSpriteType messageSpriteType = MessageSpriteType.None);
        void Clear();
        void Initialize(int maxMessagesCount, int maxLinesCount, int showTimeInSecs, UIWidget.Pivot pivot, UIWidget hotbarWidget);
        void SetScale(float scale);
        void SetVerticalParent(Transform parent);
    }
}
