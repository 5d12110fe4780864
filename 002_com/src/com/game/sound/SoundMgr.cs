/*
 * Plays the game's sounds by their SoundId: UI cues (3000s), skill sounds and scene music (1000s),
 * each from its own asset bundle and on its own AudioSource, loaded once. While Mute is set
 * nothing plays; lifting it starts the looping sounds again.
 */
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace com.game.sound
{
    /// <summary>
    /// Plays sounds by id, with one AudioSource for each id on a shared GameObject that survives
    /// scene loads. The clip is loaded from its asset bundle the first time and reused after that.
    /// Play stores the latest request for each id as an AudioSetting, so a request made while the
    /// clip still loads replaces the pending settings, and the load callback plays with the newest
    /// ones. PlaySource sets loop and plays either at once or after a delay on the global coroutine
    /// object.
    /// </summary>
    public class SoundMgr : Singleton<SoundMgr>
    {
        /// <summary>The last skill sound played, which a hit plays again.</summary>
        public string lastSkillSoundId;
        /// <summary>
        /// One source per sound id, added only once its clip has loaded; Stop with remove takes an
        /// id out.
        /// </summary>
        private readonly Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();
        /// <summary>
        /// The last settings asked for each id, kept after loading too; IsLoading marks an id whose
        /// clip has not yet arrived.
        /// </summary>
        private readonly Dictionary<string, AudioSetting> settings = new Dictionary<string, AudioSetting>();
        /// <summary>
        /// Created with the first loaded clip and kept over scene loads; every source sits on it.
        /// </summary>
        private GameObject host;
        private bool mute;

        public bool Mute
        {
            get { return mute; }
            set
            {
                mute = value;
                // Non-looping sounds are not replayed on unmute; a delayed sound still waiting in
                // PlayLater checks mute when its time comes.
                foreach (KeyValuePair<string, AudioSource> pair in sources)
                {
                    if (mute)
                    {
                        pair.Value.Stop();
                    }
                    else if (pair.Value.loop)
                    {
                        pair.Value.Play();
                    }
                }
            }
        }

        public string GetUISoundAssetPath(string soundId)
        {
            // For example, id "3001" gives "Sound/UI/3001.assetbundle".
            return "Sound/UI/" + soundId + ".assetbundle";
        }

        public void PlayUIAudio(string soundId, float delay = 0f, bool loop = false)
        {
            Play(soundId, GetUISoundAssetPath(soundId), delay, 1f, loop);
        }

        public void PlaySkillAudio(string soundId, float delay = 0f, float volume = 1f, bool loop = false)
        {
            // Recorded before Play checks for an empty id, so an empty id also replaces the last
            // one.
            lastSkillSoundId = soundId;
            Play(soundId, "Sound/Skill/" + soundId + ".assetbundle", delay, volume, loop);
        }

        public void PlaySceneAudio(string soundId, bool loop)
        {
            Play(soundId, "Sound/Scene/" + soundId + ".assetbundle", 0f, 1f, loop);
        }

        public bool IsPlaying(string soundId)
        {
            AudioSource source;
            return sources.TryGetValue(soundId, out source) && source.isPlaying;
        }

        /// <summary>Stops a sound; with remove its source is dropped, to be loaded again next time.</summary>
        public void Stop(string soundId, bool remove = false)
        {
            AudioSource source;
            // An id whose clip is still loading has no source yet, so Stop returns here and the
            // clip still plays once it arrives.
            if (soundId == null || !sources.TryGetValue(soundId, out source))
            {
                return;
            }
            source.Stop();
            if (remove)
            {
                sources.Remove(soundId);
                // Only the component is destroyed and host stays; the settings entry is kept with
                // IsLoading false, so the next Play loads the clip again.
                Object.Destroy(source);
            }
        }

        private void Play(string soundId, string url, float delay, float volume, bool loop)
        {
            if (string.IsNullOrEmpty(soundId))
            {
                return;
            }
            AudioSetting setting = new AudioSetting();
            setting.SoundId = soundId;
            setting.filename = url;
            setting.Delay = delay;
            setting.Volumn = volume;
            setting.Loop = loop;
            AudioSetting old;
            // The loading flag carries over from the previous request, so a second call for an id
            // in flight starts no second load.
            bool loading = settings.TryGetValue(soundId, out old) && old.IsLoading;
            // The new setting replaces the old before the load callback reads settings[soundId],
            // so the callback plays with the latest delay and loop.
            settings[soundId] = setting;
            setting.IsLoading = loading;
            AudioSource source;
            if (sources.TryGetValue(soundId, out source))
            {
                // A source already loaded is played again at once with the new settings.
                PlaySource(source, setting);
            }
            else if (!loading)
            {
                setting.IsLoading = true;
                AssetManager.Instance.LoadAsset<AudioClip>(url, delegate(AudioClip clip)
                {
                    if (host == null)
                    {
                        host = new GameObject("SoundMgr");
                        Object.DontDestroyOnLoad(host);
                    }
                    AudioSource added = host.AddComponent<AudioSource>();
                    added.clip = clip;
                    sources[soundId] = added;
                    settings[soundId].IsLoading = false;
                    PlaySource(added, settings[soundId]);
                }, soundId);
            }
        }

        private void PlaySource(AudioSource source, AudioSetting setting)
        {
            // Loop is set even while muted, so that clearing Mute knows which sources to restart.
            source.loop = setting.Loop;
            if (mute)
            {
                return;
            }
            if (setting.Delay > 0f)
            {
                // The delay runs on the global coroutine object, so a scene change does not cancel
                // it.
                CoroutineManager.StartCoroutine(PlayLater(source, setting.Delay), true);
            }
            else
            {
                source.Play();
            }
        }

        private System.Collections.IEnumerator PlayLater(AudioSource source, float delay)
        {
            yield return new WaitForSeconds(delay);
            // If Mute was set or the source destroyed during the wait, the play is dropped.
            if (!mute && source != null)
            {
                source.Play();
            }
        }
    }
}
