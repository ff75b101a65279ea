using System;

namespace Planet.View.Game.HUD.MediaShare
{
   /// <summary>
   /// Screenshot and video-recording controls shown on the HUD.
   /// </summary>
   public interface IMediaShareView : IWidgetView
   {
      /// <summary>
      /// Raised with the chosen MediaShareAction; None is also a member of that enum.
      /// </summary>
      event Action<MediaShareAction> ActionPerformed;

      void Disable();
      void EnableRecordingVideo();
      void ResetVideoRecording();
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
