// Part of the stand-in for the Unity engine: audio clips and sources (timed state, no sound).
namespace UnityEngine
{
    public sealed partial class AudioClip : Object
    {
        public float length { get; set; }
    }

    public partial class AudioSource : Behaviour
    {
        private double started = -1;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get { return started >= 0 && (loop || (clip != null && Host.time - started < clip.length)); } }
        public void Play() { started = Host.time; }
        public void Stop() { started = -1; }
    }
}
