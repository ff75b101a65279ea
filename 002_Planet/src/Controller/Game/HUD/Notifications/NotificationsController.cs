/*
 * Shows HUD notifications through the view: a fixed goal-complete message in the centre, and any
 * text in the top label with a notification sound from the audio controller. The last top message
 * is remembered so that repeats are dropped.
 */
using Planet.Controller.Audio;
using Planet.Model;
using Planet.Tools.NGUIExtensions;
using Planet.View.Game.HUD.Notifications;
using LangResources = Planet.Enums.LangResources;

namespace Planet.Controller.Game.HUD.Notifications
{
    internal class NotificationsController : ViewController, INotificationsController
    {
        private readonly IAudioController _audioController;
        private readonly INotificationsView _view;
        private string _lastMessage;

        public NotificationsController(INotificationsView view, IAudioController audioController)
            : base(view)
        {
            _view = view;
            _audioController = audioController;
        }

        public void Initialize(AnchorAdvanced anchorAdvanced)
        {
            _view.Initialize(anchorAdvanced);
        }

        public void ShowGoalComplete()
        {
            _view.ShowCenterLabelMessage(LangResources.Tutorial.GoalComplete);
        }

        public void ShowTopLabelMessage(string message, bool fade = true, bool sound = true)
        {
            // A message equal to the last one is ignored unless the view is fading; two identical
            // calls in a row while the label is steady show the message and play the sound once.
            if (_view.IsFade || _lastMessage != message)
            {
                _lastMessage = message;
                // An empty or null message is still passed on, but without fade and with no sound.
                if (string.IsNullOrEmpty(message))
                {
                    fade = sound = false;
                }

                _view.ShowTopLabelMessage(message, fade);

                if (sound)
                {
                    _audioController.PlayNotification();
                }
            }
        }
    }
}
