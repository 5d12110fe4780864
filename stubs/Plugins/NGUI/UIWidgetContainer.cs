// Stand-in for NGUI's UIWidgetContainer (here carrying the event delegates, fired from OnClick/OnPress/OnDrag messages), UIToggle and UIInput.
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ClickDelegate();
    public delegate void GuideDelegate();

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;
    public ClickDelegate clickDelegate;
    public bool NotNotifyClickStatic;

    public T FindInChild<T>(string path) where T : Component
    {
        return NGUITools.FindInChild<T>(gameObject, path);
    }

    public GameObject FindChild(string path)
    {
        return NGUITools.FindChild(gameObject, path);
    }

    protected virtual void OnClick()
    {
        if (onClick != null) onClick(gameObject);
        if (clickDelegate != null) clickDelegate();
        if (!NotNotifyClickStatic && UICamera.UIGlobalClickHandler != null) UICamera.UIGlobalClickHandler(gameObject);
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (onPress != null) onPress(gameObject, isPressed);
    }

    protected virtual void OnDrag(Vector2 delta)
    {
        if (onDrag != null) onDrag(gameObject, delta);
    }
}

public class UIToggle : UIWidgetContainer
{
    public delegate void OnStateChange(bool state);

    static List<UIToggle> list = new List<UIToggle>();
    public static UIToggle current;

    public int group;
    public bool startsActive;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public OnStateChange onStateChange;

    bool mIsActive = true;
    bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) startsActive = value;
            else if (group == 0 || value || optionCanBeNone) Set(value);
        }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    void Start()
    {
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    protected override void OnClick()
    {
        if (enabled) value = !value;
        base.OnClick();
    }

    void Set(bool state)
    {
        if (!mStarted)
        {
            mIsActive = state;
            startsActive = state;
            return;
        }
        if (mIsActive == state) return;
        if (group != 0 && state)
        {
            foreach (UIToggle tog in list.ToArray())
                if (tog != this && tog.group == group) tog.Set(false);
        }
        // Only the flag and the listeners change here: no active sprite is shown or hidden and no
        // animation plays, as NGUI's toggle does.
        mIsActive = state;
        UIToggle prev = current;
        current = this;
        EventDelegate.Execute(onChange);
        if (onStateChange != null) onStateChange(state);
        current = prev;
    }

    public override string ToString()
    {
        return value.ToString();
    }
}

public class UIInput : MonoBehaviour
{
    UILabel mLabel;
    public int characterLimit;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public string mValue = "";
    public string mDefaultText;

    public string value
    {
        get { return mValue; }
        set
        {
            value = value ?? "";
            // Only the character limit is applied, and null becomes an empty string; NGUI's input
            // also applies its validation type and can save the value to player prefs.
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            if (mValue == value) return;
            mValue = value;
            UpdateLabel();
            EventDelegate.Execute(onChange);
        }
    }

    public string text
    {
        get { return value; }
        set { this.value = value; }
    }

    /// <summary>The label that shows the text: as set, or else the first one under the input.</summary>
    public UILabel label
    {
        get { if (mLabel == null) mLabel = GetComponentInChildren<UILabel>(true); return mLabel; }
        set { mLabel = value; }
    }

    public string defaultText
    {
        get
        {
            if (mDefaultText == null && label != null) mDefaultText = label.text;
            return mDefaultText;
        }
        set
        {
            mDefaultText = value;
            UpdateLabel();
        }
    }

    void Start()
    {
        UpdateLabel();
    }

    void OnInput(string input)
    {
        value = input;
    }

    void UpdateLabel()
    {
        if (label != null) label.text = mValue == "" ? defaultText : mValue;
    }

    public override string ToString()
    {
        return mValue;
    }
}
