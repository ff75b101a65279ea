/*
 * Turns fog off while any camera on the UI layer renders, then restores the previous setting. It
 * hooks the global camera pre- and post-render events and unhooks them on destroy.
 */
using Planet.Model.Environment;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;

namespace Planet.View.Game
{
	public class CameraFogDisabler : TestableComponent, ICameraFogDisabler
	{
		private readonly int _mask;
		private readonly IRender _renderSettings;
		private bool _prevState;

		public CameraFogDisabler([Specify(Path = "UIRoot/Camera")] TestableGameObject obj, IRender renderSettings) : base(obj)
		{
			_renderSettings = renderSettings;
			_mask = LayerMask.GetMask("UI");

			Camera.onPreRender += OnPreRender;
			Camera.onPostRender += OnPostRender;
		}

		public override void OnDestroy()
		{
			base.OnDestroy();

			Camera.onPreRender -= OnPreRender;
			Camera.onPostRender -= OnPostRender;
		}

		public void OnPostRender(Camera camera)
		{
			// Tests the camera's layer bit against the UI mask; other cameras leave fog alone.
			if ((1 << camera.gameObject.layer & _mask) == 0)
				return;

			_renderSettings.Fog = _prevState;
		}

		public void OnPreRender(Camera camera)
		{
			if ((1 << camera.gameObject.layer & _mask) == 0)
				return;
			
			// Saves the fog setting so OnPostRender can restore it.
			_prevState = _renderSettings.Fog;
			_renderSettings.Fog = false;
		}
	}
}
