// Stand-in for NGUI's panels and layout: UIPanel (clip region), UIRoot, UIScrollView, UIDragScrollView, SpringPanel, UICenterOnChild, UIGrid and UITable.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
    public float mAlpha = 1f;
    public int depth;
    public Vector4 baseClipRegion;
    public Vector2 clipOffset;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public Vector4 clipRange
    {
        get { return baseClipRegion; }
        set { baseClipRegion = value; }
    }

    /// <summary>
    /// Here a base region of zero or negative width counts as unclipped and gives the screen size
    /// in pixels, moved only by clipOffset; NGUI decides this by the panel's clipping mode.
    /// </summary>
    public Vector4 finalClipRegion
    {
        get
        {
            if (baseClipRegion.z <= 0f) return new Vector4(clipOffset.x, clipOffset.y, Screen.width, Screen.height);
            return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w);
        }
    }

    public float height
    {
        get { return finalClipRegion.w; }
    }

    public Vector3[] worldCorners
    {
        get
        {
            Vector4 cr = finalClipRegion;
            float x0 = cr.x - 0.5f * cr.z;
            float y0 = cr.y - 0.5f * cr.w;
            float x1 = x0 + cr.z;
            float y1 = y0 + cr.w;
            Transform t = transform;
            return new Vector3[]
            {
                t.TransformPoint(new Vector3(x0, y0)),
                t.TransformPoint(new Vector3(x0, y1)),
                t.TransformPoint(new Vector3(x1, y1)),
                t.TransformPoint(new Vector3(x1, y0)),
            };
        }
    }
}

/// <summary>
/// Empty here, while NGUI's UIRoot scales its UI with the screen.
/// </summary>
public class UIRoot : MonoBehaviour
{
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
        Custom,
    }

    public delegate void OnDragNotification();
    public delegate void OnDragProcess(Vector3 delta);

    public Movement movement = Movement.Horizontal;
    public float momentumAmount = 35f;
    public Vector3 currentMomentum = Vector3.zero;
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;
    public OnDragNotification onDragFinished;
    public OnDragProcess onDragProcess;

    public UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }

    /// <summary>
    /// Custom never allows movement in this stub, which has no customMovement axes like NGUI's.
    /// </summary>
    public bool canMoveHorizontally
    {
        get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; }
    }

    public bool canMoveVertically
    {
        get { return movement == Movement.Vertical || movement == Movement.Unrestricted; }
    }

    public void ResetPosition()
    {
        UIPanel p = panel;
        if (p == null || !gameObject.activeInHierarchy) return;
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
        Vector4 cr = p.finalClipRegion;
        Vector3 offset = Vector3.zero;
        if (canMoveHorizontally) offset.x = cr.x - (b.min.x + 0.5f * cr.z);
        if (canMoveVertically) offset.y = cr.y - (b.max.y - 0.5f * cr.w);
        MoveRelative(offset);
    }

    /// <summary>
    /// Unlike NGUI, moving here never updates horizontalScrollBar or verticalScrollBar.
    /// </summary>
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p == null) return;
        Vector2 co = p.clipOffset;
        co.x -= relative.x;
        co.y -= relative.y;
        p.clipOffset = co;
    }

    public void MoveAbsolute(Vector3 absolute)
    {
        Vector3 a = transform.InverseTransformPoint(absolute);
        Vector3 b = transform.InverseTransformPoint(Vector3.zero);
        MoveRelative(a - b);
    }

    public void DisableSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
    }
}

/// <summary>
/// Only keeps a reference here; NGUI's UIDragScrollView forwards presses and drags on its object to
/// that scroll view.
/// </summary>
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    void Update()
    {
        Vector3 before = transform.localPosition;
        // Steps by the scaled Time.deltaTime, so a time scale of zero halts the spring; NGUI's
        // SpringPanel uses RealTime.deltaTime.
        Vector3 after = Vector3.Lerp(before, target, NGUIMath.SpringLerp(strength, Time.deltaTime));
        bool done = (after - target).sqrMagnitude < 0.01f;
        if (done) after = target;
        transform.localPosition = after;
        UIPanel p = GetComponent<UIPanel>();
        if (p != null) p.clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
        if (done)
        {
            enabled = false;
            if (onFinished != null) onFinished();
        }
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = NGUITools.AddMissingComponent<SpringPanel>(go);
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterFinish();

    public float springStrength = 8f;
    public SpringPanel.OnFinished onFinished;
    public OnCenterFinish onCenterFinish;

    UIScrollView mScrollView;
    GameObject mCenteredObject;

    public GameObject centeredObject
    {
        get { return mCenteredObject; }
    }

    void OnEnable()
    {
        Recenter();
    }

    void OnDragFinished()
    {
        if (enabled) Recenter();
    }

    /// <summary>
    /// This stub has no nextPageThreshold as NGUI does: the active child nearest the picking point
    /// is always chosen, however far the drag went.
    /// </summary>
    public void Recenter()
    {
        if (mScrollView == null)
        {
            mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
            if (mScrollView == null) return;
            mScrollView.onDragFinished = OnDragFinished;
        }
        if (mScrollView.panel == null) return;

        Vector3[] corners = mScrollView.panel.worldCorners;
        Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;
        Vector3 pickingPoint = panelCenter - mScrollView.currentMomentum * (mScrollView.momentumAmount * 0.1f);
        mScrollView.currentMomentum = Vector3.zero;

        float min = float.MaxValue;
        Transform closest = null;
        Transform trans = transform;
        for (int i = 0; i < trans.childCount; ++i)
        {
            Transform t = trans.GetChild(i);
            if (!t.gameObject.activeInHierarchy) continue;
            float sqrDist = (t.position - pickingPoint).sqrMagnitude;
            if (sqrDist < min)
            {
                min = sqrDist;
                closest = t;
            }
        }
        CenterOn(closest, panelCenter);
    }

    void CenterOn(Transform target, Vector3 panelCenter)
    {
        if (target == null || mScrollView == null || mScrollView.panel == null)
        {
            mCenteredObject = null;
            return;
        }
        Transform panelTrans = mScrollView.panel.cachedTransform;
        mCenteredObject = target.gameObject;
        Vector3 localOffset = panelTrans.InverseTransformPoint(target.position) - panelTrans.InverseTransformPoint(panelCenter);
        if (!mScrollView.canMoveHorizontally) localOffset.x = 0f;
        if (!mScrollView.canMoveVertically) localOffset.y = 0f;
        localOffset.z = 0f;
        SpringPanel.Begin(mScrollView.panel.cachedGameObject, panelTrans.localPosition - localOffset, springStrength).onFinished = onFinished;
        if (onCenterFinish != null) onCenterFinish();
    }

    public void CenterOn(Transform target)
    {
        if (mScrollView == null || mScrollView.panel == null) Recenter();
        if (mScrollView == null || mScrollView.panel == null) return;
        Vector3[] corners = mScrollView.panel.worldCorners;
        CenterOn(target, (corners[2] + corners[0]) * 0.5f);
    }
}

public class UIGrid : UIWidgetContainer
{
    public delegate void OnReposition();

    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool sorted;
    public bool hideInactive = true;
    public OnReposition onReposition;

    bool mStarted;
    bool mReposition;

    void Start()
    {
        mStarted = true;
        Reposition();
    }

    void Update()
    {
        if (mReposition) Reposition();
    }

    public void Reposition()
    {
        if (!mStarted)
        {
            mReposition = true;
            return;
        }
        mReposition = false;
        List<Transform> list = new List<Transform>();
        Transform myTrans = transform;
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

        int x = 0;
        int y = 0;
        foreach (Transform t in list)
        {
            float depth = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal ?
                new Vector3(cellWidth * x, -cellHeight * y, depth) :
                new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
        if (onReposition != null) onReposition();
    }
}

/// <summary>
/// Empty here: NGUI's UITable lays its children out in columns, and this one moves nothing.
/// </summary>
public class UITable : UIWidgetContainer
{
}
