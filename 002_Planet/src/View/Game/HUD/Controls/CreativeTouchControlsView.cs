/*
 * Extends the touch controls for creative mode with a fly toggle, and swaps the sneak and jump
 * buttons while flying so they act as a vertical pair. The constructor records both buttons'
 * original anchors. IsFlyMode then trades those anchors between the two widgets and restyles the
 * icons, and restores both on exit. Fly clicks are forwarded through FlyButtonClick. Sneak presses
 * are forwarded through SneakButtonPress only while flying, and in that mode the inherited
 * sneak-click toggle is blocked.
 */
using System;
using System.Collections.Generic;
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.HUD.Controls
{
	/// <summary>
	/// Mobile controls for creative.
	/// This controls consist of interchangeable key config(sneak, jump) and some joysticks buttons such as forward, back, left and right.
	/// </summary>
	public class CreativeTouchControlsView : TouchControlsView, ICreativeControlsView
	{
		private readonly AnchorAbsolute _bottomButtonAnchors;
		private readonly AnchorAbsolute _topButtonAnchors;

		private bool _isFlyMode;

		[Specify("BottomRightButtons/3.JumpButton")]
		private readonly UIWidget _jumpButtonWidget;
		[Specify("BottomRightButtons/1.SneakButton")]
		private readonly UIWidget _sneakButtonWidget;

		public CreativeTouchControlsView([Resource("Prefabs/View/Game/HUD/Controls", ScenePath = "UIRoot/Game", DontCreateDuplicates = true)] TestableGameObject obj, IJoystick joystick, IUIRootInheritor uiRootInheritor, ILocalizationService localizationService) : base(obj, joystick, uiRootInheritor, localizationService)
		{
			FlyButton.DisableClickSound();
			// Both are read once, before any swap, so the sneak slot counts as "top" and the jump
			// slot as "bottom" for the life of the view; IsFlyMode swaps and restores from these
			// fixed values.
			_topButtonAnchors = _sneakButtonWidget.GetAnchorsAbsolute();
			_bottomButtonAnchors = _jumpButtonWidget.GetAnchorsAbsolute();

			FlyButton.Clicked += FlyButtonOnClick;
			SneakButton.Pressed += SneakButtonOnPress;
		}

		public event Action FlyButtonClick;
		public event Action<bool> SneakButtonPress;

		public bool IsFlyMode
		{
			get
			{
				return _isFlyMode;
			}
			set
			{
				FlyButton.Active = value;
				if (value)
				{
					// _isFlyMode is only written at the end of this setter, so the override below
					// still sees IsFlyMode as false here and passes the click on to the base
					// handler.
					if (IsSneakMode)
					{
						SneakButtonOnClick();
					}

					// The jump icon keeps its anchor target but takes the sneak icon's absolute
					// offsets, so both icons sit alike once the buttons trade places.
					JumpButton.Icon.SetUnifiedAnchor(JumpButton.Icon.GetAnchorsAbsolute().Target, SneakButton.Icon.GetAnchorsAbsolute().Absolute);
					JumpButton.SetIconSprite("Joystick/JoystickArrow2");
					SneakButton.SetIconSprite("Joystick/JoystickArrow2");
					// Both buttons show the same arrow sprite, and the sneak one is turned 180
					// degrees so the two point in opposite directions.
					SneakButton.Icon.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
					_jumpButtonWidget.SetUnifiedAnchor(_topButtonAnchors);
					_sneakButtonWidget.SetUnifiedAnchor(_bottomButtonAnchors);
				}
				else
				{
					JumpButton.Reset();
					var anchors = SneakButton.Icon.GetAnchorsAbsolute().Absolute;
					// The jump icon's four absolute offsets are rebuilt from the sneak icon's
					// third and fourth values, each used twice.
					JumpButton.Icon.SetUnifiedAnchor(JumpButton.Icon.GetAnchorsAbsolute().Target, new[] { anchors[2], anchors[3], anchors[2], anchors[3] });
					SneakButton.Reset();
					SneakButton.Icon.transform.localRotation = Quaternion.identity;
					_jumpButtonWidget.SetUnifiedAnchor(_bottomButtonAnchors);
					_sneakButtonWidget.SetUnifiedAnchor(_topButtonAnchors);
				}

				// Stored last so that the nested sneak click above still runs under the old mode.
				_isFlyMode = value;
			}
		}

		public override IList<IReleasable> Release()
		{
			// Subscribers are dropped before the base release so no listener outlives the view.
			FlyButtonClick = null;
			SneakButtonPress = null;
			return base.Release();
		}

		private void FlyButtonOnClick()
		{
			OnFlyButtonClick();
		}

		protected virtual void SneakButtonOnPress(bool state)
		{
			// Outside fly mode, sneak presses are not reported; the click path handles sneaking
			// instead.
			if (IsFlyMode)
			{
				OnSneakButtonPress(state);
			}
		}
		
		protected override void SneakButtonOnClick()
		{
			// In fly mode the sneak button only reports press and release through
			// SneakButtonPress, so its click toggle is ignored.
			if (!IsFlyMode)
			{
				base.SneakButtonOnClick();
			}
		}

		private void OnFlyButtonClick()
		{
			if (FlyButtonClick != null)
			{
				FlyButtonClick();
			}
		}

		private void OnSneakButtonPress(bool state)
		{
			if (SneakButtonPress != null)
			{
				SneakButtonPress.Invoke(state);
			}
		}
	}
}
