// Stand-in for the HOTween plug-in (Holoville): tweens of a target's properties and sequences of them, run each frame on the simulated clock.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    public class TweenDelegate
    {
        public delegate void TweenCallback();
    }

    public interface IHOTweenComponent
    {
    }

    public abstract class ABSTweenComponent : IHOTweenComponent
    {
        internal TweenDelegate.TweenCallback onComplete;
        internal bool isPaused;
        internal bool isComplete;
        float elapsed;

        internal abstract float fullDuration { get; }

        internal abstract void Goto(float time);

        internal void Step(float dt)
        {
            if (isPaused || isComplete) return;
            elapsed += dt;
            Goto(elapsed);
        }

        protected void CheckComplete(float time)
        {
            if (isComplete || time < fullDuration) return;
            isComplete = true;
            if (onComplete != null) onComplete();
        }
    }

    public class Tweener : ABSTweenComponent
    {
        object target;
        float delay;
        float duration;
        List<KeyValuePair<string, object>> props;
        MemberInfo[] members;
        Vector3[] from;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            delay = parms.delay;
            props = parms.props;
            onComplete = parms.onComplete;
        }

        internal override float fullDuration
        {
            get { return delay + duration; }
        }

        internal override void Goto(float time)
        {
            if (time < delay && from == null) return;
            if (from == null)
            {
                members = new MemberInfo[props.Count];
                from = new Vector3[props.Count];
                for (int i = 0; i < props.Count; i++)
                {
                    System.Type t = target.GetType();
                    members[i] = (MemberInfo)t.GetProperty(props[i].Key) ?? t.GetField(props[i].Key);
                    from[i] = (Vector3)Get(members[i]);
                }
            }
            float p = duration > 0f ? Mathf.Clamp01((time - delay) / duration) : 1f;
            // Every tween eases out along 1-(1-p)^4 here, because this stub's TweenParms takes no
            // ease type, unlike HOTween's; at p 0.5 the value has gone 0.9375 of the way.
            float e = 1f - (1f - p) * (1f - p) * (1f - p) * (1f - p);
            for (int i = 0; i < props.Count; i++)
            {
                // Only Vector3 end values work in this stub, and any other type fails this cast,
                // whereas HOTween also tweens floats, colours, quaternions and other types.
                Vector3 to = (Vector3)props[i].Value;
                Set(members[i], from[i] + (to - from[i]) * e);
            }
            CheckComplete(time);
        }

        object Get(MemberInfo m)
        {
            PropertyInfo p = m as PropertyInfo;
            return p != null ? p.GetValue(target, null) : ((FieldInfo)m).GetValue(target);
        }

        void Set(MemberInfo m, object value)
        {
            PropertyInfo p = m as PropertyInfo;
            if (p != null) p.SetValue(target, value, null);
            else ((FieldInfo)m).SetValue(target, value);
        }
    }

    public class Sequence : ABSTweenComponent
    {
        int loops;
        LoopType loopType;
        float passDuration;
        List<KeyValuePair<float, ABSTweenComponent>> items = new List<KeyValuePair<float, ABSTweenComponent>>();

        public Sequence(SequenceParms parms)
        {
            loops = parms.loops;
            loopType = parms.loopType;
            isPaused = true;
            HOTween.Add(this);
        }

        internal override float fullDuration
        {
            get { return loops < 0 ? float.MaxValue : passDuration * loops; }
        }

        public float Append(IHOTweenComponent twMember)
        {
            ABSTweenComponent tw = (ABSTweenComponent)twMember;
            HOTween.tweens.Remove(tw);
            items.Add(new KeyValuePair<float, ABSTweenComponent>(passDuration, tw));
            passDuration += tw.fullDuration;
            return passDuration;
        }

        public void Play()
        {
            isPaused = false;
        }

        internal override void Goto(float time)
        {
            bool done = time >= fullDuration;
            int pass = done ? loops - 1 : (passDuration > 0f ? (int)(time / passDuration) : 0);
            float local = done ? passDuration : time - pass * passDuration;
            // YoyoInverse runs as Yoyo here and Incremental as Restart, whereas in HOTween
            // YoyoInverse also inverts the ease on the way back and Incremental keeps adding to
            // the values each loop.
            if (pass % 2 == 1 && (loopType == LoopType.Yoyo || loopType == LoopType.YoyoInverse)) local = passDuration - local;
            foreach (KeyValuePair<float, ABSTweenComponent> item in items)
                if (local >= item.Key) item.Value.Goto(local - item.Key);
            CheckComplete(time);
        }
    }

    public class TweenParms
    {
        internal List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal float delay;
        internal TweenDelegate.TweenCallback onComplete;

        public TweenParms Prop(string p_propName, object p_endVal)
        {
            props.Add(new KeyValuePair<string, object>(p_propName, p_endVal));
            return this;
        }

        public TweenParms Delay(float p_delay)
        {
            delay = p_delay;
            return this;
        }

        public TweenParms OnComplete(TweenDelegate.TweenCallback p_function)
        {
            onComplete = p_function;
            return this;
        }
    }

    public class SequenceParms
    {
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;

        public SequenceParms Loops(int p_loops, LoopType p_loopType)
        {
            loops = p_loops;
            loopType = p_loopType;
            return this;
        }
    }

    public class HOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            foreach (ABSTweenComponent tw in HOTween.tweens.ToArray())
            {
                tw.Step(Time.deltaTime);
                if (tw.isComplete) HOTween.tweens.Remove(tw);
            }
            if (HOTween.renameInstance) gameObject.name = "HOTween : " + HOTween.tweens.Count;
        }
    }

    public static class HOTween
    {
        internal static List<ABSTweenComponent> tweens = new List<ABSTweenComponent>();
        internal static bool renameInstance;
        static GameObject instance;

        /// <summary>
        /// p_allowOverwriteManager is ignored here, so two tweens of the same property both keep
        /// writing it; HOTween's overwrite manager would stop the earlier one.
        /// </summary>
        public static void Init(bool p_permanentInstance, bool p_renameInstanceToCountTweens, bool p_allowOverwriteManager)
        {
            if (instance != null) return;
            renameInstance = p_renameInstanceToCountTweens;
            instance = new GameObject("HOTween");
            instance.AddComponent<HOTweenComponent>();
            if (p_permanentInstance) Object.DontDestroyOnLoad(instance);
        }

        public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
        {
            Tweener tw = new Tweener(p_target, p_duration, p_parms);
            Add(tw);
            return tw;
        }

        internal static void Add(ABSTweenComponent tw)
        {
            if (instance == null) Init(false, false, false);
            tweens.Add(tw);
        }
    }
}
