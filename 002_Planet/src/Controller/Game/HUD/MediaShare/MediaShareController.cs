/*
 * Bridges the media-share HUD widget and the media-share service. Recording commands go straight
 * to the view, and the view's action events are re-raised as ActionPerformed. Showing the widget
 * passes the view the service's current recording state instead of running the base ShowView.
 */
using System;
using System.Collections.Generic;
using Planet.Service.MediaShare;
using Planet.View.Game.HUD.MediaShare;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.MediaShare
{
    internal class MediaShareController : WidgetController, IMediaShareController
    {
        #region Dependencies
        private readonly IMediaShareService _mediaShareService;
        private readonly IMediaShareView _view;
        #endregion
        
        #region Events
        public event Action<MediaShareAction> ActionPerformed;
        #endregion
        
        public MediaShareController(IMediaShareView view, IMediaShareService mediaShareService) :
            base(view)
        {
            _view = view;
            _mediaShareService = mediaShareService;
            _view.ActionPerformed += ViewOnActionPerformed;
        }
        
        public void Disable()
        {
            _view.Disable();
        }
        
        public void EnableRecordingVideo()
        {
            _view.EnableRecordingVideo();
        }
        
        public void ResetVideoRecording()
        {
            _view.ResetVideoRecording();
        }
        
        public void SetAnchor(Transform parent)
        {
            _view.Widget.SetAnchor(parent);
        }
        
        public void SetOffset(bool enable)
        {
            _view.SetOffset(enable);
        }
        
        public void StopRecording()
        {
            _view.StopRecording();
        }
        
        public override IList<IReleasable> Release()
        {
            // Clearing subscribers before the base release means later view actions reach no
            // listener once the controller is released.
            ActionPerformed = null;
            return base.Release();
        }
        
        public override void ShowView()
        {
            // The base ShowView is not called; the view's Show receives whether the service is
            // currently recording video.
            _view.Show(_mediaShareService.IsVideoRecording);
        }
        
        private void ViewOnActionPerformed(MediaShareAction mediaShareAction)
        {
            OnActionPerformed(mediaShareAction);
        }
        
        protected virtual void OnActionPerformed(MediaShareAction mediaShareAction)
        {
            var handler = ActionPerformed;
            handler?.Invoke(mediaShareAction);
        }
    }
}
