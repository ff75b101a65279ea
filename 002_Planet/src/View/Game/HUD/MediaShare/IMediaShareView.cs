 using System;
 using Planet.Service;

 namespace Planet.View.Game.HUD.MediaShare
{
	/// <summary>
	/// View side of media sharing. UpdateRecordedVideo takes no path, unlike the controller's
	/// ShowRecordedVideo.
	/// Screenshot and video-recording controls shown on the HUD.
	/// </summary>
	public interface IMediaShareView : IWidgetView
	{
		/// <summary>
		/// Occurs when action on MediaShareView performed
		/// Raised with the chosen MediaShareAction; None is also a member of that enum.
		/// </summary>
		event Action<MediaShareAction> ActionPerformed;

		/// <summary>
		/// Appears the video recording mode.
		/// </summary>
		void EnableRecordingVideo();
		/// <summary>
		/// Resets the video recording.
		/// </summary>
		void ResetVideoRecording();
		/// <summary>
		/// Shows the recorded video.
		/// </summary>
		/// <returns>The recorded video.</returns>
		void UpdateRecordedVideo();

		void Disable();
		void SetOffset(Boolean enable);
		/// <summary>
		/// The flag selects whether the view opens in its video-recording state.
		/// </summary>
		void Show(Boolean isVideoRecording);
		void StartBlinkingButton();
		void StopBlinkingButton();
		void StopRecording();
	}

	/// <summary>
	/// None is last, so the recording actions keep their positions ahead of it.
	/// </summary>
	public enum MediaShareAction
	{
		TakeScreenshot,
		StartRecording,
		StopRecording,
		None
	}
}
