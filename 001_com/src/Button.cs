/*
 * Defines a button whose visual press feedback depends on its ButtonType, plus a variant that
 * counts down before it can be pressed. Awake routes the base press event through ButtonOnPrees,
 * finds the child highlight, label and background sprites by name, and applies the resting look
 * for the type. Each press first runs the effect for the type and then forwards the event to the
 * public onPress delegate. isEnabled ties the collider's enabled flag to greyed label and
 * background colors. SetHighLightState reads isEnabled, so a disabled button always shows its
 * highlight.
 */
using UnityEngine;

internal class NGUIColorConst
{
    /// <summary>
    /// Fixed label colors, given as 0..255 channel values divided down to Unity's 0..1 range.
    /// </summary>
    public static readonly Color Common = new Color(244f / 255, 221f / 255, 189f / 255, 1);
    public static readonly Color Yellow = new Color(255f / 255, 219f / 255, 73f / 255, 1);
    public static readonly Color Gray = new Color(175f / 255, 175f / 255, 175f / 255, 1);
}

public class Button : UIWidgetContainer
{
    /// <summary>
    /// Hides the base event, so subscribers get the press only after the button's own effect has
    /// run.
    /// </summary>
    public new UIWidgetContainer.BoolDelegate onPress;

    protected GameObject mGo;
    protected Transform mTrans;

    public GameObject cachedGameObject
    {
        get
        {
            if (mGo == null) mGo = gameObject;
            return mGo;
        }
    }
    public Transform cachedTransform
    {
        get
        {
            if (mTrans == null) mTrans = transform;
            return mTrans;
        }
    }

    /// <summary>
    /// Serialized but hidden in the inspector; change it through buttonType so that the resting
    /// look is applied again.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    private ButtonType mButtonType = ButtonType.Toggle;

    public ButtonType buttonType
    {
        get
        {
            return mButtonType;
        }
        set
        {
            if (value != buttonType)
            {
                mButtonType = value;
                // Applies the resting look for the new type; assigning the current type does
                // nothing.
                InitOnPress();
            }
        }
    }

    public enum ButtonType
    {
        None,
        Toggle,
        ToggleBlack,
        HoldHighlight,
        TweenScale,
        Drag, rankColor, OnlyShow, NeedSubMenu, AlwaysClick, Simple, Confirm
    }

    [HideInInspector]
    public UISprite highLight = null;

    [HideInInspector]
    public UILabel label = null;

    [HideInInspector]
    public UISprite background = null;

    private void Awake()
    {
        // Takes over the base delegate, so assigning base.onPress anywhere else would replace
        // ButtonOnPrees and skip the type effects.
        base.onPress = ButtonOnPrees;
        InitView();
        InitOnPress();
    }

    public void InitView()
    {
        if (background == null)
        {
            background = this.FindInChild<UISprite>("background");
        }

        if (highLight == null)
        {
            highLight = this.FindInChild<UISprite>("highlight");
        }

        // Second lookup accepts a child named "hightlight" when no "highlight" child exists.
        if (highLight == null)
        {
            highLight = this.FindInChild<UISprite>("hightlight");
        }

        if (label == null)
        {
            label = this.FindInChild<UILabel>("label");
        }

        if (label != null)
        {
            label.color = DefLabelColor;
        }

        if (background != null)
        {
            // Remembers the background's designed color, so enabling the button restores that
            // color and not plain white.
            DefBackColor = background.color;
        }
    }

    private void ButtonOnPrees(GameObject go, bool state)
    {
        if (buttonType == ButtonType.Toggle)
        {
            TogglePress(go, state);
        }
        if (buttonType == ButtonType.ToggleBlack)
        {
            ToggleBlackPress(go, state);
        }
        else if (buttonType == ButtonType.HoldHighlight)
        {
            HoldPress(go, state);
        }
        else if (buttonType == ButtonType.TweenScale)
        {
            TweenScaleHandle(go, state);
        }

        if (onPress != null)
            onPress(go, state);
    }

    private void InitOnPress()
    {
        if (buttonType == ButtonType.None)
            return;
        if (buttonType == ButtonType.Toggle)
        {
            SetHighLightState(false);
        }
        if (buttonType == ButtonType.ToggleBlack)
        {
            SetHighLightState(false);

            if (label != null)
            {
                label.color = Color.white;
                label.effectColor = Color.black;
            }
        }
    }

    private static readonly Color ColorGray = new Color(1, 1, 1, 0.65f);
    private static readonly Color DefLabelColor = Color.white;
    private Color DefBackColor = Color.white;

    public bool isEnabled
    {
        get
        {
            // The button counts as enabled only when a collider exists and that collider is
            // enabled; with no collider it reports disabled.
            Collider col = collider;
            return col && col.enabled;
        }
        set
        {
            if (label != null)
            {
                label.color = value ? DefLabelColor : ColorGray;
            }
            if (background != null)
            {
                background.color = value ? DefBackColor : ColorGray;
            }
            if (highLight != null)
            {
                // The highlight also serves as the disabled overlay: it is shown while disabled
                // and hidden while enabled.
                NGUITools.SetActive(highLight, !value);
            }
            Collider col = collider;
            if (!col)
                return;
            if (col.enabled != value)
            {
                col.enabled = value;
            }
        }
    }

    private void TogglePress(GameObject go, bool isPress)
    {
        if (highLight != null)
        {
            SetHighLightState(isPress);
        }
    }

    public void SetHighLightState(bool isPress)
    {
        if (highLight != null)
        {
            // The highlight shows while pressed or while disabled, so releasing a disabled button
            // leaves it visible.
            highLight.gameObject.SetActive(!isEnabled || isPress);
        }

        if (label != null)
        {
            label.color = isPress ? NGUIColorConst.Gray : DefLabelColor;
        }
    }

    private void ToggleBlackPress(GameObject go, bool isPress)
    {
        if (highLight != null)
        {
            SetHighLightState(isPress);
        }

        if (label != null)
        {
            if (!isPress)
            {
                label.color = Color.white;
                label.effectColor = Color.black;
            }
            else
            {
                label.color = Color.black;
                label.effectColor = Color.white;
            }
        }
    }

    private void HoldPress(GameObject go, bool isPress)
    {
        // Only the press turns the highlight on; the release never turns it off, so it stays lit.
        if (isPress)
        {
            SetHighLightState(isPress);
        }
    }

    private void TweenScaleHandle(GameObject go, bool isPress)
    {
        // Shrinks the button to 90% in x and y over 0.15 seconds on press, and tweens it back to
        // full size on release.
        TweenScale tweenScale = TweenScale.Begin(go, 0.15f, isPress ? new Vector3(0.9f, 0.9f, 1f) : Vector3.one);
        tweenScale.delay = 0.0f;
    }
}


public class ButtonDelay : Button
{
    /// <summary>
    /// Seconds of countdown shown after the label text, for example "OK(3)", "OK(2)", "OK(1)" and
    /// then plain "OK"; the button stays disabled from Start until the count ends.
    /// </summary>
    public uint delayNum = 3;

    private float lasttime;
    bool isDelay;

    private string initLabel;

    private void Start()
    {
        isEnabled = false;
        lasttime = Time.time;
        initLabel = label.text;

        label.text = initLabel + "(" + delayNum.ToString() + ")";
    }

    void Update()
    {
        if (!isDelay)
        {
            // Ticks once for each second elapsed since the last tick. When the count reaches zero,
            // the label is restored, the button is enabled and the countdown stops for good.
            if (Time.time > lasttime + 1f)
            {
                lasttime = Time.time;

                if (delayNum > 0) --delayNum;

                label.text = initLabel + "(" + delayNum.ToString() + ")";
                if (delayNum <= 0)
                {
                    label.text = initLabel;

                    isEnabled = true;

                    isDelay = true;
                }
            }
        }
    }
}
