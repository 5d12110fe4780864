// Stand-in for the USpeak voice plug-in (MoPhoGames): a speaker that plays received voice data on its AudioSource and reports the end; no microphone.
using UnityEngine;
using MoPhoGames.USpeak.Core;

namespace MoPhoGames.USpeak.Core
{
    public enum BandMode
    {
        Narrow,
        Wide,
        UltraWide,
    }
}

namespace MoPhoGames.USpeak.Interface
{
    public interface ISpeechDataHandler
    {
        void USpeakOnSerializeAudio(byte[] data);
        void USpeakInitializeSettings(int data);
    }

    public interface IUSpeakTalkController
    {
        void OnInspectorGUI();
        bool ShouldSend();
    }
}

public class USpeaker : MonoBehaviour
{
    public delegate void PlayCallback();

    public BandMode bandMode = BandMode.Wide;
    public PlayCallback callback;

    bool playing;

    public static USpeaker Get(Object source)
    {
        GameObject go = source as GameObject;
        if (go == null && source is Component) go = ((Component)source).gameObject;
        return go != null ? go.GetComponent<USpeaker>() : null;
    }

    public void InitializeSettings(int data)
    {
        bandMode = (BandMode)(data & 3);
    }

    public void ReceiveAudio(byte[] data)
    {
        AudioSource src = NGUITools.AddMissingComponent<AudioSource>(gameObject);
        int frequency = bandMode == BandMode.Narrow ? 8000 : bandMode == BandMode.Wide ? 16000 : 32000;
        AudioClip clip = new AudioClip();
        // The clip holds no samples and plays no sound; its length counts two bytes per sample, so
        // 32000 bytes in Wide mode (16000 Hz) last one second.
        clip.length = data.Length / 2f / frequency;
        src.clip = clip;
        src.Play();
        playing = true;
    }

    public void StopPlaying(bool notify)
    {
        if (audio != null) audio.Stop();
        if (playing && notify && callback != null) callback();
        playing = false;
    }

    void Update()
    {
        if (!playing || (audio != null && audio.isPlaying)) return;
        playing = false;
        if (callback != null) callback();
    }
}
