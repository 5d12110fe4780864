// Stand-in for NGUI's UIProgressBar, UISlider, UIScrollBar and UIPopupList: they keep their value, fire onChange and show the value on the foreground widget.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    public enum FillDirection
    {
        LeftToRight,
        RightToLeft,
        BottomToTop,
        TopToBottom,
    }

    public delegate void OnDragFinished();

    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    public int numberOfSteps;
    public FillDirection mFill = FillDirection.LeftToRight;
    public UIWidget mFG;
    public UIWidget mBG;
    public float mValue = 1f;
    public OnDragFinished onDragFinished;

    public UIWidget backgroundWidget
    {
        get { return mBG != null ? mBG : GetComponent<UIWidget>(); }
        set { mBG = value; }
    }

    public float value
    {
        get
        {
            if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
            return mValue;
        }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mValue == val) return;
            mValue = val;
            ForceUpdate();
            if (EventDelegate.IsValid(onChange))
            {
                UIProgressBar prev = current;
                current = this;
                EventDelegate.Execute(onChange);
                current = prev;
            }
        }
    }

    public virtual void ForceUpdate()
    {
        if (mFG == null) return;
        bool inverted = mFill == FillDirection.RightToLeft || mFill == FillDirection.TopToBottom;
        bool horizontal = mFill == FillDirection.LeftToRight || mFill == FillDirection.RightToLeft;
        float v = value;
        UIBasicSprite sprite = mFG as UIBasicSprite;
        if (sprite != null && sprite.type == UIBasicSprite.Type.Filled)
        {
            sprite.fillAmount = v;
            sprite.invert = inverted;
        }
        else if (horizontal)
        {
            mFG.drawRegion = inverted ? new Vector4(1f - v, 0f, 1f, 1f) : new Vector4(0f, 0f, v, 1f);
        }
        else
        {
            mFG.drawRegion = inverted ? new Vector4(0f, 1f - v, 1f, 1f) : new Vector4(0f, 0f, 1f, v);
        }
    }
}

public class UISlider : UIProgressBar
{
    public float sliderValue
    {
        get { return value; }
        set { this.value = value; }
    }
}

/// <summary>
/// Unlike NGUI's UIScrollBar, there is no barSize here: the foreground is drawn like a progress bar
/// filled up to the value, not as a handle the value places.
/// </summary>
public class UIScrollBar : UISlider
{
    public float scrollValue
    {
        get { return value; }
        set { this.value = value; }
    }
}

public class UIPopupList : UIWidgetContainer
{
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public string mSelectedItem;

    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value) return;
            mSelectedItem = value;
            if (EventDelegate.IsValid(onChange))
            {
                UIPopupList prev = current;
                current = this;
                EventDelegate.Execute(onChange);
                current = prev;
            }
        }
    }
}
