 using Planet.Service;

 namespace Planet.View.Game.HUD.MediaShare
{
	/// <summary>
	/// View side of media sharing. UpdateRecordedVideo takes no path, unlike the controller's
	/// ShowRecordedVideo.
	/// </summary>
	public interface IMediaShareView
	{
		/// <summary>
		/// Occurs when action on MediaShareView performed
		/// </summary>
		event System.Action<MediaShareAction> MediaShareActionPerformed;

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
	}
}
