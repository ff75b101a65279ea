/*
 * Takes a screenshot, shows it in a post-screenshot window, then reports the user's choice.
 * TakeScreenshot attaches a one-shot handler to the screenshot maker and plays the shutter sound.
 * When the image arrives, the handler detaches itself, raises PrepareForScreenshotTaken, logs an
 * analytics event and shows the window. Closing the window resets InitiatedMediaShareAction to
 * None and raises ScreenshotTaken with the message, the texture and whether the positive button
 * closed it. Video recording is only a flag.
 */
using System;
using Planet.Controller;
using Planet.Controller.Audio;
using Planet.Controller.Shared.Windows.ScreenshotWindow;
using Planet.Enums.View;
using Planet.Service.MediaShare.ScreenshotMakerWindowView;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.View.Game.HUD.MediaShare;
using UnityEngine;

namespace Planet.Service.MediaShare
{
	public class MediaShareService: IMediaShareService
	{
		private readonly IAudioController _audioController;
        private readonly IViewControllerFactory _viewControllerFactory;
        private readonly IScreenshotMakerService _screenshotShareService;
		private IScreenshotWindowController _screenshotWindowController;

	    /// <summary>
	    /// The controller is created on first access, and its Closed handler is attached only then,
	    /// so that handler is subscribed once for the controller's lifetime.
	    /// </summary>
	    public IScreenshotWindowController ScreenshotWindowController
	    {
            get
            {
                if (_screenshotWindowController == null)
                {
                    _screenshotWindowController = _viewControllerFactory.CreateScreenshotWindowController();
                    _screenshotWindowController.Closed += ScreenshotWindowControllerOnClosed;
                }

                return _screenshotWindowController;
            }
        }

	    public MediaShareService(IScreenshotMakerService screenshotShareService,
			IAudioController audioController, IViewControllerFactory viewControllerFactory)
		{
			_screenshotShareService = screenshotShareService;
			_audioController = audioController;
		    _viewControllerFactory = viewControllerFactory;
			InitiatedMediaShareAction = MediaShareAction.None;
		}


        #region Events
        public event Action PrepareForScreenshotTaken;

        public event Action<string, Texture2D, bool> ScreenshotTaken;

	    #endregion
        
		public MediaShareAction InitiatedMediaShareAction {get;set;}

		public bool IsRecordingSupported
		{
			get
			{
				return false;
			}
		}

		public bool IsVideoRecording
		{
			get;
			private set;
		}

		public void ClosePostScreenshotWindow()
		{
			// This goes through the property, so calling it before any screenshot creates the
			// window controller first.
			ScreenshotWindowController.Close(false);
		}

		public void StartRecordingVideo()
		{
			IsVideoRecording = true;
		}

		public void StopRecordingVideo(Vector2i chunkCoords)
		{
			IsVideoRecording = false;
		}

		public void TakeScreenshot()
		{
			// Subscribing before TakeScreenshot means a result raised during that call is still
			// caught.
			_screenshotShareService.ScreenshotTaken += ScreenshotShareServiceOnScreenshotTaken;
			_screenshotShareService.TakeScreenshot();
			_audioController.PlayPhotoShoot();
		}

	    private void OnPrepareForScreenshotTaken()
	    {
	        if (PrepareForScreenshotTaken != null)
	        {
	            PrepareForScreenshotTaken();
	        }
	    }

	    private void OnScreenshotTaken(string message, Texture2D texture, bool share)
		{
			if (ScreenshotTaken != null)
			{
                ScreenshotTaken(message, texture, share);
			}
		}

		private void ScreenshotWindowControllerOnClosed(WindowButtonType windowButtonType, string message, Texture2D texture)
		{
			InitiatedMediaShareAction = MediaShareAction.None;
			// share is true only when the positive button closed the window.
			OnScreenshotTaken(message, texture, windowButtonType == WindowButtonType.Positive);
		}

		private void ScreenshotShareServiceOnScreenshotTaken(Texture2D texture)
		{
			// Unsubscribing here ties each TakeScreenshot call to a single window display.
			_screenshotShareService.ScreenshotTaken -= ScreenshotShareServiceOnScreenshotTaken;
            OnPrepareForScreenshotTaken();
		    AnalyticsWrapper.LogEvent("ScreenshotTaken");
            ScreenshotWindowController.Show(texture);
		}
	}
}
