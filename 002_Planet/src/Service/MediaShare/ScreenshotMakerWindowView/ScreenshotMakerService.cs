/*
 * Wraps a screenshot-maker component loaded from a prefab. TakeScreenshot forwards the request to
 * it, and each texture it produces is relayed through this class's own ScreenshotTaken event.
 */
using System;
using UnityEngine;
using Zenject;
using Planet.Tools;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.Service.MediaShare.ScreenshotMakerWindowView
{
	public class ScreenshotMakerService : TestableComponent, IScreenshotMakerService
	{
		[Specify] 
		private ScreenshotMaker _screenshotMaker;

		public ScreenshotMakerService([Resource("Prefabs/View/Game/Windows/ScreenshotMaker", ScenePath = "UIRoot/Game/Windows")]TestableGameObject obj) : base(obj)
		{
			// The constructor body uses _screenshotMaker, so it relies on the injected field
			// already being set at this point.
			_screenshotMaker.ScreenshotTaken += ScreenshotMakerOnScreenshotTaken;
		}

		public event Action<Texture2D> ScreenshotTaken;
        
		public void TakeScreenshot()
		{
			_screenshotMaker.TakeScreenshot();
		}

		private void ScreenshotMakerOnScreenshotTaken(Texture2D texture)
		{
			OnScreenshotTaken(texture);
		}

		private void OnScreenshotTaken(Texture2D texture)
		{
		    if (ScreenshotTaken != null)
		    {
		        ScreenshotTaken(texture);
		    }
		}
	}
}
