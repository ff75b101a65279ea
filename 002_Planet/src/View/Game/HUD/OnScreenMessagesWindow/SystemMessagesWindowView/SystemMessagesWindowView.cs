/*
 * Shows short-lived system messages stacked against a hotbar widget, drawn from a fixed pool built
 * once in Initialize. Add takes a cached message, or recycles the last entry at the visible limit,
 * and gives it a new, decreasing Id. While the window is shown, Add also schedules the message
 * back into the cache after the show time. Each addition or caching re-lays the stack through
 * Reposition, which also sets the window's top anchor to 22 units per message. Showing the window
 * again restarts every message's timer with the full show time.
 */
using Planet.Controller;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.View.Factory;
using Planet.View.Shared.OnScreenMessage;
using Zenjector.Impl;
using Zenjector.Module;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Time = UnityEngine.Time;
using Zenjector.Interface;
using Zenjector;
using Planet.Model.Network.Multiplayer;
using Planet.Enums;
using Planet.Tools.NGUIExtensions;
using Planet.Tools.Extensions;

namespace Planet.View.Game.HUD.OnScreenMessagesWindow.SystemMessagesWindowView
{
	internal class SystemMessagesWindowView : OnScreenMessagesWindowView, ISystemMessagesWindowView
	{
		[Specify ("Items")]
		private GameObject _items;

		/// <summary>
		/// Local position of the message that Reposition places first.
		/// </summary>
		private readonly Vector3 _firstItemPosition = new Vector3 (0, 11);

        private int _showTimeInSecs = 5;
		private readonly IDelayedStartLauncher _delayedStartLauncher;
        private readonly IPoolableFactory<IOnScreenMessage> _onScreenMessageFactory;
        private readonly UnityTransform _systemMessagesParent;

		private AnchorAdvanced _initialAnchor;

		public SystemMessagesWindowView ([Resource ("Prefabs/View/Game/HUD/SystemMessagesWindow", ScenePath = "UIRoot/Game/HUD")] TestableGameObject obj,
										 IDelayedStartLauncher delayedStartLauncher,
										 IPoolableFactory<IOnScreenMessage> onScreenMessageFactory,
										 ILocalizationService localizationService) : base (obj, localizationService)
		{
			_delayedStartLauncher = delayedStartLauncher;
			_onScreenMessageFactory = onScreenMessageFactory;
			DropWidgetsAnchor = false;

			_systemMessagesParent = new UnityTransform (_items);
		}

		public override IOnScreenMessage Add (string mainMessage, string message, Color color, MessageSpriteType messageSpriteType = MessageSpriteType.None)
		{
			IOnScreenMessage newOnScreenMessage;

            // At the limit the last entry is reused; its pending timer is stopped so it cannot
            // return to the cache while showing new text. With no cached message either, an error
            // is logged and null is returned.
            if (MessageInUse.Count == MaxVisibleMessagesCount)
			{
                newOnScreenMessage = MessageInUse.Last().Value;
				newOnScreenMessage.StopAllDelayedInvocations ();
                MessageInUse.Remove(newOnScreenMessage.Id);
            }
			else if (MessageInCache.Count > 0)
            {
                newOnScreenMessage = MessageInCache.Pop();
			}
			else
			{
				SLogger.LogError (SLogger.LogComponents.GUI, "MessageInCache is empty!", false);
				return null;
			}

            // Id counts down, so each message gets a smaller key than those before it.
            newOnScreenMessage.Initialize(message, Id--, IsShown, color, MessagePivot, MessageWith, MaxLinesCount,
                                          _systemMessagesParent, null, true, 0, messageSpriteType);

            // While the window is hidden no timer starts; SetEnabled starts it when the window is
            // shown.
            if (IsShown)
            {
                // Seconds are turned into milliseconds; for example, 5 gives 5000.
                newOnScreenMessage.Cache(CacheMessage, _showTimeInSecs * 1000);
            }

            MessageInUse.Add (newOnScreenMessage.Id, newOnScreenMessage);

			Reposition ();

			return newOnScreenMessage;
		}

        public void Clear()
        {
            foreach (IOnScreenMessage onScreenMessage in new List<IOnScreenMessage>(MessageInUse.Values))
            {
                // Timers are stopped before caching, so none fires later on a message already back
                // in the pool.
                onScreenMessage.StopAllDelayedInvocations ();
                CacheMessage(onScreenMessage);
            }
        }

		public void Initialize (int maxMessagesCount, int maxLinesCount, int showTimeInSecs, UIWidget.Pivot pivot, UIWidget hotbarWidget)
		{
			// Anchored to the hotbar with zero offsets. This runs even when the pool exists, so
			// SetVerticalParent builds on the latest hotbar.
			_initialAnchor = new AnchorAdvanced (hotbarWidget.cachedTransform, new[] { 0, 0, 0, 0 }, NGUIExtensions.AnchorRelative.LeftRightTop);

			// The pool is built once; later calls return here while the factory has instances.
			if (_onScreenMessageFactory.Any ()) return;

			int width = (int)hotbarWidget.GetVector2Scale ().x;
			Initialize (width, maxMessagesCount, maxLinesCount, pivot);
			_showTimeInSecs = showTimeInSecs;

			// Fills the cache with maxMessagesCount empty messages scaled like the window; these
			// are all that Add can draw on.
			for (int i = 0; i < maxMessagesCount; ++i)
			{
                IOnScreenMessage onScreenMessage = _onScreenMessageFactory.Create();
                onScreenMessage.Initialize(string.Empty, Id--, IsShown, Color.yellow, MessagePivot,
                                           MessageWith, MaxLinesCount, _systemMessagesParent, string.Empty, true, 0, MessageSpriteType.None);
                onScreenMessage.SetLocalScale (Obj.Transform.LocalScale);

                CacheMessage (onScreenMessage);
			}
		}

		public void SetVerticalParent (Transform parent)
		{
			if (!_onScreenMessageFactory.Any ()) return;
			
			// Works on a copy, so the stored hotbar anchor stays untouched.
			AnchorAdvanced anchorAdvanced = new AnchorAdvanced (_initialAnchor);

			if (parent != null)
			{
				anchorAdvanced.Top = parent;
				anchorAdvanced.Bottom = parent;
			}
			
			// Raised by 22 units per message, for example 66 for 3 messages, matching Reposition.
			anchorAdvanced.TopAbsolute = MessageInUse.Keys.Count * 22;
			
			SetAnchor (anchorAdvanced);
		}

		public override void OnDestroy ()
		{
			base.OnDestroy ();

			MessageInCache.Clear ();
		}

		public override void SetScale (float scale)
		{
			// Uses the inverse scale, for example 0.5 for a scale of 2, so the items keep their
			// size.
			_items.transform.localScale = Vector3.one / scale;
		}

        public void Reposition()
        {
            IOnScreenMessage previousMessage = null;

            // Walks from the last key to the first: the last goes to the first position and each
            // earlier one is placed after it.
            for (int i = MessageInUse.Keys.Count - 1; i >= 0; i--)
            {
                IOnScreenMessage onScreenMessage = MessageInUse[MessageInUse.Keys[i]];

                if (previousMessage == null)
                {
                    onScreenMessage.SetLocalPosition(_firstItemPosition);
                }
                else
                {
                    onScreenMessage.SetAfter(previousMessage);
                }

                previousMessage = onScreenMessage;
            }

            Widget.topAnchor.absolute = MessageInUse.Keys.Count * 22;
        }

        protected override void CacheMessage(IOnScreenMessage onScreenMessage)
        {
            base.CacheMessage(onScreenMessage);

            // Re-lays the stack after each message is cached.
            if (onScreenMessage != null)
            {
                Reposition();
            }
        }

		protected override void SetEnabled(bool value)
		{
			base.SetEnabled(value);
            
			// Showing restarts each message's timer with the full show time; hiding only disables
			// the messages, without caching them.
			foreach (var message in MessageInUse.Values)
			{
				message.Enabled = value;
				if (value)
				{
					IOnScreenMessage msg = message;
					msg.StopAllDelayedInvocations ();
					msg.Cache (CacheMessage, _showTimeInSecs * 1000);
				}
			}

			if (value)
				Reposition ();
		}
	}
}
