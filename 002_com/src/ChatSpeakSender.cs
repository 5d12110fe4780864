/*
 * Plays received voice clips one at a time through the USpeaker attached to this component and
 * mutes game sound while they play. PlaySound either interrupts the current clip (cover) or, if
 * audio is already playing, queues the clip and its progress tween in two parallel lists.
 * StopPlayCallback is installed as the speaker's callback and plays the next queued clip with
 * cover set. When the queue is empty it lowers the volume and unmutes game sound again. The
 * recording flag drives ShouldSend, and serialized audio is stored on the chat view.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using MoPhoGames.USpeak.Core;
using MoPhoGames.USpeak.Interface;

public class ChatSpeakSender : MonoBehaviour, ISpeechDataHandler, IUSpeakTalkController
{
	public USpeaker MySpeaker { get; set; }

	private bool recording = false;
	private TweenAlpha _lastProgress;

	IEnumerator fakeSendPacket(byte[] data)
	{
		yield return 0;
		USpeaker.Get(this).ReceiveAudio(data);
	}

	List<byte[]> cachedDatas = new List<byte[]>();
	List<TweenAlpha> cachedProgresses = new List<TweenAlpha>();
	public void PlaySound(byte[] data, bool cover, TweenAlpha progress)
	{
		com.game.sound.SoundMgr.Instance.Mute = true;
		com.game.AppNet.main.SetAudioVolume(1);

		if (cover)
		{
			USpeaker.Get(this).StopPlaying(false);
			if (_lastProgress != null)
			{
				_lastProgress.cachedRect.alpha = 1f;
				_lastProgress.enabled = false;
				_lastProgress = null;
			}

			if (progress)
			{
				progress.enabled = true;
			}

			_lastProgress = progress;
		}

		// Without cover, a clip that arrives while another is playing waits in the lists until
		// StopPlayCallback picks it up.
		if (!cover && USpeaker.Get(this).audio != null && USpeaker.Get(this).audio.isPlaying)
		{
			cachedDatas.Add(data);
			cachedProgresses.Add(progress);
			return;
		}

		USpeaker.Get(this).callback = StopPlayCallback;
		USpeaker.Get(this).ReceiveAudio(data);
	}

	public void StopPlayCallback()
	{
		if (cachedDatas.Count > 0)
		{
			PlaySound(cachedDatas[0], true, cachedProgresses[0]);
			// Both lists are trimmed at index 0 together, so each clip stays paired with its own
			// progress tween.
			cachedDatas.RemoveAt(0);
			cachedProgresses.RemoveAt(0);
			return;
		}
		com.game.AppNet.main.SetAudioVolume(0);
		com.game.sound.SoundMgr.Instance.Mute = false;

		if (_lastProgress != null)
		{
			_lastProgress.cachedRect.alpha = 1f;
			_lastProgress.enabled = false;
			_lastProgress = null;
		}
	}

	public bool GetRecording()
	{
		return recording;
	}

	public void DoRecording(bool value)
	{
		this.recording = value;
	}

	public bool ShouldSend()
	{
		return recording;
	}

	public void USpeakOnSerializeAudio(byte[] data)
	{
		com.game.module.test.Singleton<Com.Game.Module.Chat.ChatView>.Instance.CurrentSound = data;
	}

	public void USpeakInitializeSettings(int data)
	{
		USpeaker.Get(this).InitializeSettings(data);
	}

	public void OnInspectorGUI()
	{

	}
}
