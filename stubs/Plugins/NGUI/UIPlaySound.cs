// Stand-in for NGUI's UIPlaySound: the click sound of a button. On a click it plays its clip through an audio
// source on its object (the engine stand-in makes no sound).
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
    public AudioClip audioClip;

    private void OnClick()
    {
        if (!enabled || audioClip == null)
            return;
        var sources = GetComponents<AudioSource>();
        var source = sources.Length > 0 ? sources[0] : gameObject.AddComponent<AudioSource>();
        source.PlayOneShot(audioClip);
    }
}
