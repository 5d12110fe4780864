/*
 * Plays an effect object (Particles keeps each particle system's size_speed at scale 1): Show starts its particles, Reset stops them (and hides it), Clear ends
 * it (destroying it, or just hiding it). A non-looping effect hides itself once its action time
 * has run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.effect
{
    public class EffectControler : MonoBehaviour
    {
        public Effect Effect;
        public Dictionary<ParticleSystem, string> Particles = new Dictionary<ParticleSystem, string>();
        public float actionTime;
        private bool _loop;
        private float _showTime;

        public void SetLoop(bool loop)
        {
            _loop = loop;
        }

        public bool Loop
        {
            get { return _loop; }
        }

        public float getActionTime()
        {
            return actionTime;
        }

        public void Show()
        {
            gameObject.SetActive(true);
            _showTime = Time.time;
            foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>(true))
                particle.Play();
        }

        public void Reset(bool hide)
        {
            foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>(true))
                particle.Stop();
            if (hide)
                gameObject.SetActive(false);
        }

        public void Clear(bool destroy = true)
        {
            Reset(!destroy);
            if (destroy)
                Destroy(gameObject);
        }

        private void Update()
        {
            if (!_loop && actionTime > 0 && Time.time - _showTime > actionTime)
                Reset(true);
        }
    }
}
