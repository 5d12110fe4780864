/*
 * The scene's audio listener, which hears every sound played; the main camera takes one when none
 * is there yet.
 */
using UnityEngine;

namespace com.game.sound
{
    public class SoundPlayer
    {
        public static AudioListener GetAudioListener()
        {
            Object[] found = Object.FindObjectsOfType(typeof(AudioListener));
            if (found.Length > 0)
            {
                return (AudioListener)found[0];
            }
            GameObject host = Camera.main != null ? Camera.main.gameObject : new GameObject("AudioListener");
            return host.AddComponent<AudioListener>();
        }
    }
}
