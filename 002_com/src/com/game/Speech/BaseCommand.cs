/*
 * One voice line of a hero: InitData sets the cooldown in seconds, the chance in percent and the
 * sound ids; Play picks one of them at random, at most once per cooldown.
 */
using System.Collections.Generic;
using com.game.sound;
using UnityEngine;

namespace Com.Game.Speech
{
    public abstract class BaseCommand
    {
        protected float cd;
        protected int probability;
        protected List<string> soundList = new List<string>();
        private float lastTime = float.MinValue;

        protected BaseCommand()
        {
            InitData();
        }

        protected abstract string roleType { get; }

        protected virtual void InitData()
        {
        }

        public void Play()
        {
            if (soundList.Count == 0 || Time.time - lastTime < cd || Random.Range(0, 100) >= probability)
            {
                return;
            }
            lastTime = Time.time;
            SoundMgr.Instance.PlayUIAudio(soundList[Random.Range(0, soundList.Count)]);
        }
    }
}
