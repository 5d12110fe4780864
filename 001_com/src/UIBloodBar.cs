/*
 * Drives a boss health bar that queues incoming health updates and plays them back one at a time.
 * SetValue appends each update to valueList as a (new, previous) pair, with name, percent and
 * level strings added to strList. It also switches the sprites to the layer for the remaining
 * count and marks the bar dirty. Update then calls ForceUpdate, which pops one entry through
 * GetValue, draws the foreground at the previous value and fades a thumb sprite over the lost
 * part. When the fade finishes, ChangeThumbCallBack shrinks the foreground and marks the bar dirty
 * again while entries remain, so the queue drains one animation at a time.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Simple progress bar controller.
/// </summary>

[AddComponentMenu("NGUI/Interaction/NGUI Blood Bar")]
[ExecuteInEditMode]
public class UIBloodBar : UIWidgetContainer
{
    public UILabel nameLabel;
    public UILabel percentLabel;
    public UILabel CountLabel;
    public UILabel LvlLabel;
    /// <summary>
    /// Above 1, value snaps to that many evenly spaced steps; for example, with 5 steps a stored
    /// 0.6 reads back as round(2.4)/4 = 0.5.
    /// </summary>
    public int numberOfSteps = 0;

    public enum FillDirection
    {
        LeftToRight,
        RightToLeft,
        BottomToTop,
        TopToBottom,
    }

    private static readonly Color BossHpColor0 = new Color(100f / 255, 100f / 255, 100f / 255, 1);
    private static readonly Color BossHpColor1 = new Color(52f/255,218f/255,30f/255,1);
    private static readonly Color BossHpColor2 = new Color(52f / 255, 30f / 255, 218f / 255, 1);
    private static readonly Color BossHpColor3 = new Color(192f / 255, 30f / 255, 218f / 255, 1);
    private static readonly Color BossHpColor4 = new Color(216f / 255, 100f / 255, 25f / 255, 1);
    private static readonly Color BossHpColor5 = new Color(141f / 255, 28f / 255, 28f / 255, 1);

    /// <summary>
    /// Queue of fill amounts that GetValue consumes two at a time from the front: the new value
    /// first, then the value to animate from.
    /// </summary>
    private List<float> valueList = new List<float>();
    /// <summary>
    /// Parallel queue consumed three at a time: name, percent text and level text.
    /// </summary>
    private List<string> strList = new List<string>();

    public Transform cachedTransform
    {
        get
        {
            if (mTrans == null) mTrans = transform;
            return mTrans;
        }
    }

    public Camera cachedCamera
    {
        get
        {
            // Found once from the object's layer, then cached.
            if (mCam == null) mCam = NGUITools.FindCameraForLayer(gameObject.layer);
            return mCam;
        }
    }

    /// <summary>
    /// UISprite representing the foreground -- the half that gets fully shown or hidden rather than resized.
    /// </summary>

    public UISprite foregroundWidget
    {
        get
        {
            return mFG;
        }
        set
        {
            if (mFG != value)
            {
                mFG = value;
                // Swapping the sprite marks the bar dirty; the next Update redraws only if an
                // entry is queued.
                mIsDirty = true;
            }
        }
    }

    /// <summary>
    /// UI Widget representing the background that gets resized on both sides.
    /// </summary>
    public UISprite backgroundWidget
    {
        get
        {
            return mBG;
        }
        set
        {
            if (mBG != value)
            {
                mBG = value;
                mIsDirty = true;
            }
        }
    }

    /// <summary>
    /// How the progress bar behaves -- from left to right, right to left, bottom to top, or top to bottom.
    /// </summary>
    public FillDirection fillDirection
    {
        get
        {
            return mFill;
        }
        set
        {
            if (mFill != value)
            {
                mFill = value;
                mIsDirty = true;
                if (!Application.isPlaying) ForceUpdate();
            }
        }
    }

    private TweenAlpha tween;

    public delegate void OnDragFinished();

    public OnDragFinished onDragFinished;

    public UISprite thumb;

    /// <summary>
    /// Public so they can be assigned in the inspector; the foregroundWidget and backgroundWidget
    /// properties wrap them and flag a redraw.
    /// </summary>
    public UISprite mBG;
    public UISprite mFG;

    /// <summary>
    /// Set only while onChange handlers run, so a handler can tell which bar raised the event.
    /// </summary>
    public static UIBloodBar current;

    [HideInInspector]
    [SerializeField]
    protected UIBloodBar.FillDirection mFill;

    protected Transform mTrans;
    protected bool mIsDirty;
    protected Camera mCam;
    protected UISprite mSprite;
    protected float mOffset;
    [HideInInspector]
    [SerializeField]
    protected float mValue = 1f;

    private float mLastValue;
    /// <summary>
    /// The thumb fades to 30% alpha over a quarter second; both setters clamp to 0..1, so the fade
    /// can never last longer than one second.
    /// </summary>
    private float mEndAlpha = 0.3f;
    private float mDuration = 0.25f;

    /// <summary>
    /// Entry count at which SetValue drops the two oldest values and the three oldest strings
    /// before it appends.
    /// </summary>
    public int MaxQueueLength = 6;

    public float lastValue
    {
        get
        {
            return mLastValue;
        }
        set
        {
            float val = Mathf.Clamp01(value);
            mLastValue = val;
        }
    }

    public float value
    {
        get
        {
            if (numberOfSteps > 1)
                return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
            else
                return mValue;
        }
        set
        {
            // Clamps to 0..1 and fires onChange only when the value actually changes; current is
            // set for the duration of the call and cleared afterwards.
            float val = Mathf.Clamp01(value);
            if (mValue != val)
            {
                mValue = val;
                if (EventDelegate.IsValid(onChange))
                {
                    current = this;
                    EventDelegate.Execute(onChange);
                    current = null;
                }
                if (!Application.isPlaying) ForceUpdate();
            }
        }
    }

    public float alpha
    {
        get
        {
            if (mFG != null) return mFG.alpha;
            if (mBG != null) return mBG.alpha;
            return 1f;
        }
        set
        {
            if (mFG != null)
            {
                mFG.alpha = value;
                // A part's collider turns off once its alpha is at or below 0.001, so faded parts
                // stop taking input.
                if (mFG.collider != null) mFG.collider.enabled = mFG.alpha > 0.001f;
            }

            if (mBG != null)
            {
                mBG.alpha = value;
                if (mBG.collider != null) mBG.collider.enabled = mBG.alpha > 0.001f;
            }

            if (thumb != null)
            {
                UIWidget w = thumb.GetComponent<UIWidget>();

                if (w != null)
                {
                    w.alpha = value;
                    if (w.collider != null) w.collider.enabled = w.alpha > 0.001f;
                }
            }
        }
    }

    public List<EventDelegate> onChange = new List<EventDelegate>();

    public float endAlpha
    {
        get
        {
            return mEndAlpha;
        }
        set
        {
            float val = Mathf.Clamp01(value);
            mEndAlpha = val;
        }
    }

    public float duration
    {
        get
        {
            return mDuration;
        }
        set
        {
            float val = Mathf.Clamp01(value);
            mDuration = val;
        }
    }

    public void SetValue(string name, string percent, float currentValue, float lastValue, int leftCount, int lvl)
    {
        int size = valueList.Count / 2;

        if (size >= MaxQueueLength)
        {
            valueList.RemoveAt(0);
            valueList.RemoveAt(0);
            strList.RemoveAt(0);
            strList.RemoveAt(0);
            strList.RemoveAt(0);
        }

        // A rise is queued as two animations: first from lastValue down to 0, then from a full bar
        // down to currentValue; each animation gets its own set of strings.
        if (currentValue > lastValue)
        {
            valueList.Add(0.0f);
            valueList.Add(lastValue);
            valueList.Add(currentValue);
            valueList.Add(1f);

            strList.Add(name);
            strList.Add(percent);
            strList.Add("Lv " + lvl);
        }
        else
        {
            // A drop is one pair: GetValue reads the first element as the new value and the second
            // as the value to animate from.
            valueList.Add(currentValue);
            valueList.Add(lastValue);
        }

        strList.Add(name);
        strList.Add(percent);
        strList.Add("Lv " + lvl);

        CountLabel.text = "x" + leftCount;

        // Shows the hp sprites for the current layer and the layer beneath it. With one layer left
        // the background is hidden, and counts above five leave the sprites unchanged.
        switch (leftCount)
        {
            case 1:
                foregroundWidget.spriteName = "hp1";
                backgroundWidget.enabled = false;
                break;
            case 2:
                foregroundWidget.spriteName = "hp2";
                backgroundWidget.spriteName = "hp1";
                backgroundWidget.enabled = true;
                break;
            case 3:
                foregroundWidget.spriteName = "hp3";
                backgroundWidget.spriteName = "hp2";
                backgroundWidget.enabled = true;
                break;
            case 4:
                foregroundWidget.spriteName = "hp4";
                backgroundWidget.spriteName = "hp3";
                backgroundWidget.enabled = true;
                break;
            case 5:
                foregroundWidget.spriteName = "hp5";
                backgroundWidget.spriteName = "hp4";
                backgroundWidget.enabled = true;
                break;
            default:
                break;
        }

        // Update visual progress
        if (!mIsDirty && !thumb.gameObject.activeSelf)
        {
            mIsDirty = true;
        }
    }

    private void GetValue()
    {
        // Clears the dirty flag; ChangeThumbCallBack sets it again when more entries are waiting.
        mIsDirty = false;
        lastValue = valueList[1];
        // lastValue is set first; the value setter then clamps the new value and may raise
        // onChange.
        value = valueList[0];
        valueList.RemoveAt(0);
        valueList.RemoveAt(0);

        if (nameLabel != null)
            nameLabel.text = strList[0];
        percentLabel.text = strList[1];
        LvlLabel.text = strList[2];

        strList.RemoveAt(0);
        strList.RemoveAt(0);
        strList.RemoveAt(0);
    }

    protected bool isHorizontal
    {
        get
        {
            return mFill == FillDirection.LeftToRight || mFill == FillDirection.RightToLeft;
        }
    }

    protected bool isInverted
    {
        get
        {
            return mFill == FillDirection.RightToLeft || mFill == FillDirection.TopToBottom;
        }
    }

    /// <summary>
    /// Initialize the widget.
    /// </summary>
    protected void Start()
    {
        Upgrade();
        // The thumb's fade reports completion to ChangeThumbCallBack, which moves the queue on.
        tween = NGUITools.AddMissingComponent<TweenAlpha>(thumb.gameObject);
        tween.onFinished.Add(new EventDelegate(ChangeThumbCallBack));

        mSprite = mFG;
        // The thumb stays hidden until there is a loss to show.
        thumb.gameObject.SetActive(false);

        if (Application.isPlaying)
        {
            if (mFG == null)
            {
                // Without a foreground nothing can be drawn, so in play mode the component
                // disables itself.
                enabled = false;
                return;
            }

            if (mBG != null) mBG.autoResizeBoxCollider = true;
            OnStart();
            if (onChange != null)
            {
                current = this;
                EventDelegate.Execute(onChange);
                current = null;
            }
        }
        ForceUpdate();
    }

    protected virtual void Upgrade() { }
    protected virtual void OnStart() { }

    /// <summary>
    /// Force an update of scroll bars depending on the value.
    /// </summary>
    protected void Update()
    {
        if (mIsDirty)
        {
            ForceUpdate();
        }
    }

    /// <summary>
    /// Force-update the state of the progress bar.
    /// </summary>
    public virtual void ForceUpdate()
    {
        // With nothing queued there is nothing to animate, and the bar keeps its last drawn state.
        if (valueList.Count == 0)
            return;

        GetValue();

        if (thumb != null)
        {
            if (mFG != null || mBG != null)
            {
                // NGUI orders the corners bottom-left, top-left, top-right, bottom-right. So the
                // midpoints of the left and right edges bound horizontal travel, and the midpoints
                // of the bottom and top edges bound vertical travel.
                Vector3[] fc = mFG != null ? mFG.worldCorners : mBG.worldCorners;

                if (isHorizontal)
                {
                    Vector3 p0 = Vector3.Lerp(fc[0], fc[1], 0.5f);
                    Vector3 p1 = Vector3.Lerp(fc[2], fc[3], 0.5f);
                    // Places the thumb at the new value along the bar, for example 0.4 of the way
                    // from the left edge; inverted fills measure from the other end.
                    SetThumbPosition(Vector3.Lerp(p0, p1, isInverted ? 1f - value : value));
                }
                else
                {
                    Vector3 p0 = Vector3.Lerp(fc[0], fc[3], 0.5f);
                    Vector3 p1 = Vector3.Lerp(fc[1], fc[2], 0.5f);
                    SetThumbPosition(Vector3.Lerp(p0, p1, isInverted ? 1f - value : value));
                }

                // The foreground still shows the previous value, and the thumb covers the span
                // being lost.
                ChangeForeground(lastValue);

                // The thumb's size is the lost fraction: a drop from 0.7 to 0.4 gives 0.3.
                SetThumbDrawRegion(lastValue - mValue);

                // The fade starts only for a real loss and only when no fade is already showing;
                // alpha is reset to full before fading to endAlpha.
                if ((lastValue - mValue) > 0.0001f && !thumb.gameObject.activeInHierarchy)
                {
                    thumb.gameObject.SetActive(true);
                    thumb.gameObject.GetComponent<TweenAlpha>().value = 1f;

                    TweenAlpha.Begin(thumb.gameObject, duration, endAlpha).method = UITweener.Method.EaseInOut;
                }
                else if (!thumb.gameObject.activeInHierarchy)
                {
                    ChangeThumbCallBack();
                }
            }
        }
    }

    private void ChangeThumbCallBack()
    {
        // After the fade, the foreground drops to the new value.
        ChangeForeground(value);
        thumb.gameObject.SetActive(false);
        thumb.alpha = 1.6f;

        if (valueList.Count != 0)
        {
            // More entries are queued, so the next Update plays the next one.
            mIsDirty = true;
        }
        else
        {
            mIsDirty = false;
        }
    }

    private void ChangeForeground(float value)
    {
        if (mFG != null)
        {
            if (!mFG.gameObject.activeInHierarchy)
                mFG.gameObject.SetActive(true);

            if (isHorizontal)
            {
                if (mSprite != null && mSprite.type == UISprite.Type.Filled)
                {
                    mSprite.fillDirection = UISprite.FillDirection.Horizontal;
                    mSprite.invert = isInverted;
                    // Filled sprites are cut through fillAmount; other sprite types are cropped
                    // through drawRegion, given as left, bottom, right and top in 0..1.
                    mSprite.fillAmount = value;
                }
                else
                {
                    mFG.drawRegion = isInverted ?
                        new Vector4(1f - value, 0f, 1f, 1f) : new Vector4(0f, 0f, value, 1f);
                }
            }
            else
            {
                if (mSprite != null && mSprite.type == UISprite.Type.Filled)
                {
                    mSprite.fillDirection = UISprite.FillDirection.Vertical;
                    mSprite.invert = isInverted;
                    mSprite.fillAmount = value;
                }
                else
                {
                    mFG.drawRegion = isInverted ?
                        new Vector4(0f, 1f - value, 1f, 1f) : new Vector4(0f, 0f, 1f, value);
                }
            }
            // An empty bar hides the foreground object entirely; the next call here activates it
            // again.
            if (value < 0.0001f)
            {
                mFG.gameObject.SetActive(false);
            }
        }
    }

    private void SetThumbDrawRegion(float offset)
    {
        if (isHorizontal)
        {
            if (thumb != null && thumb.type == UISprite.Type.Filled)
            {
                thumb.fillDirection = UISprite.FillDirection.Horizontal;
                thumb.invert = isInverted;
                thumb.fillAmount = offset;
            }
            else
            {
                thumb.drawRegion = isInverted ?
                    new Vector4(1f - offset, 0f, 1f, 1f) : new Vector4(0f, 0f, offset, 1f);
            }
        }
        else
        {
            if (thumb != null && thumb.type == UISprite.Type.Filled)
            {
                thumb.fillDirection = UISprite.FillDirection.Vertical;
                thumb.invert = isInverted;
                thumb.fillAmount = offset;
            }
            else
            {
                thumb.drawRegion = isInverted ?
                    new Vector4(0f, 1f - offset, 1f, 1f) : new Vector4(0f, 0f, 1f, offset);
            }
        }
    }

    protected void SetThumbPosition(Vector3 worldPos)
    {

        // With a parent, the position is converted to local space, rounded to whole units, and z
        // is flattened to 0.
        Transform t = thumb.transform.parent;

        if (t != null)
        {
            worldPos = t.InverseTransformPoint(worldPos);
            worldPos.x = Mathf.Round(worldPos.x);
            worldPos.y = Mathf.Round(worldPos.y);
            worldPos.z = 0f;
            // Writes only when the thumb actually moves, which avoids needless transform changes.
            if (Vector3.Distance(thumb.transform.localPosition, worldPos) > 0.001f)
            {
                thumb.transform.localPosition = worldPos;
            }
        }
        else if (Vector3.Distance(thumb.transform.position, worldPos) > 0.00001f)
        {
            thumb.transform.position = worldPos;
        }
    }
}
