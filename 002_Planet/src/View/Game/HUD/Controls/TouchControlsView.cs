/*
 * Base view for on-screen touch controls: a joystick plus sneak, jump and fly buttons anchored to
 * the bottom right or bottom left. It passes on joystick movement, jump presses and sneak clicks
 * as its own events. It raises Ready once both the joystick and the button widget have finished a
 * layout, storing each one's screen area in DeadAreas. SetOffset and SetLeftHandMode clear
 * readiness and subscribe the one-shot handlers again, so Ready fires again after each relayout.
 * Release restores zero offsets, disables the joystick and clears its events.
 */
namespace Planet.View.Game.HUD.Controls
{
	using System;
	using System.Collections.Generic;
	using Tools.NGUIExtensions;
	using Tools.Extensions;
	using UnityEngine;
	using Zenjector;
	using Zenjector.Module;
	using Zenjector.Impl;
	using Zenjector.Interface;
	using Ads;
	using Service.Localization;

	public abstract class TouchControlsView : View, ITouchControlsView
	{
		/// <summary>
		/// Each bit marks one finished layout. Controls is 4, so All is 5, and Ready is raised only
		/// when both bits are set.
		/// </summary>
		[Flags]
		private enum ReadyFlags
		{
			None = 0,
			Joystick = 1,
			Controls = 4,
			All = Joystick | Controls
		}

		[Specify("BottomRightButtons")]
		private UIWidget _buttonsWidget;
		[Specify("Cross")]
		private UISprite _cross;
		[Specify("BottomRightButtons/2.FlyButton")]
		protected UIStateButton FlyButton;
		[Specify("BottomRightButtons/3.JumpButton")]
		protected UIIconButton JumpButton;
		[Specify("BottomRightButtons/1.SneakButton")]
		protected UIStateButton SneakButton;
		private readonly AnchorAdvanced _leftHanded;
		private readonly AnchorAdvanced _originalAnchors;
		private readonly AnchorAdvanced _rightHanded;

		private bool _isSneakMode;
		private bool _joystickJumpState;
		private ReadyFlags _readyFlags;

		/// <summary>
		/// Used as the last anchor value for both handed layouts; subclasses override it to change
		/// that value.
		/// </summary>
		protected virtual int WidgetHeight
		{
			get { return 226; }
		}

		/// <summary>
		/// Index 0 holds the joystick's dead area and index 1 the button widget's screen rectangle.
		/// Each is filled when its part reports ready.
		/// </summary>
		public Rect[] DeadAreas { get; } = new Rect[2];

		protected TouchControlsView([Resource("Prefabs/View/Game/HUD/Controls", ScenePath = "UIRoot/Game",
									DontCreateDuplicates = true)] TestableGameObject obj, IJoystick joystick, UIRootInheritor.IUIRootInheritor uiRootInheritor,
									ILocalizationService localizationService) : base(obj, localizationService)
		{
			Joystick = joystick;
			JumpButton.DisableClickSound();
			SneakButton.DisableClickSound();

			// _originalAnchors and _rightHanded are the same instance, so SetOffset and Release
			// always pass the right-handed anchors.
			_originalAnchors = _rightHanded = new AnchorAdvanced(uiRootInheritor.Transform, new[] { -87, -6, 6, WidgetHeight }, NGUIExtensions.AnchorRelative.BottomRight);
			_leftHanded = new AnchorAdvanced(uiRootInheritor.Transform, new[] { 6, 87, 6, WidgetHeight }, NGUIExtensions.AnchorRelative.BottomLeft);
			_buttonsWidget.SetAnchorAdvanced(_originalAnchors);

			// ButtonsWidgetOnChange removes itself on its first call, so every relayout must
			// subscribe it again.
			_buttonsWidget.onChange += ButtonsWidgetOnChange;

			JumpButton.Pressed += JumpButtonOnPress;
			SneakButton.Clicked += SneakButtonOnClick;

			Joystick.PositionChanged += JoystickOnPositionChanged;
			Joystick.Ready += JoystickOnReady;
		}

		public event Action<bool> JumpButtonPress;

		public event Action<Vector2> PositionChanged;

		public event Action Ready;

		public event Action SneakButtonClick;

		public bool IsSneakMode
		{
			get { return _isSneakMode; }

			set
			{
				_isSneakMode = value;
				SneakButton.Active = value;
			}
		}

		public UIWidget Widget
		{
			get { return _buttonsWidget; }
		}

		public IJoystick Joystick { get; private set; }

		public ITransform JoystickJumpButton
		{
			get { return new UnityTransform(Joystick.JumpButton.gameObject); }
		}

		public int SneakButtonHeight
		{
			get { return (int) (SneakButton.Background.height * _buttonsWidget.cachedTransform.localScale.y); }
		}

		public ITransform RightJumpButton
		{
			get { return new UnityTransform(JumpButton.Background.transform.gameObject); }
		}

		public ITransform SneakButtonTransform
		{
			get { return new UnityTransform(SneakButton.Background.transform.gameObject); }
		}

		public void EnableCross(bool value)
		{
			_cross.gameObject.SetActive(value);
		}

		public void SetOffset(int offset)
		{
			// Clearing readiness before subscribing again makes Ready fire once more after both
			// parts settle at the new offset.
			_readyFlags = ReadyFlags.None;

			Joystick.SetOffset(offset);
			Joystick.Ready += JoystickOnReady;

			_buttonsWidget.onChange += ButtonsWidgetOnChange;
			_buttonsWidget.SetVerticalOffset(_originalAnchors, offset, false, Ads.OffsetDirection.Bottom);
		}

		public override IList<IReleasable> Release()
		{
			// The joystick and buttons return to zero offset before the handlers are detached.
			Joystick.SetOffset(0);
			_buttonsWidget.SetVerticalOffset(_originalAnchors, 0, false, Ads.OffsetDirection.Bottom);

			Joystick.Enabled = false;
			Joystick.PositionChanged -= JoystickOnPositionChanged;
			Joystick.Ready -= JoystickOnReady;

			// Nulling the events drops every outside subscriber.
			PositionChanged = null;
			SneakButtonClick = null;
			Ready = null;
			JumpButtonPress = null;

			return base.Release();
		}

		public void SetLeftHandMode(bool isLeftHand)
		{
			_readyFlags = ReadyFlags.None;

			if (isLeftHand)
				_buttonsWidget.SetUnifiedAnchor(_leftHanded);
			else
				_buttonsWidget.SetUnifiedAnchor(_rightHanded);
			_buttonsWidget.onChange += ButtonsWidgetOnChange;

			Joystick.SetLeftHandMode(isLeftHand);
			Joystick.Ready += JoystickOnReady;
		}

		public void SetScale(float buttonsScale, float joysticksScale)
		{
			// Dividing by buttonsScale means a scale of 2 halves the widget's local scale.
			_buttonsWidget.transform.localScale = Vector3.one / buttonsScale;

			Joystick.SetScale(joysticksScale);

			// Only the left-handed anchors change. RightAbsolute is divided by buttonsScale and
			// LeftAbsolute drops by the loss in magnitude, so the span stays the same: right 87
			// and left 6 at scale 2 give right 43 and left -38. The stored values are rescaled on
			// each call, so repeated calls compound.
			var oldRightAnchor = _leftHanded.RightAbsolute;
			_leftHanded.RightAbsolute = (int) (_leftHanded.RightAbsolute / buttonsScale);
			_leftHanded.LeftAbsolute -= Mathf.Abs(oldRightAnchor) - Mathf.Abs(_leftHanded.RightAbsolute);
		}

		public override void Close()
		{
			Joystick.Enabled = false;

			base.Close();
		}

		public override void Show()
		{
			Joystick.Enabled = true;

			base.Show();
		}

		private void JumpButtonOnPress(bool state)
		{
			OnJumpButtonPress(state);
		}

		protected virtual void SneakButtonOnClick()
		{
			OnSneakButtonClick();
		}

		/// <summary>
		/// Runs once per subscription. It marks the buttons ready and stores as dead area 1 a
		/// rectangle extending left of the widget's screen position. For example, position (1000,
		/// 50) with scale (200, 300) gives x 800, y 50, width 200, height 300.
		/// </summary>
		private void ButtonsWidgetOnChange()
		{
			_buttonsWidget.onChange -= ButtonsWidgetOnChange;

			_readyFlags |= ReadyFlags.Controls;

			var scale = _buttonsWidget.GetVector2Scale(true);
			var position = _buttonsWidget.anchorCamera.WorldToScreenPoint(_buttonsWidget.transform.position);
			DeadAreas[1] = new Rect(position.x - scale.x, position.y, scale.x, scale.y);

			if (_readyFlags == ReadyFlags.All)
				OnReady();
		}

		private void JoystickOnPositionChanged(Vector2 vector2)
		{
			if (PositionChanged != null)
				PositionChanged(vector2);
		}

		private void JoystickOnReady()
		{
			// Removes itself so it runs once per subscription. This is why SetOffset and
			// SetLeftHandMode subscribe it again.
			Joystick.Ready -= JoystickOnReady;

			DeadAreas[0] = Joystick.DeadArea;

			_readyFlags |= ReadyFlags.Joystick;

			// Whichever of the two handlers finishes second raises Ready.
			if (_readyFlags == ReadyFlags.All)
				OnReady();
		}

		private void OnJumpButtonPress(bool state)
		{
			if (JumpButtonPress != null)
				JumpButtonPress(state);
		}

		private void OnReady()
		{
			// Copying the delegate first means an unsubscribe between the check and the call
			// cannot leave a null handler.
			var handler = Ready;
			if (handler != null) handler();
		}

		private void OnSneakButtonClick()
		{
			if (SneakButtonClick != null)
				SneakButtonClick();
		}
	}
}
