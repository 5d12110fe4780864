// Stand-in for the iTween plug-in: MoveTo and RotateTo animate a GameObject's transform on the simulated clock and then call oncomplete.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutCubic,
        easeOutExpo,
    }

    bool rotate;
    Vector3 from;
    Vector3 to;
    float time = 1f;
    float elapsed;
    EaseType easeType = EaseType.easeOutExpo;
    object oncomplete;

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, false);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, true);
    }

    static void Launch(GameObject target, Hashtable args, bool rotate)
    {
        Hashtable a = new Hashtable();
        foreach (DictionaryEntry e in args) a[((string)e.Key).ToLower()] = e.Value;
        iTween tw = target.AddComponent<iTween>();
        tw.rotate = rotate;
        Transform t = target.transform;
        tw.from = rotate ? t.eulerAngles : t.position;
        object end = a[rotate ? "rotation" : "position"];
        if (end is Transform) tw.to = rotate ? ((Transform)end).eulerAngles : ((Transform)end).position;
        else tw.to = (Vector3)end;
        if (rotate) tw.to = tw.from + new Vector3(Shortest(tw.from.x, tw.to.x), Shortest(tw.from.y, tw.to.y), Shortest(tw.from.z, tw.to.z));
        // Only position or rotation, time, easetype and oncomplete are read; iTween's delay,
        // speed, islocal and oncompletetarget are ignored here, so motion is always in world
        // space.
        if (a.ContainsKey("time")) tw.time = Convert.ToSingle(a["time"]);
        if (a.ContainsKey("easetype")) tw.easeType = a["easetype"] is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)a["easetype"]) : (EaseType)a["easetype"];
        tw.oncomplete = a["oncomplete"];
    }

    static float Shortest(float start, float end)
    {
        float diff = Mathf.Repeat(end - start, 360f);
        return diff > 180f ? diff - 360f : diff;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float p = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        float e = p;
        if (easeType == EaseType.easeOutCubic) e = (p - 1f) * (p - 1f) * (p - 1f) + 1f;
        else if (easeType == EaseType.easeOutExpo) e = p >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * p);
        Vector3 v = from + (to - from) * e;
        if (rotate) transform.eulerAngles = v;
        else transform.position = v;
        if (p < 1f) return;
        Destroy(this);
        if (oncomplete is string) gameObject.SendMessage((string)oncomplete, SendMessageOptions.DontRequireReceiver);
        else if (oncomplete is Action) ((Action)oncomplete)();
    }
}
