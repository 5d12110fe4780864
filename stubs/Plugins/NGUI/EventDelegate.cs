// Stand-in for NGUI's EventDelegate: a callback list entry that NGUI widgets run on their events.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    public bool oneShot;
    Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public bool isValid
    {
        get { return mCallback != null; }
    }

    public bool Execute()
    {
        if (mCallback == null) return false;
        mCallback();
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            // A null entry is removed here, where NGUI's own Execute skips it and leaves it in the
            // list.
            if (del == null)
            {
                list.RemoveAt(i);
                continue;
            }
            del.Execute();
            if (i >= list.Count) break;
            if (list[i] != del) continue;
            if (del.oneShot)
            {
                list.RemoveAt(i);
                continue;
            }
            ++i;
        }
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        if (list == null) return false;
        foreach (EventDelegate del in list)
            if (del != null && del.isValid) return true;
        return false;
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        // A null list gives null silently, where NGUI also logs a warning.
        if (list == null) return null;
        foreach (EventDelegate del in list)
            if (del != null && del.mCallback == callback) return del;
        EventDelegate ed = new EventDelegate(callback);
        ed.oneShot = oneShot;
        list.Add(ed);
        return ed;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        list.Clear();
        return Add(list, callback);
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null || ev == null) return;
        foreach (EventDelegate del in list)
            if (del != null && del.mCallback == ev.mCallback) return;
        list.Add(ev);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        // Every matching entry is removed, where NGUI removes only the first.
        return list.RemoveAll(del => del != null && del.mCallback == callback) > 0;
    }
}
