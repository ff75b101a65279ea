using Planet.View.Game.HUD.MediaShare;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.MediaShare
{
	/// <summary>
	/// Video recording flow. User actions on the view come back through MediaShareActionPerformed,
	/// and ShowRecordedVideo takes the recorded file path.
	/// </summary>
	public interface IMediaShareController : IReleasable
	{
		/// <summary>
		/// Occurs when action on MediaShareView performed
		/// </summary>
		event System.Action<MediaShareAction> MediaShareActionPerformed;

		/// <summary>
		/// Sets the state of recording mode.
		/// </summary>
		void EnableRecordingVideo();
		/// <summary>
		/// Resets the video recording.
		/// </summary>
		void ResetVideoRecording();
		/// <summary>
		/// Shows the screen after recording finished.
		/// </summary>
		/// <returns>The recorded video screen.</returns>
		void ShowRecordedVideo(string filePath);
	}
}
