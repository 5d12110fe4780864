// Part of the stand-in for the Unity engine: legacy animation, animator and particle state (nothing drawn).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers, BasedOnClipBounds, BasedOnUserBounds }

    public sealed partial class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
        public int intParameter { get; set; }
        public string stringParameter { get; set; }
    }

    public sealed partial class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
        public void AddEvent(AnimationEvent evt) { events.Add(evt); events.Sort((a, b) => a.time.CompareTo(b.time)); }
    }

    public sealed partial class AnimationState
    {
        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public bool enabled { get; set; }
        public float length { get { return clip.length; } }
    }

    public sealed partial class Animation : Behaviour, IEnumerable
    {
        private static readonly List<Animation> playing = new List<Animation>();
        // The model's clips, as Unity keeps them with the model: each an asset shared by the copies, whose states are
        // their own (not copied by Instantiate). A prefab lists them: animations=name:seconds[:loop],...
        private AnimationClip[] clips = new AnimationClip[0];
        [System.NonSerialized] private readonly List<AnimationState> mStates = new List<AnimationState>();

        private string animations
        {
            set
            {
                List<AnimationClip> list = new List<AnimationClip>();
                foreach (string item in value.Split(','))
                {
                    string[] p = item.Split(':');
                    AnimationClip c = new AnimationClip();
                    c.name = p[0];
                    c.length = float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture);
                    c.wrapMode = p.Length > 2 ? WrapMode.Loop : WrapMode.Once;
                    list.Add(c);
                }
                clips = list.ToArray();
            }
        }

        private List<AnimationState> states
        {
            get
            {
                if (mStates.Count != clips.Length)
                {
                    mStates.Clear();
                    foreach (AnimationClip c in clips) mStates.Add(new AnimationState { clip = c, name = c.name });
                }
                return mStates;
            }
        }

        public AnimationClip clip { get; set; }
        public AnimationCullingType cullingType { get; set; }

        public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
        public bool isPlaying { get { return states.Exists(s => s.enabled); } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            foreach (AnimationState o in states) o.enabled = false;
            s.enabled = true;
            s.time = 0f;
            if (!playing.Contains(this)) playing.Add(this);
            return true;
        }

        public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; } }

        // Advances the playing states one frame and sends the events passed to the scripts on this object.
        internal static void Tick(float dt)
        {
            playing.RemoveAll(a => a.destroyed || !a.isPlaying);
            foreach (Animation a in playing.ToArray())
            {
                if (!a.enabled || !a.gameObject.Live) continue;
                foreach (AnimationState s in a.states.ToArray())
                {
                    if (!s.enabled) continue;
                    float from = s.time, to = from + dt * s.speed;
                    s.time = to;
                    foreach (AnimationEvent e in s.clip.events.ToArray())
                        if (e.time > from && e.time <= to || from == 0f && e.time == 0f) Host.SendAnimationEvent(a.gameObject, e);
                    if (to >= s.length && s.length > 0f)
                    {
                        WrapMode w = s.clip.wrapMode;
                        // PingPong wraps like Loop here, restarting from the front, where Unity
                        // plays it backward on every second pass.
                        if (w == WrapMode.Loop || w == WrapMode.PingPong) s.time = to % s.length;
                        else if (w != WrapMode.ClampForever) { s.enabled = false; s.time = 0f; }
                    }
                }
            }
        }
    }

    public partial class Animator : Behaviour
    {
        private readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public string currentState { get; private set; }
        /// <summary>
        /// Only records the state name and the integer values: nothing drives transitions, and
        /// there are no getters, layers or normalized time as Unity's Animator has.
        /// </summary>
        public void Play(string stateName) { currentState = stateName; }
        public void SetInteger(string name, int value) { ints[name] = value; }
    }

    public partial class ParticleSystem : Component
    {
        public float startSize { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
        public bool isPlaying { get; private set; }

        public void Play() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.isPlaying = true; }
        public void Stop() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.isPlaying = false; }
        /// <summary>
        /// Empty because the stub keeps no particles, whereas Unity removes the ones already
        /// emitted.
        /// </summary>
        public void Clear(bool withChildren) { }
    }
}
