/*
 * Pooled on-screen message that the caller sets up with Initialize and can place after another
 * message with SetAfter. Cache takes a callback and a delay, and StopAllDelayedInvocations stands
 * beside it for pending delayed work. Author, text and pivot can be read and set, height and id
 * are read-only, and Clicked passes the message itself.
 */
using System;
using Planet.Enums;
using Planet.Model.Network.Multiplayer;
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Shared.OnScreenMessage
{
    public interface IOnScreenMessage : IPoolable, IRuntimeInstantiatedItem
    {
        event Action<IOnScreenMessage> Clicked;

        EnemyInfo Author { get; set; }
        ITransform CachedTransform { get; }
        int Height { get; }
        int Id { get; }
        UIWidget.Pivot Pivot { get; set; }
        string Text { get; set; }

        void Cache(Action<IOnScreenMessage> cacheChatMessage, int delay);
        /// <summary>
        /// rightLabelText, withBackground, collidersWidth and messageSpriteType default to null,
        /// false, 0 and MessageSpriteType.None, so a short call gives a plain message.
        /// </summary>
        void Initialize(string mainMessage, int id, bool isEnabled, Color color, UIWidget.Pivot pivot, int messageWith,
            int maxLines, ITransform parentTransform, string rightLabelText = null, bool withBackground = false,
            int collidersWidth = 0, MessageSpriteType messageSpriteType = MessageSpriteType.None);

        void SetAfter(IOnScreenMessage onScreenMessage);
        void SetColliderWidth(float width);
        void SetScrollView(UIScrollView scrollView);
        void SetWidth(int width, int colliderWidth);
        void StopAllDelayedInvocations();
    }
}
