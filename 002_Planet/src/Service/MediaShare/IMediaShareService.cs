/*
 * Screenshot and video recording service, with a settable initiating action, recording support and
 * state flags, and events for screenshot preparation and capture.
 */
using System;
using Planet.Tools.Map;
using Planet.View.Game.HUD.MediaShare;
using UnityEngine;

namespace Planet.Service.MediaShare
{
	public interface IMediaShareService
	{
		event Action PrepareForScreenshotTaken;
		/// <summary>
		/// Carries a string, the captured Texture2D and a bool.
		/// </summary>
		event Action<string, Texture2D, bool> ScreenshotTaken;

		MediaShareAction InitiatedMediaShareAction { get; set; }		
		bool IsRecordingSupported { get; }
		bool IsVideoRecording { get; }

		void ClosePostScreenshotWindow();
		void StartRecordingVideo();
		/// <summary>
		/// Stopping takes the chunk coordinates, while starting takes no arguments.
		/// </summary>
		void StopRecordingVideo(Vector2i chunkCoords);
		void TakeScreenshot();
	}
}
