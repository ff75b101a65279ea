/*
 * HUD widget with an action button and a mode switch button. The switch cycles between photo and
 * video modes. In video mode the action button alternates between Rec and Stop sprites, raising
 * ActionPerformed with a screenshot, start or stop action, and blinks through a TweenColor while
 * recording. Sprite names come from a platform folder chosen once in the constructor. The action
 * button starts at the switch button's position and returns to its own place when
 * EnableRecordingVideo also enables the switch.
 */
namespace Planet.View.Game.HUD.MediaShare
{
    using System;
    using System.Collections.Generic;
    using Tools.NGUIExtensions;
    using Tools;
    using Tools.Extensions;
    using UnityEngine;
    using Zenjector;
    using Zenjector.Module;
    using Zenjector.Impl;
    using Zenjector.Interface;
    using Service.Localization;

    internal class MediaShareView : WidgetView, IMediaShareView
	{
		/// <summary>
		/// Underlying values index _modes, so their order must match that array.
		/// </summary>
		private enum ActionMode
		{
			Photo = 0,
			Video = 1,
		}

		/// <summary>
		/// Values index _videoModes: 0 is Rec, 1 is Stop.
		/// </summary>
		private enum VideoMode
		{
			Rec = 0,
			Stop = 1
		}

		[Specify("ActionButton")]
		private UIButtonAdv _actionButton;
		[Specify("ActionSwitchButton")]
		private UIButtonAdv _actionSwitchButton;
		/// <summary>
		/// Uses the same path as _actionButton, so the tween sits on the action button, and its
		/// enabled flag turns blinking on and off.
		/// </summary>
		[Specify("ActionButton")]
		private TweenColor _tweenColor;

		private readonly Color _actionButtonDefaultColor;

		private readonly Vector3 _actionButtonInitialPosition;
		private readonly Vector3 _actionSwitchButtonInitialPosition;

		private readonly string _photo;
		private readonly string[] _videoModes;
		/// <summary>
		/// Sprite names for the switch button, indexed by ActionMode.
		/// </summary>
		private readonly string[] _modes = new[] {"MediaShare/PhotoMode", "MediaShare/VideoMode"};

		private int _currentModeIndex;
		private int _currentVideoModeIndex;

		private ActionMode CurrentMode
		{
			get
			{
				return (ActionMode) _currentModeIndex;
			}
		}

		private VideoMode CurrentVideoMode
		{
			get { return (VideoMode) _currentVideoModeIndex; }
		}

		public MediaShareView([Resource("Prefabs/View/Game/HUD/MediaShare", ScenePath = "UIRoot/Game/HUD")]TestableGameObject obj, ILocalizationService localizationService)
			: base(obj, localizationService)
		{
			string dir;
			float scale;
			switch (DeviceInfo.Platform) {
				case DeviceInfo.PlatformType.OSX:
				case DeviceInfo.PlatformType.iOS:
					dir = "MediaShare/iOS/";
					scale = 1;
					break;
				default:
					dir = "MediaShare/Android/";
					// Width becomes 0.46875 of height below, so a height of 128 gives a width of
					// 60.
					scale = 0.46875f;
					break;
			}

			_photo = string.Format("{0}Photo", dir);
			_videoModes = new[] {string.Format("{0}Rec", dir), string.Format("{0}Stop", dir)};

			_actionButtonInitialPosition = _actionButton.GetLocalPosition();
			_actionSwitchButtonInitialPosition = _actionSwitchButton.GetLocalPosition();
			// Until EnableRecordingVideo runs, the action button sits at the switch button's
			// initial position.
			_actionButton.SetLocalPosition(_actionSwitchButtonInitialPosition);

			_actionButton.Background.width = (int)(_actionButton.Background.height * scale);

			_actionButton.Clicked += ActionButtonOnClicked;
			_actionSwitchButton.Clicked += ActionSwitchButtonOnClicked;

			// Both indexes are 0 here, so the photo sprite is shown first.
			SetCurrentActionButtonSprite();

			// StopBlinkingButton later restores this colour after the tween has run.
			_actionButtonDefaultColor = _actionButton.defaultColor;

			SetAnchorNull = false;
		}

		public event Action<MediaShareAction> ActionPerformed;

		public void Disable()
		{
			_actionButton.gameObject.SetActive(false);
			_actionSwitchButton.gameObject.SetActive(false);
		}

		public void EnableRecordingVideo()
		{
			_actionButton.SetLocalPosition(_actionButtonInitialPosition);
			_actionSwitchButton.Enabled = true;
		}

		public void ResetVideoRecording()
		{
			_currentVideoModeIndex = 0;
			_actionButton.normalSprite = _videoModes[_currentVideoModeIndex];
		}

		public void SetOffset(bool enable)
		{
			// Nothing moves until EnableRecordingVideo has enabled the switch. After that,
			// enabling the offset spreads the two buttons to x -30 and 30 on the switch's row.
			if (!_actionSwitchButton.Enabled)
				return;

			if (enable)
			{
				_actionButton.SetLocalPosition(new Vector2(-30, _actionSwitchButtonInitialPosition.y));
				_actionSwitchButton.SetLocalPosition(new Vector2(30, _actionSwitchButtonInitialPosition.y));
			}
			else
			{
				_actionButton.SetLocalPosition(_actionButtonInitialPosition);
				_actionSwitchButton.SetLocalPosition(_actionSwitchButtonInitialPosition);
			}
		}

		public void Show(bool isVideoRecording)
		{
			// A running recording shows a blinking button. Otherwise, a view left on Stop in video
			// mode flips back to Rec and stops blinking.
			if (isVideoRecording)
				StartBlinkingButton();
			else if (CurrentMode == ActionMode.Video && CurrentVideoMode == VideoMode.Stop)
			{
				SetNextVideoMode();
				StopBlinkingButton(); 
			}

			base.Show();
		}

		public void StartBlinkingButton()
		{
			_tweenColor.enabled = true;
		}

		public void StopBlinkingButton()
		{
			_tweenColor.enabled = false;
			// Restores the colour captured in the constructor, since the tween may have changed
			// it.
			_actionButton.defaultColor = _actionButtonDefaultColor;
		}

		public void StopRecording()
		{
			// Does nothing in photo mode. If Stop is showing, it flips to Rec and raises
			// StopRecording; blinking stops either way.
			if (CurrentMode != ActionMode.Video)
				return;

			if (CurrentVideoMode == VideoMode.Stop)
			{
				SetNextVideoMode();
				OnActionPerformed(MediaShareAction.StopRecording);
			}

			StopBlinkingButton();
		}

		/// <summary>
		/// A finished recording puts the action button back to Rec, ready for the next recording.
		/// </summary>
		public void UpdateRecordedVideo()
		{
			StopBlinkingButton();
			ResetVideoRecording();
		}

		public override IList<IReleasable> Release()
		{
			ActionPerformed = null;

			return base.Release();
		}

		public override void Show()
		{
			Show(false);
			// The parameterless call still shows the view as not recording, but logs an error
			// pointing to Show(bool).
			SLogger.LogError(SLogger.LogComponents.GUI, "Use Show(bool) method!");
		}

		private void ActionButtonOnClicked()
		{
			MediaShareAction mediaAction;
			switch (CurrentMode)
			{
				case ActionMode.Photo:
					mediaAction = MediaShareAction.TakeScreenshot;
					break;
				case ActionMode.Video:
					 switch(CurrentVideoMode)
					 {
						 case VideoMode.Rec:
							mediaAction = MediaShareAction.StartRecording;
							StartBlinkingButton();
							break;

						 case VideoMode.Stop:
							mediaAction = MediaShareAction.StopRecording;
							StopBlinkingButton();
							break;

						 default:
							// Only Rec and Stop exist, so any other index throws.
							throw new ArgumentOutOfRangeException();
					 }
					break;

				default:
					throw new ArgumentOutOfRangeException();
			}

			// The event is raised before the video mode advances, so handlers act on the mode that
			// was clicked. Afterwards Rec becomes Stop or Stop becomes Rec.
			OnActionPerformed(mediaAction);

			if (CurrentMode == ActionMode.Video)
				SetNextVideoMode();
		}

		private void ActionSwitchButtonOnClicked()
		{
			SetNextActionMode();
		}

		protected virtual void OnActionPerformed(MediaShareAction actionMode)
		{
			var handler = ActionPerformed;

			if (handler != null)
				handler(actionMode);
		}

		protected override void WidgetOnChange()
		{
			if (DeviceInfo.Platform == DeviceInfo.PlatformType.OSX || DeviceInfo.Platform == DeviceInfo.PlatformType.iOS)
			{
				// On OSX and iOS the action button shrinks to a square no wider than the widget: a
				// widget 80 wide with a button 100 wide gives 80 by 80.
				if (Widget.width < _actionButton.Background.width)
					_actionButton.Background.height = _actionButton.Background.width = Widget.width;
			}

			base.WidgetOnChange();
		}

		private void SetCurrentActionButtonSprite()
		{
			string fileName;
			switch (CurrentMode)
			{
				case ActionMode.Photo:
					fileName = _photo;
					break;
				case ActionMode.Video:
					// Video mode always opens on Rec. Leaving video through SetNextActionMode has
					// already flipped a Stop index back to 0.
					fileName = _videoModes[0];
					break;

				default:
					throw new ArgumentOutOfRangeException();
			}

			// Sets both the normal sprite and the background's current sprite name.
			_actionButton.normalSprite = _actionButton.Background.spriteName = fileName;
		}

		private void SetNextActionMode()
		{
			// Ends any recording first, raising StopRecording if Stop was showing, before the mode
			// changes.
			StopRecording();

			// Wraps around, so the modes run Photo, Video, Photo.
			if (++_currentModeIndex >= _modes.Length)
				_currentModeIndex = 0;

			_actionSwitchButton.normalSprite = _modes[_currentModeIndex];
			SetCurrentActionButtonSprite();   
		}

		private void SetNextVideoMode()
		{
			// The index wraps between 0 and 1, so each call swaps Rec and Stop. Only normalSprite
			// is updated here.
			if (++_currentVideoModeIndex >= _videoModes.Length)
				_currentVideoModeIndex = 0;

			_actionButton.normalSprite = _videoModes[_currentVideoModeIndex];
		}
	}
}
