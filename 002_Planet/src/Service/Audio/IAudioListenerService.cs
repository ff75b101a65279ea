/*
 * Contract for registering a game AudioListener and switching between the game listener and the
 * menu listener.
 */
using UnityEngine;

namespace Planet.Service.Audio
{
    public interface IAudioListenerService
    {
        void SetGameAudioListener (AudioListener audioListener);
        void SwitchToGameListener ();
        void SwitchToMenuListener();
    }
}
