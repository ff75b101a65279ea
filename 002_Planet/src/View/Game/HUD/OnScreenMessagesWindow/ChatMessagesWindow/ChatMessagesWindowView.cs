/*
 * Keeps a scrollable chat log in the HUD. Messages come from a recycled pool and are chained one
 * under another inside a clipped scroll panel. A background grows with their total height until it
 * reaches the window's measured height; after that, the panel and background anchor to the window
 * and a corner handle lets the player resize it. Nothing is added until WidgetOnChange has
 * measured the laid-out window and raised Ready. Auto-scroll stops on the scroll view's
 * MovedBottom and resumes on BottomReached or after 60 seconds. Dragging the corner below set
 * fractions of the start size snaps the window back and may raise ViewAreaShrunk.
 */
using Planet.Controller;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.View.Factory;
using Planet.View.Shared.OnScreenMessage;
using Zenjector.Impl;
using Zenjector.Module;
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Space = UnityEngine.Space;
using Planet.Tools.Extensions;
using Zenjector;
using Planet.Tools.NGUIExtensions;
using Time = UnityEngine.Time;
using Zenjector.Interface;
using Planet.Model.Network.Multiplayer;
using Planet.Enums;

namespace Planet.View.Game.HUD.OnScreenMessagesWindow.ChatMessagesWindow
{
	internal class ChatMessagesWindowView : OnScreenMessagesWindowView, IChatMessagesWindowView
	{
		public event Action<IOnScreenMessage> MessageClicked;
		public event Action<bool> Resizing;
		public event Action ViewAreaShrunk;

		[Specify ("Background")]
		private UISprite _background;

		[Specify ("Background")]
		private BoxCollider _boxCollider;

		[Specify ("Corner")]
        private UISprite _corner;

		[Specify ("ScrollView")]
		private UIPanel _uiPanel;
		[Specify ("ScrollView")]
		private UIScrollViewAdv _uiScrollView;
		[Specify ("ScrollView/Items")]
		private Transform _uiTable;

		/// <summary>
		/// Seconds after auto-scroll was turned off before IsNeedToResetPosition allows snapping
		/// the view again; it is compared with differences of Time.time, which counts seconds.
		/// </summary>
		private const int AutoscrollResetDelay = 60;
		
		/// <summary>
		/// The panel's vertical clip softness in whole units; it seeds _messagesHeight and offsets
		/// the first message in GetFirstMessagePosition.
		/// </summary>
		private readonly int _clipSoftnessY;
		private readonly IDelayedStartLauncher _delayedStartLauncher;
        private readonly Color _initialBackgroundColor;
		private readonly int _itemsPositionX;

		private readonly Color _lightRed;
		private readonly IPoolableFactory<IOnScreenMessage> _onScreenMessageFactory;
		private readonly Color _red;
		/// <summary>
		/// Fractions of the start scale (x for width, y for height) under which a corner drag
		/// counts as too small; on release the window snaps back through ResetSize.
		/// </summary>
		private readonly Vector2 _resetThreshold = new Vector2 (0.5f, 0.3f);
		private readonly Color _selectedArrowColor = Color.white;
		/// <summary>
		/// Smaller fractions, applied to the start dead area; under them the background turns full
		/// red, and release also raises ViewAreaShrunk.
		/// </summary>
		private readonly Vector2 _shrinkThreshold = new Vector2 (0.2f, 0.2f);
		private readonly Color _unselectedArrowColor = new Color (1f, 1f, 1f, 0.6f);
		private AnchorAdvanced _anchorAdvanced;
		/// <summary>
		/// Time.time when the scroll view last turned auto-scroll off.
		/// </summary>
		private float _autoScrollDisablingTime;

		private bool _isAutoScrollEnabled = true;
		/// <summary>
		/// Widget height measured in WidgetOnChange; it stays 0 until then.
		/// </summary>
		private int _backgroundMaxHeight;
		private Vector3 _collidersScreenPos;

		private Vector2 _collidersSize;
		private Rect _initialDeadArea;
		private Vector2 _initialDeadAreaSize;
		
		private bool _initialized;
		private float _initialMaxHeight;
		private Vector2 _initialWidgetScale;
		
		/// <summary>
		/// Once set, this stays true until Clear; from then on the background is anchored to the
		/// widget instead of following message height.
		/// </summary>
		private bool _maxHeightReached;
		private Vector2 _maxSize;
		
		private int _maxVisibleSize;
		/// <summary>
		/// Running sum of added message heights, starting from the clip softness as set by the
		/// constructor; Clear sets it to 0.
		/// </summary>
		private int _messagesHeight;
		private bool _newMessageArrived;
		/// <summary>
		/// Counts layout reports from the widget; the second one triggers measurement, after which
		/// it drops back to 1 so that one more report measures again.
		/// </summary>
		private int _wingetOnChangeFiresCount;

		public ChatMessagesWindowView ([Resource ("Prefabs/View/Game/HUD/ChatMessagesWindow", ScenePath = "UIRoot/Game/HUD")] TestableGameObject obj,
									   IPoolableFactory<IOnScreenMessage> onScreenMessageFactory,
									   IDelayedStartLauncher delayedStartLauncher,
									   ILocalizationService localizationService) : base (obj, localizationService)
		{
			_onScreenMessageFactory = onScreenMessageFactory;
			_delayedStartLauncher = delayedStartLauncher;
			_uiScrollView.BottomReached += UIScrollViewOnBottomReached;
			_uiScrollView.MovedBottom += UIScrollViewOnMovedBottom;
			
			// Detaches the background from anchors so Add can set its height directly while it
			// grows with the messages.
			_background.SetUnifiedAnchor ((Transform) null);
			
			_initialBackgroundColor = _background.color;
			// Both reds share one tint: the light one keeps the background's alpha and the strong
			// one doubles it. They are shown while dragging the corner toward the snap-back and
			// shrink limits.
			_lightRed = new Color (150 / 255f, 60 / 255f, 60 / 255f, _initialBackgroundColor.a);
			_red = new Color (150 / 255f, 60 / 255f, 60 / 255f, _initialBackgroundColor.a * 2);
			
			_corner.color = _unselectedArrowColor;
			// The corner handle stays hidden until the messages fill the window's height.
			_corner.enabled = false;
			_clipSoftnessY = (int)_uiPanel.clipSoftness.y;
			_messagesHeight = _clipSoftnessY;

			UIEventListener.Get (_corner.gameObject).onPress += CornerOnPress;
			UIEventListener.Get (_corner.gameObject).onDrag += CornerOnDrag;
			
			_itemsPositionX = (int)_uiTable.localPosition.x;
		}

        /// <summary>
        /// Adds through the overload without an author, then tags the result with its author only
        /// when a message came back.
        /// </summary>
        public void Add (EnemyInfo author, string mainMessage, string message, MessageSpriteType messageSpriteType = MessageSpriteType.None)
		{
			IOnScreenMessage onScreenMessage = Add (mainMessage, message, messageSpriteType);

            if (onScreenMessage != null)
            {
                onScreenMessage.Author = author;
            }
		}

		public void Clear ()
		{
			// Restores the start size first, while the dead area and scale it compares are still
			// intact.
			ResetSize ();

			_messagesHeight = 0;
			_corner.enabled = false;
			_maxHeightReached = false;
			_background.SetUnifiedAnchor ((Transform) null);
            // Walks a copy of the values, so the loop does not depend on CacheMessage leaving
            // MessageInUse unchanged.
            foreach (IOnScreenMessage onScreenMessage in new List<IOnScreenMessage>(MessageInUse.Values))
            {
                CacheMessage(onScreenMessage);
            }

			_background.enabled = false;
			_background.height = 0;
			_uiPanel.transform.localPosition = Vector3.zero;
			_uiPanel.clipOffset = Vector2.zero;
			// Restarts message numbering, so the next Add hands out Id 0 again.
			Id = 0;

			_isAutoScrollEnabled = true;
			_uiScrollView.ResetPosition ();
			_uiScrollView.UpdateScrollbars ();

			// An empty dead area, since the window holds no messages until the next Add.
			DeadArea = new Rect ();
		}

		public void Initialize (int width, Vector2 collidersSize, int maxMessagesCount, int maxLinesCount, Vector2 maxSize, int maxVisibleHeight,
								AnchorAdvanced anchor)
		{
			_anchorAdvanced = anchor;
			// Runs on every call, even after initialization, so a new anchor is applied after a
			// 100 ms delay. A frame longer than that brings the anchor before the first layout is
			// reported; that one report then carries both, and counts as the second.
			_delayedStartLauncher.PerformAction (() => { _wingetOnChangeFiresCount = Math.Max (_wingetOnChangeFiresCount, 1); Widget.SetAnchorAdvanced (_anchorAdvanced); }, 100, true, false);
			
			// The window outlives the HUD: a later map's HUD initializes it again and waits for its
			// Ready, so its layout is measured and reported anew, as after SetOffset.
			if (_initialized)
			{
				Widget.onChange += WidgetOnChange;
				return;
			}

			_maxSize = maxSize;
			_initialMaxHeight = _maxSize.y;
			_maxVisibleSize = maxVisibleHeight;
			_collidersSize = collidersSize;

			// Messages get the window width less the items' x offset; for example, width 400 with
			// items at x 10 gives 390.
			Initialize (MathU.FloorToInt (width - _itemsPositionX), maxMessagesCount, maxLinesCount, UIWidget.Pivot.Left);
			// The background stays hidden and flat until Add gives it height.
			_background.height = 0;
			_background.width = width;
			_background.enabled = false;
		}

		public void ResetSize ()
		{
			// Nothing is undone before WidgetOnChange has measured a dead area, or when the scale
			// already matches the start one.
			if (Math.Abs (_initialDeadArea.width) < float.Epsilon || Widget.GetVector2Scale () == _initialWidgetScale)
				return;

			DeadArea = _initialDeadArea;
			
			Widget.SetVector2Scale (_initialWidgetScale);
            Vector2 deadAreaSizeInPixels = NGUIExtensions.ToNGUIPixels(_initialDeadArea.size);
            _boxCollider.SetSize(deadAreaSizeInPixels);
			foreach (var message in MessageInUse)
			{
				// Each message's collider spans the dead area width less the items' x offset, the
				// same rule Add uses with the box collider.
				message.Value.SetColliderWidth (deadAreaSizeInPixels.x - _itemsPositionX);
			}

			// Listeners learn of the resize before widths are reapplied and messages chained
			// again.
			OnResizing (true);
			SetWidthAndReposition ();
		}

		public void Scroll (float val)
		{
			_uiScrollView.Scroll (val);
		}

		public void SetOffset (int offset)
		{
			// Lowers the height limit for corner drags; for example, a start height of 300 with
			// offset 40 allows 260. This is stored even before the window is ready.
			_maxSize.y = _initialMaxHeight - offset;
			if (!_initialized) return;
			// Listens for layout again so WidgetOnChange remeasures the window after the anchor is
			// reapplied; the widget is off for 50 ms and then turned back on.
			Widget.onChange += WidgetOnChange;
			SetAnchor (_anchorAdvanced);
			Widget.enabled = false;
			_delayedStartLauncher.PerformAction (() => Widget.enabled = true, 50, true, false);
		}

        public override IOnScreenMessage Add (string mainMessage, string message, Color color, MessageSpriteType messageSpriteType = MessageSpriteType.None)
		{
			// Before WidgetOnChange has measured the window, nothing is added and null is
			// returned.
			if (!_initialized) return null;

			if (!IsShown)
			{
				// Remembered so SetEnabled repositions the messages when the window is shown
				// again.
				_newMessageArrived = true;
			}

			// At the visible limit the first entry is reused. Otherwise a cached message is taken,
			// and only when the cache is empty is a new one made and wired to the scroll view and
			// click handler, once per instance.
			bool needToReuseMessage = MessageInUse.Count == MaxVisibleMessagesCount;

			IOnScreenMessage newOnScreenMessage;
			if (needToReuseMessage)
			{
                newOnScreenMessage = MessageInUse.Values[0];
                MessageInUse.Remove(newOnScreenMessage.Id);
			}
			else if (MessageInCache.Count > 0)
			{
                newOnScreenMessage = MessageInCache.Pop();
			}
			else
			{
				newOnScreenMessage = _onScreenMessageFactory.Create ();
				newOnScreenMessage.SetScrollView (_uiScrollView);
				newOnScreenMessage.Clicked += OnMessageClicked;
			}

            string toolTipMessage = string.Format ("{0}> {1}", mainMessage, message);
            // Without an icon the message shows the single text "main> message"; with one, the
            // main text and the message are passed separately. Id is taken, then incremented.
            bool iconless = messageSpriteType == MessageSpriteType.None;
            newOnScreenMessage.Initialize (iconless ? toolTipMessage : mainMessage, Id++, true, color, MessagePivot, MessageWith, MaxLinesCount,
                                           new UnityTransform (_uiTable.gameObject), iconless ? null : message, false,
                                           (int)_collidersSize.x, messageSpriteType);
            newOnScreenMessage.SetColliderWidth(_boxCollider.size.x - _itemsPositionX);

            // With auto-scroll off, the reused message goes below the last one; if the first
            // remaining message lies inside the panel's visible area, the scroll bar is set to 0
            // and the view is reset.
            if (needToReuseMessage && !_isAutoScrollEnabled)
            {
                newOnScreenMessage.SetAfter(MessageInUse.Values[MessageInUse.Count - 1]);
                if (_uiPanel.IsVisible(MessageInUse.Values[0].CachedTransform.Position))
                {
                    _uiScrollView.verticalScrollBar.value = 0;
                    _uiScrollView.Reset();
                }
            }
            else if (MessageInUse.Any())
            {
                newOnScreenMessage.SetAfter(MessageInUse.Values[MessageInUse.Count - 1]);
            }
            else
            {
                // The first message sits half of (softness plus its height) below the top, through
                // GetFirstMessagePosition.
                newOnScreenMessage.SetLocalPosition (0, GetFirstMessagePosition (newOnScreenMessage.Height));
            }

            _uiScrollView.UpdateScrollbars ();

            MessageInUse.Add(newOnScreenMessage.Id, newOnScreenMessage);

            // Heights only add up here; the total is compared with the measured maximum below.
            _messagesHeight += newOnScreenMessage.Height;

			if (!_maxHeightReached)
			{
				// This becomes true when the total passes the measured height or the background
				// already stands at it; for example, with a limit of 200, messages totalling 205
				// set it.
				_maxHeightReached = _messagesHeight > _backgroundMaxHeight || _background.height == _backgroundMaxHeight;
			}

			if (_maxHeightReached)
			{
				// Snaps to the newest messages only while auto-scroll is on or a minute has passed
				// since it was turned off.
				if (IsNeedToResetPosition ())
				{
					_uiScrollView.Reset ();
				}

				// Runs once: the first time the limit is reached, the panel and background follow
				// the widget, the corner handle appears and the dead area becomes the measured
				// one.
				if (!_background.HasAnchors ())
				{
					_uiPanel.SetAnchor (Widget.cachedTransform);
					_background.SetAnchor (Widget.cachedTransform);
					_corner.enabled = true;
					DeadArea = _initialDeadArea;
				}
			}
			else
			{
				if (!_background.enabled)
				{
					_background.enabled = true;
				}

				// Below the limit, the background follows the message total; for example, softness
				// 4 plus messages of 20 and 30 gives 54, clamped to the measured maximum.
				_background.height = Mathf.Clamp (_messagesHeight, 0, _backgroundMaxHeight);
				
				// The dead area starts at the collider's screen point with a negative height, so
				// it reaches down by the background's height in screen pixels.
				DeadArea = new Rect (_collidersScreenPos.x, _collidersScreenPos.y, _boxCollider.size.x.ToScreenPixels (), -_background.height.ToScreenPixels ());
			}
			return newOnScreenMessage;
		}

		public override void OnDestroy ()
		{
			_uiScrollView.BottomReached -= UIScrollViewOnBottomReached;
			_uiScrollView.MovedBottom -= UIScrollViewOnMovedBottom;
			_uiScrollView.MovedTop -= UIScrollViewOnMovedTop;
			base.OnDestroy ();
		}

		private void UIScrollViewOnBottomReached ()
		{
			_isAutoScrollEnabled = true;
		}

		/// <summary>
		/// Turns auto-scroll off and stamps the time from which IsNeedToResetPosition counts its
		/// delay.
		/// </summary>
		private void UIScrollViewOnMovedBottom ()
		{
			_isAutoScrollEnabled = false;
			_autoScrollDisablingTime = Time.time;
		}

		private void UIScrollViewOnMovedTop ()
		{
			if (!_isAutoScrollEnabled)
			{
				_autoScrollDisablingTime = Time.time;
			}
		}

		protected override void SetEnabled (bool value)
		{
			base.SetEnabled (value);

			if (value)
			{
				// Messages added while hidden are chained again on show and, if allowed, scrolled
				// into place.
				if (_newMessageArrived)
				{
					_newMessageArrived = false;
					Reposition ();

					if (IsNeedToResetPosition () && _maxHeightReached)
					{
						_uiScrollView.ResetPosition ();
					}
				}
			}
		}

		protected override void WidgetOnChange ()
		{
			_wingetOnChangeFiresCount++;

			// 2 times OnChange fires
			if (_wingetOnChangeFiresCount == 2)
			{
				// The second layout report gives the final widget size; its height becomes both
				// the background limit and the collider height.
				_backgroundMaxHeight = Widget.height;
				_collidersSize = new Vector2 (_collidersSize.x, _backgroundMaxHeight);
				// The clip region and collider are centred at half the width and minus half the
				// height, so both extend right and down from the widget's top-left.
				_uiPanel.baseClipRegion = new Vector4 (Widget.width * 0.5f, -_collidersSize.y * 0.5f, Widget.width, _collidersSize.y);
				_uiPanel.clipOffset = Vector2.zero;
				_boxCollider.size = new Vector3 (_collidersSize.x, _collidersSize.y, _boxCollider.size.z);
				_boxCollider.center = new Vector3 (_boxCollider.size.x * 0.5f, _boxCollider.size.y * -0.5f, _boxCollider.center.z);
				// Stops listening; SetOffset or a later Initialize subscribes again for a fresh
				// measurement.
				Widget.onChange -= WidgetOnChange;

				_initialDeadArea = Widget.GetWidgetRect ();
				// The dead area keeps the widget's screen position but takes the collider's size
				// in screen pixels.
				_initialDeadArea = new Rect (_initialDeadArea.x, _initialDeadArea.y,
                                             _boxCollider.size.x.ToScreenPixels (), _boxCollider.size.y.ToScreenPixels ());
                _initialDeadAreaSize = new Vector2 (Mathf.Abs (_initialDeadArea.width), Mathf.Abs (_initialDeadArea.height));
				_collidersScreenPos = _background.anchorCamera.WorldToScreenPoint (_background.transform.position);
				_initialWidgetScale = Widget.GetVector2Scale ();
				
				_wingetOnChangeFiresCount = 1;
				
				_initialized = true;
				// Only from here on does Add accept messages.
				OnReady ();
			}
		}

		private void CornerOnDrag (GameObject go, Vector2 delta)
		{
			// The drag delta is turned into NGUI units first. Moving right grows the width and,
			// since y is subtracted, a downward drag grows the height; both are clamped between 0
			// and _maxSize.
			delta = delta.ToNGUIDimensions ();

			Vector2 initialSize = Widget.GetVector2Scale ();
			Vector2 size = new Vector2 (initialSize.x + delta.x, initialSize.y - delta.y);
			size.x = Mathf.Clamp (size.x, 0, _maxSize.x);
			size.y = Mathf.Clamp (size.y, 0, _maxSize.y);

			Widget.SetVector2Scale (size);

			// The tint is plain above the snap-back fractions. For example, with a start scale of
			// 400x200, a height of 55 is under 0.3*200=60, so the tint is at least light red; it
			// turns full red under the smaller shrink limit.
			if (size.x <= _initialWidgetScale.x * _resetThreshold.x || size.y <= _initialWidgetScale.y * _resetThreshold.y)
			{
				if (size.x <= _initialDeadAreaSize.x * _shrinkThreshold.x.ToScreenPixels () ||
					size.y <= _initialDeadAreaSize.y * _shrinkThreshold.y.ToScreenPixels ())
				{
					_background.color = _red;
				}
				else
				{
					_background.color = _lightRed;
				}
			}
			else
			{
				_background.color = _initialBackgroundColor;
			}
		}

		private void CornerOnPress (GameObject go, bool state)
		{
			// The corner is bright while held.
			_corner.color = state ? _selectedArrowColor : _unselectedArrowColor;

			bool shouldShowAskButton = false;

			if (!state)
			{
				// On release the dead area is recomputed from the resized background, and the ask
				// button is offered when its height fits within the visible limit.
				DeadArea = new Rect (_collidersScreenPos.x, _collidersScreenPos.y, _background.width.ToScreenPixels (), -_background.height.ToScreenPixels ());
				Vector2 currentSize = new Vector2 (Mathf.Abs (DeadArea.width), Mathf.Abs (DeadArea.height));
				Vector2 initialSize = new Vector2 (Mathf.Abs (_initialDeadArea.width), Mathf.Abs (_initialDeadArea.height));

				shouldShowAskButton = currentSize.y <= _maxVisibleSize;

				// The collider covers 90% of the background width and all of its height.
				_boxCollider.SetSize (_background.width * 0.9f, _background.height);

				// Under the snap-back fractions the window returns to its start size; under the
				// smaller shrink fractions, ViewAreaShrunk is raised first.
				if (currentSize.x <= _initialWidgetScale.x * _resetThreshold.x.ToScreenPixels () ||
					currentSize.y <= _initialWidgetScale.y * _resetThreshold.y.ToScreenPixels ())
				{
					//Shrinking here
					if (currentSize.x <= initialSize.x * _shrinkThreshold.x.ToScreenPixels () ||
						currentSize.y <= initialSize.y * _shrinkThreshold.y.ToScreenPixels ())
					{
						OnViewAreaShrunk ();
					}

					ResetSize ();

					shouldShowAskButton = true;
				}

				_background.color = _initialBackgroundColor;

				SetWidthAndReposition ();
			}

            // On both press and release, a visible scroll bar turns auto-scroll back on and resets
            // the view.
            if (_uiScrollView.ScrollBarIsVisible)
			{
				_isAutoScrollEnabled = true;
				_uiScrollView.Reset ();
			}

			// On press this always reports false.
			OnResizing (shouldShowAskButton);
		}

		private float GetFirstMessagePosition (int messHeight)
		{
            // For example, softness 4 and height 20 give -12.
            return -0.5f * (_clipSoftnessY + messHeight);
		}

		private bool IsNeedToResetPosition ()
		{
			// For example, with auto-scroll off since 100 s, at 161 s more than 60 seconds have
			// passed and this returns true.
			return _isAutoScrollEnabled || Time.time - _autoScrollDisablingTime > AutoscrollResetDelay;
		}

		private void Reposition ()
		{
			IOnScreenMessage previousMessage = null;
            // The first entry goes to the start position, and each later one is placed after its
            // predecessor.
            foreach (KeyValuePair<int, IOnScreenMessage> keyValuePair in MessageInUse)
            {
                IOnScreenMessage onScreenMessage = keyValuePair.Value;

                if (previousMessage == null)
				{
                    onScreenMessage.SetLocalPosition(0, GetFirstMessagePosition(onScreenMessage.Height));
                }
				else
				{
                    onScreenMessage.SetAfter(previousMessage);
				}

			    previousMessage = onScreenMessage;
			}

			// Snapping is skipped while the messages don't fill the window.
			if (IsNeedToResetPosition () && _maxHeightReached)
			{
				_uiScrollView.ResetPosition ();
			}
		}

		private void SetWidthAndReposition ()
		{
			foreach (KeyValuePair<int, IOnScreenMessage> message in MessageInUse)
			{
				// Text width is the widget width less the item offset; the collider width is 90%
				// of the widget width less that offset. For example, widget 400 with offset 10
				// gives 390 and 350.
				message.Value.SetWidth (Widget.width - _itemsPositionX, (int)(Widget.width * 0.9f - _itemsPositionX));
			}

			// Positions are rebuilt 100 ms later through the delayed launcher, not at once.
			_delayedStartLauncher.PerformAction (Reposition, 100, true, false);
		}

		private void OnMessageClicked (IOnScreenMessage message)
		{
			if (MessageClicked != null)
			{
				MessageClicked (message);
			}
		}

		protected virtual void OnResizing (bool state)
		{
			Action<bool> handler = Resizing;
			if (handler != null) handler (state);
		}

		protected virtual void OnViewAreaShrunk ()
		{
			Action handler = ViewAreaShrunk;
			if (handler != null) handler ();
		}
	}
}
