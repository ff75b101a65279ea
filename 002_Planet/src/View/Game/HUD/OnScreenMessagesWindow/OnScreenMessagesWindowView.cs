/*
 * Abstract base for HUD message windows that recycles message objects. Hidden messages wait in a
 * stack, and the messages on screen sit in a list keyed by their Id. Subclasses call Initialize
 * with their layout limits and supply the colored Add, which the plain Add overload forwards to.
 * ToggleState gates visibility: while it is false, Show does nothing, and assigning it opens or
 * closes the window at once. CacheMessage hands a message back to the pool and drops it from the
 * in-use list.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.View.Shared.OnScreenMessage;
using UnityEngine;
using Zenjector;
using Zenjector.Interface;

namespace Planet.View.Game.HUD.OnScreenMessagesWindow
{
    internal abstract class OnScreenMessagesWindowView : WidgetView, IOnScreenMessagesWindowViewBase
    {
        /// <summary>
        /// Messages waiting to be reused. Each one is disabled when it is pushed. The capacity of 5
        /// is only a starting size, and the stack grows past it.
        /// </summary>
        protected readonly Stack<IOnScreenMessage> MessageInCache = new Stack<IOnScreenMessage>(5);
        /// <summary>
        /// Shown messages, kept in ascending Id order. SortedList rejects a duplicate key on Add.
        /// </summary>
        protected readonly SortedList<int, IOnScreenMessage> MessageInUse = new SortedList<int, IOnScreenMessage>(5);

        /// <summary>
        /// Starts true, so the window can show until something turns it off.
        /// </summary>
        private bool _toggleState = true;

        protected int Id { get; set; }

        /// <summary>
        /// These layout values are written only by Initialize. Until it runs they hold their
        /// defaults: zero counts and the default pivot.
        /// </summary>
        protected int MaxLinesCount { get; private set; }

        protected int MaxVisibleMessagesCount { get; private set; }

        protected UIWidget.Pivot MessagePivot { get; private set; }

        protected int MessageWith { get; private set; }

        protected UITablePositioned UITable { get; set; }

        protected OnScreenMessagesWindowView(TestableGameObject obj, ILocalizationService localizationService)
            : base(obj, localizationService)
        {
        }

        /// <summary>
        /// The setter shows or closes the window immediately through SetEnabled. SetToggleState, by
        /// contrast, changes only the flag.
        /// </summary>
        public bool ToggleState
        {
            get { return _toggleState; }
            set
            {
                _toggleState = value;
                SetEnabled(_toggleState);
            }
        }

        public IOnScreenMessage Add(string mainMessage, string message, MessageSpriteType messageSpriteType = MessageSpriteType.None)
        {
            // Forwards with white as the default color.
            return Add(mainMessage, message, Color.white, messageSpriteType);
        }

        public abstract IOnScreenMessage Add(string mainMessage,
                                             string message,
                                             Color color,
                                             MessageSpriteType messageSpriteType = MessageSpriteType.None);

        /// <summary>
        /// Sets the flag without calling SetEnabled, so nothing changes on screen until the next
        /// Show.
        /// </summary>
        public void SetToggleState()
        {
            _toggleState = true;
        }

        public override void OnDestroy()
        {
            // Only the in-use list is emptied; the cached messages stay in the stack.
            MessageInUse.Clear();
        }

        public override void Show()
        {
            // When the toggle is off, Show is ignored. SetEnabled is virtual, so a subclass
            // override runs before base.Show.
            if (ToggleState)
            {
                SetEnabled(true);
                base.Show();
            }
        }

        protected virtual void CacheMessage(IOnScreenMessage onScreenMessage)
        {
            // A null message is ignored.
            if (onScreenMessage == null)
            {
                return;
            }
            // The Contains check keeps one object from being pushed twice, and the object is
            // disabled only on its first caching.
            if (!MessageInCache.Contains(onScreenMessage))
            {
                MessageInCache.Push(onScreenMessage);
                onScreenMessage.Enabled = false;
            }
            // This runs even for a message that was already cached. Remove returns false and does
            // nothing when the Id is absent.
            MessageInUse.Remove(onScreenMessage.Id);
        }

        protected void Initialize(int width, int maxMessagesCount, int maxLinesCount, UIWidget.Pivot pivot)
        {
            MessageWith = width;
            MaxVisibleMessagesCount = maxMessagesCount;
            MaxLinesCount = maxLinesCount;
            MessagePivot = pivot;

            // A value below 1 is only logged; all four values are still stored.
            if (MaxVisibleMessagesCount < 1)
            {
                SLogger.LogError("IOnScreenMessagesWnd: MaxVisibleMessagesCount < 1");
            }
        }

        /// <summary>
        /// The true branch calls base.Show directly, so it does not depend on the ToggleState check
        /// in Show.
        /// </summary>
        protected virtual void SetEnabled(bool value)
        {
            if (value)
            {
                base.Show();
            }
            else
            {
                Close();
            }
        }
    }
}
