using System;
using System.Collections;
using UnityEngine;

namespace Planet.Service.MediaShare.ScreenshotMakerWindowView
{
	/// <summary>
	/// Captures the screen once the current frame has been drawn and hands the picture on through
	/// ScreenshotTaken.
	/// </summary>
	public class ScreenshotMaker : MonoBehaviour
	{
		public event Action<Texture2D> ScreenshotTaken;

		public void TakeScreenshot()
		{
			StartCoroutine(CaptureAtEndOfFrame());
		}

		private IEnumerator CaptureAtEndOfFrame()
		{
			// The frame buffer is complete only after rendering, so the read waits for the frame
			// end.
			yield return new WaitForEndOfFrame();

			var texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
			texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
			texture.Apply();

			if (ScreenshotTaken != null)
			{
				ScreenshotTaken(texture);
			}
		}
	}
}
