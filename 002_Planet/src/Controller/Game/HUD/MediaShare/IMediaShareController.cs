using Planet.View.Game.HUD.MediaShare;
using Zenjector.Interface;
using System;

namespace Planet.Controller.Game.HUD.MediaShare
{
	/// <summary>
	/// Widget for sharing media; ActionPerformed reports each button action to the owner.
	/// </summary>
	public interface IMediaShareController : IReleasable, IWidgetController
	{
		/// <summary>
		/// Occurs when action on MediaShareView performed
		/// </summary>
		event Action<MediaShareAction> ActionPerformed;

		/// <summary>
		/// Sets the state of recording mode.
		/// </summary>
		void EnableRecordingVideo();
		/// <summary>
		/// Resets the video recording.
		/// </summary>
		void ResetVideoRecording();

		void Disable();
		void SetOffset(bool enable);
		/// <summary>
		/// Overload that anchors to a transform instead of an NGUI anchor.
		/// </summary>
		void SetAnchor(UnityEngine.Transform cachedTransform);
		void StopRecording();
	}
}
