/*
 * Takes a screenshot on request and exposes a ScreenshotTaken event carrying a Texture2D.
 */
using System;
using UnityEngine;

namespace Planet.Service.MediaShare.ScreenshotMakerWindowView
{
	public interface IScreenshotMakerService
	{
		event Action<Texture2D> ScreenshotTaken;

		void TakeScreenshot();
	}
}
