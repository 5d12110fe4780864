// Stand-in for VisionPunk's vp_Timer: callbacks run after a delay, optionally repeated, on the simulated clock.
using System.Collections.Generic;
using UnityEngine;

public class vp_Timer : MonoBehaviour
{
    public delegate void Callback();

    /// <summary>
    /// A handle here can only report Active and cancel; vp_Timer's pause, time-left and other
    /// handle members are absent.
    /// </summary>
    public class Handle
    {
        internal Event evt;

        public bool Active
        {
            get { return evt != null && !evt.cancelled; }
        }

        public void Cancel()
        {
            if (evt != null) evt.cancelled = true;
            evt = null;
        }
    }

    internal class Event
    {
        public Callback callback;
        public float due;
        public float interval;
        public int iterations;
        public bool cancelled;
    }

    static List<Event> events = new List<Event>();
    static vp_Timer runner;

    public static void In(float delay, Callback callback, Handle timerHandle = null)
    {
        In(delay, callback, 1, -1f, timerHandle);
    }

    public static void In(float delay, Callback callback, int iterations, Handle timerHandle = null)
    {
        In(delay, callback, iterations, -1f, timerHandle);
    }

    public static void In(float delay, Callback callback, int iterations, float interval, Handle timerHandle = null)
    {
        if (runner == null)
        {
            GameObject go = new GameObject("Timers");
            Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<vp_Timer>();
        }
        Event e = new Event();
        e.callback = callback;
        e.due = Time.time + Mathf.Max(0f, delay);
        e.interval = interval < 0f ? delay : interval;
        e.iterations = iterations;
        if (timerHandle != null)
        {
            timerHandle.Cancel();
            timerHandle.evt = e;
        }
        events.Add(e);
    }

    public static void CancelAll()
    {
        foreach (Event e in events) e.cancelled = true;
    }

    public static void CancelAll(string methodName)
    {
        foreach (Event e in events)
            if (e.callback.Method.Name == methodName) e.cancelled = true;
    }

    public static bool Contains(string methodName)
    {
        return events.Exists(e => !e.cancelled && e.callback.Method.Name == methodName);
    }

    void Update()
    {
        foreach (Event e in events.ToArray())
        {
            if (e.cancelled || Time.time < e.due) continue;
            if (e.iterations != 1)
            {
                if (e.iterations > 0) e.iterations--;
                e.due += Mathf.Max(e.interval, 0.0001f);
            }
            else e.cancelled = true;
            e.callback();
        }
        events.RemoveAll(e => e.cancelled);
    }
}
