using System;
using Planet.View.Game.HUD.MediaShare;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.MediaShare
{
    /// <summary>
    /// Widget for sharing media; ActionPerformed reports each button action to the owner.
    /// </summary>
    public interface IMediaShareController : IWidgetController
    {
        event Action<MediaShareAction> ActionPerformed;
        
        void Disable();
        void EnableRecordingVideo();
        void ResetVideoRecording();
        void SetOffset(bool enable);
        /// <summary>
        /// Overload that anchors to a transform instead of an NGUI anchor.
        /// </summary>
        void SetAnchor(UnityEngine.Transform cachedTransform);
        void StopRecording();
    }
}
