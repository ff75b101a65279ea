using UnityEngine;

namespace Planet.Service.Audio
{
    /// <summary>
    /// Only one audio listener may hear at a time: the player's while playing, the scene's other
    /// listener, the menu's, otherwise.
    /// </summary>
    public class AudioListenerService : IAudioListenerService
    {
        private AudioListener _gameListener;
        private AudioListener _menuListener;

        public void SetGameAudioListener(AudioListener audioListener)
        {
            _gameListener = audioListener;
        }

        public void SwitchToGameListener()
        {
            if (_gameListener == null)
            {
                return;
            }

            var menuListener = FindMenuListener();
            if (menuListener != null)
            {
                menuListener.enabled = false;
            }

            _gameListener.enabled = true;
        }

        public void SwitchToMenuListener()
        {
            if (_gameListener != null)
            {
                _gameListener.enabled = false;
            }

            var menuListener = FindMenuListener();
            if (menuListener != null)
            {
                menuListener.enabled = true;
            }
        }

        /// <summary>
        /// The menu listener is the first listener in the scene that is not the player's.
        /// </summary>
        private AudioListener FindMenuListener()
        {
            if (_menuListener == null)
            {
                foreach (var listener in Object.FindObjectsOfType<AudioListener>())
                {
                    if (listener != _gameListener)
                    {
                        _menuListener = listener;
                        break;
                    }
                }
            }

            return _menuListener;
        }
    }
}
