/*
 * Turns touches or presses on four direction buttons into a direction vector of length at most
 * one, published through PositionChanged. A finger is captured only if it goes down inside
 * StartLimit, outside the exclusion area and within _radius of _center. From then on, only that
 * finger moves the stick until it is lifted or Stop is called. While a direction button is held,
 * it sets a fixed unit vector and finger tracking is ignored. Calls that change the layout re-arm
 * a one-shot widget change handler. That handler records DeadArea and raises Ready.
 */
using System;
using System.Collections.Generic;
using Planet.Enums.View;
using Planet.Model.Options;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.HUD.Controls
{
	using Planet.Ads;

	public class Joystick : TestableComponent, IJoystick
	{
		/// <summary>
		/// Alpha given to all six collected sprites in the constructor.
		/// </summary>
		private const float TransparencyLevel = 0.6f;

		[Specify("Background")]
		private UISprite _background;
		[Specify("Buttons/3.BackwardButton")]
		private UIButtonAdv _backwardButton;
		[Specify("Buttons/1.CenterButton/Circle")]
		private UISprite _centerButtonSprite;
		[Specify("CrossBackground")]
		private UISprite _crossBackground;
		[Specify("Buttons/2.ForwardButton")]
		private UIButtonAdv _forwardButton;
		[Specify("Buttons/4.LeftButton")]
		private UIButtonAdv _leftButton;
		[Specify("Buttons/5.RightButton")]
		private UIButtonAdv _rightButton;
		[Specify]
		private UIWidget _widget;

		/// <summary>
		/// Anchor offsets for left-handed placement; SetScale rewrites the first two entries,
		/// always starting from _leftHandedOriginal so repeated scaling does not compound.
		/// </summary>
		private readonly int[] _leftHanded = new[] { -275, -1, 1, 275 };
		private readonly int[] _leftHandedOriginal = new[] { -275, -1, 1, 275 };
		/// <summary>
		/// The last vertical offset, kept so SetScale can rebuild the start limit without losing
		/// it.
		/// </summary>
		private int _offset;

		private readonly IOptions _options;
		private readonly int[] _rightHanded = new[] { 1, 275, 1, 275 };
		private readonly AnchorAdvanced _originalAnchors;
		private readonly IUIRootInheritor _uiRootInheritor;
		private readonly List<UISprite> _uiSprites;

		private bool _buttonPressed;
		private Vector2 _center;
		private Rect _exclusionArea;
		/// <summary>
		/// -1 means no finger is captured; any other value is the index of the finger driving the
		/// stick.
		/// </summary>
		private int _finger = -1;
		private float _radius;
		private bool _visible = true;

		public Joystick([Resource("Prefabs/View/Game/HUD/Joystick", ScenePath = "UIRoot/Game")] TestableGameObject obj, IOptions options, IUIRootInheritor uiRootInheritor, IFingerGesturesWrapper fingerGesturesWrapper) : base(obj)
		{
			this.SetLocalScale(1f);

			_uiRootInheritor = uiRootInheritor;
			_options = options;

			fingerGesturesWrapper.FingerDown += FingerGesturesOnFingerDown;
			fingerGesturesWrapper.FingerUp += FingerGesturesOnFingerUp;
			fingerGesturesWrapper.FingerMove += FingerGesturesOnFingerMove;
			fingerGesturesWrapper.FingerStationary += FingerGesturesOnFingerStationary;

			_forwardButton.Pressed += state => ButtonOnPress(state, JoystickButton.Forward);
			_forwardButton.Dragged += ButtonOnDrag;

			_backwardButton.Pressed += state => ButtonOnPress(state, JoystickButton.Backward);
			_backwardButton.Dragged += ButtonOnDrag;

			_rightButton.Pressed += state => ButtonOnPress(state, JoystickButton.Right);
			_rightButton.Dragged += ButtonOnDrag;

			_leftButton.Pressed += state => ButtonOnPress(state, JoystickButton.Left);
			_leftButton.Dragged += ButtonOnDrag;

			// The same list drives both the transparency pass below and the Visible setter.
			_uiSprites = new List<UISprite> { _background, _crossBackground, _forwardButton.GetComponentInChildren<UISprite>(), _backwardButton.GetComponentInChildren<UISprite>(), _rightButton.GetComponentInChildren<UISprite>(), _leftButton.GetComponentInChildren<UISprite>()};

			foreach (var uiSprite in _uiSprites)
			{
				var widget = (UIWidget)uiSprite;
				var color = widget.color;
				color.a = TransparencyLevel;
				widget.color = color;
			}
			_widget.SetAnchor(uiRootInheritor.Transform);
			_forwardButton.DisableClickSound();
			_backwardButton.DisableClickSound();
			_rightButton.DisableClickSound();
			_leftButton.DisableClickSound();
			// First computed with zero offset; SetOffset and SetScale recompute it later.
			CalculateStartLimit();

			_widget.SetUnifiedAnchor(_uiRootInheritor.Transform, _rightHanded, NGUIExtensions.AnchorRelative.BottomLeft);
			// Anchors after right-handed placement, used by SetOffset as the base for every
			// vertical offset.
			_originalAnchors = _widget.GetAnchorsAdvanced();
			// The first layout change runs WidgetOnChange once, which records DeadArea and raises
			// Ready.
			_widget.onChange += WidgetOnChange;
		}

		/// <summary>
		/// Gets the start limit.
		/// </summary>
		/// <value>The start limit.</value>
		private Rect StartLimit { get; set; }

		private event Action _ready;

		public event Action<Vector2> PositionChanged;

		/// <summary>
		/// A handler added after DeadArea is already known fires at once. OnReady invokes the whole
		/// list, so earlier subscribers are called again too.
		/// </summary>
		public event Action Ready
		{
			add
			{
				_ready += value;
				// SetOffset resets DeadArea to default, so a handler added between that call and
				// the next widget change waits for that change.
				if (DeadArea != default(Rect))
				{
					OnReady();
				}
			}
			remove
			{
				_ready -= value;
			}
		}

		public Rect DeadArea { get; private set; }

		public Transform JumpButton
		{
			get
			{
				return _centerButtonSprite.transform;
			}
		}

		public Vector2 Position { get; private set; }

		public Vector2 Size
		{
			get
			{
				// Background scale times the root's local x scale; SetScale sets that to 1/scale,
				// so at scale 2 the size halves.
				return _background.GetVector2Scale() * this.Obj.Transform.LocalScale.x;
			}
		}

		public ITransform Transform
		{
			get
			{
				// A new wrapper is made on each access.
				return new UnityTransform(_background.transform.gameObject);
			}
		}

		public bool Visible
		{
			get
			{
				return _visible;
			}
			set
			{
				// Setting the current value does nothing, so the sprites are not touched again.
				if (_visible == value)
				{
					return;
				}
				_visible = value;
				foreach (var uiSprite in _uiSprites)
				{
					uiSprite.enabled = value;
				}
			}
		}

		/// <summary>
		/// A finger going down inside this rect is not captured; the test uses the position after
		/// ShiftPosition.
		/// </summary>
		public void SetExclusionArea(Rect last)
		{
			_exclusionArea = last;
		}

		public void SetLeftHandMode(bool isLeftHand)
		{
			if (isLeftHand)
			{
				_widget.SetUnifiedAnchor(_uiRootInheritor.Transform, _leftHanded, NGUIExtensions.AnchorRelative.BottomRight);
			}
			else
			{
				_widget.SetUnifiedAnchor(_uiRootInheritor.Transform, _rightHanded, NGUIExtensions.AnchorRelative.BottomLeft);
			}
			// Re-armed so the layout change caused by re-anchoring refreshes DeadArea and raises
			// Ready again.
			_widget.onChange += WidgetOnChange;
		}

		public void SetOffset(int offset)
		{
			// Cleared so that Ready subscribers added before the new layout is measured are not
			// fired with the old rect.
			this.DeadArea = default(Rect);
			_offset = offset;
			CalculateStartLimit(offset);
			// The handler is hooked before the offset is applied, so a change raised while
			// applying it is caught.
			_widget.onChange += WidgetOnChange;
			_widget.SetVerticalOffset(_originalAnchors, offset, false, OffsetDirection.Bottom);
		}

		public void SetScale(float scale)
		{
			// Scaling the root by the inverse makes the joystick smaller as scale grows, and the
			// start limit follows through Size.
			this.SetLocalScale(1f / scale);
			CalculateStartLimit(_offset);

			// Example at scale 2: the first value -275 becomes -137, then the second value -1
			// grows by 275 - 137 = 138 to 137. Each call starts from the original values.
			_leftHanded[0] = (int)(_leftHandedOriginal[0] / scale);
			_leftHanded[1] = _leftHandedOriginal[1] + Mathf.Abs(_leftHanded[3]) - Mathf.Abs(_leftHanded[0]);
		}

		public void Stop()
		{
			// The finger is released first, so the reset to zero is not overwritten by a pending
			// move of that finger.
			_finger = -1;
			ChangePosition(Vector2.zero);
		}

		protected virtual void OnReady()
		{
			// The delegate is copied to a local before the null check and the call.
			var handler = _ready;
			if (handler != null)
			{
				handler();
			}
		}

		private void CalculateStartLimit(int offset = 0)
		{
			// Example: Size.x equal to 200 screen pixels and offset 30 give center (100, 130),
			// radius 100 and StartLimit from (0, 30) with size 200 by 200; the pixel width is
			// truncated to an int.
			var space = (int)Size.x.ToScreenPixels();
			_center = new Vector2(space * 0.5f, space * 0.5f + offset);
			_radius = space * 0.5f;

			// In order to apply offset start limit should consider it.
			StartLimit = new Rect(new Vector2(0, offset), new Vector2(space, space));
		}

		private void ChangePosition(Vector2 newPosition)
		{
			// Listeners hear only real changes, so a finger resting in place raises nothing.
			if (newPosition != Position)
			{
				Position = newPosition;
				OnPositionChanged(newPosition);
			}
		}

		private void OnPositionChanged(Vector2 position)
		{
			if (PositionChanged != null)
			{
				PositionChanged(position);
			}
		}

		private void UpdatePosition(Vector2 fingerPos)
		{
			// While a direction button is held, its fixed vector wins over finger movement.
			if (_buttonPressed) return;

			// With center (100, 100) and radius 100, a finger at (150, 100) gives (0.5, 0), and
			// one at (300, 100) gives (2, 0), clamped to (1, 0).
			var newPosition = Vector2.ClampMagnitude((fingerPos - _center) / _radius, 1);
			ChangePosition(newPosition);
		}

		private void ButtonOnDrag()
		{
			// Dragging clears the held flag so the finger can take over the stick again.
			_buttonPressed = false;
		}

		private void ButtonOnPress(bool state, JoystickButton joystickButton)
		{
			// Press sets a unit vector and release sets zero; the held flag follows the press
			// state.
			_buttonPressed = state;
			switch (joystickButton)
			{
				case JoystickButton.Forward:
					ChangePosition(state ? Vector2.up : Vector2.zero);
					break;
				case JoystickButton.Backward:
					ChangePosition(state ? -Vector2.up : Vector2.zero);
					break;
				case JoystickButton.Left:
					ChangePosition(state ? -Vector2.right : Vector2.zero);
					break;
				case JoystickButton.Right:
					ChangePosition(state ? Vector2.right : Vector2.zero);
					break;
				default:
					// Only the four listed directions are handled; any other value throws.
					throw new ArgumentOutOfRangeException("joystickButton");
			}
		}

		private void FingerGesturesOnFingerDown(int fingerIndex, Vector2 fingerPos)
		{
			// A second finger is ignored while one is already captured.
			if (_finger != -1) return;

			fingerPos = ShiftPosition(fingerPos);

			// All three checks must pass: inside the offset square, outside the exclusion rect,
			// and strictly inside the circle.
			if (StartLimit.Contains(fingerPos) && !_exclusionArea.Contains(fingerPos) && Vector2.Distance(fingerPos, _center) < _radius)
			{
				UpdatePosition(fingerPos);
				_finger = fingerIndex;
			}
		}

		private void FingerGesturesOnFingerMove(int fingerIndex, Vector2 fingerPos)
		{
			if (fingerIndex != _finger) return;

			fingerPos = ShiftPosition(fingerPos);
			UpdatePosition(fingerPos);
		}

		private void FingerGesturesOnFingerStationary(int fingerIndex, Vector2 fingerPos)
		{
			if (fingerIndex != _finger) return;

			fingerPos = ShiftPosition(fingerPos);
			UpdatePosition(fingerPos);
		}

		private void FingerGesturesOnFingerUp(int fingerIndex, Vector2 fingerPos)
		{
			if (fingerIndex == _finger)
			{
				// Moving to the center yields the zero vector. If a direction button is still
				// held, UpdatePosition returns early and the position stays.
				UpdatePosition(_center);
				_finger = -1;
			}
		}

		private Vector2 ShiftPosition(Vector2 fingerPos)
		{
			if (_options.IsLeftHandedMode)
			{
				// In left-handed mode the joystick sits at the right edge, so x is moved left by
				// the screen width minus the joystick width, in pixels. The bottom-left circle
				// math then applies unchanged.
				fingerPos = new Vector2(fingerPos.x - (Planet.Tools.Tools.NGUIScreenResolution.X - Size.x).ToScreenPixels(), fingerPos.y);
			}
			return fingerPos;
		}

		private void WidgetOnChange()
		{
			// Assigning null removes every onChange handler, not just this one, which makes the
			// handler one-shot until it is re-armed.
			_widget.onChange = null;

			DeadArea = _widget.GetRect();

			OnReady();
		}
	}
}
