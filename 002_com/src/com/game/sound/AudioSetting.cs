/*
 * Plain mutable holder for one sound's playback options and identifiers.
 */
namespace com.game.sound
{
	public class AudioSetting
	{
        public bool Loop;
        public float Volumn;
        public float Delay;
        public bool IsLoading;
        public string SoundId;
        public string filename;
	}
}
