/*
 * Shows a frame-rate counter. Each Update while the view is shown adds the current rate to a
 * running sum and averages it. About once a second, the average is written to the label and the
 * sum is reset. Time is checked against Time.time, so the label changes at most once per second.
 */
using System;
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.HUD.FPS
{
	public class FPSView : Planet.View.View, IFPSView
	{
		private float _accum;
		private float _fps;
		private int _frames;
		private float _lastTime;

		[Specify("Label")]
		private UILabel _fpsLabel;
		[Specify]
		private UISprite _widget;

		public FPSView([Resource("Prefabs/View/Game/HUD/FPS", ScenePath = "UIRoot/Game/HUD")] TestableGameObject obj, IUnityEventService eventService, ILocalizationService localizationService) : base(obj, localizationService)
		{
			eventService.Update += EventServiceOnUpdate;
		}

		public UISprite Widget
		{
			get { return _widget; }
		}

		public void SetAnchor(AnchorAdvanced anchor)
		{
			_widget.SetAnchorAdvanced(anchor);
		}

		private void EventServiceOnUpdate()
		{
			if (!IsShown)
			{
				return;
			}

			// Rate of this frame scaled by timeScale: a deltaTime of 0.02 at timeScale 1 adds 50,
			// and a paused timeScale of 0 adds 0.
			_accum += Time.timeScale / Time.deltaTime;
			++_frames;
			_fps = _accum / _frames;

			// _lastTime starts at 0, so the first write happens once Time.time reaches 1.
			if (Time.time - _lastTime < 1)
			{
				return;
			}

			_lastTime = Time.time;

			UpdateText(_fps);

			_accum = 0;
			_frames = 0;
		}

		public void UpdateText(float fps)
		{
			// Below 10 is red, from 10 to below 29.9 is yellow, and anything higher is white.
			_fpsLabel.color = fps < 10 ? Color.red :
				fps < 29.9 ? Color.yellow : Color.white;

			// Shown rounded to a whole number.
			_fpsLabel.text = String.Format("FPS: {0:0}", fps);
			_fpsLabel.fontSize = 26;
			_fpsLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
		}
	}
}
