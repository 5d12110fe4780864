// Stand-in for NGUI's widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UITexture, UILabel, UIAtlas): they keep what they would draw so the tree can be read back.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }

    public GameObject cachedGameObject
    {
        get { return gameObject; }
    }

    public Transform cachedTransform
    {
        get { return transform; }
    }
}

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    public Color mColor = Color.white;
    public Pivot mPivot = Pivot.Center;
    public int mWidth = 100;
    public int mHeight = 100;
    public int mDepth;
    public bool autoResizeBoxCollider;
    public Vector4 drawRegion = new Vector4(0f, 0f, 1f, 1f);

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set { mPivot = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { SetDimensions(value, mHeight); }
    }

    public int height
    {
        get { return mHeight; }
        set { SetDimensions(mWidth, value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Vector2 localSize
    {
        get { return new Vector2(mWidth, mHeight); }
    }

    public void SetDimensions(int w, int h)
    {
        mWidth = Mathf.Max(w, 2);
        mHeight = Mathf.Max(h, 2);
        if (autoResizeBoxCollider) ResizeCollider();
    }

    public Vector2 pivotOffset
    {
        get { return NGUIMath.GetPivotOffset(mPivot); }
    }

    public Vector3[] localCorners
    {
        get
        {
            float x0 = -pivotOffset.x * mWidth;
            float y0 = -pivotOffset.y * mHeight;
            float x1 = x0 + mWidth;
            float y1 = y0 + mHeight;
            return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
        }
    }

    public Vector3[] worldCorners
    {
        get
        {
            Vector3[] c = localCorners;
            for (int i = 0; i < 4; i++) c[i] = transform.TransformPoint(c[i]);
            return c;
        }
    }

    public void ResizeCollider()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box == null) return;
        Vector3[] c = localCorners;
        box.center = (c[0] + c[2]) * 0.5f;
        box.size = new Vector3(mWidth, mHeight, 0f);
    }

    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
    }
}

public class UIBasicSprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
        Advanced,
    }

    public enum FillDirection
    {
        Horizontal,
        Vertical,
        Radial90,
        Radial180,
        Radial360,
    }

    public Type mType = Type.Simple;
    public FillDirection mFillDirection = FillDirection.Radial360;
    public float mFillAmount = 1f;
    public bool mInvert;

    public Type type
    {
        get { return mType; }
        set { mType = value; }
    }

    public FillDirection fillDirection
    {
        get { return mFillDirection; }
        set { mFillDirection = value; }
    }

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }

    public bool invert
    {
        get { return mInvert; }
        set { mInvert = value; }
    }
}

public class UISprite : UIBasicSprite
{
    public UIAtlas mAtlas;
    public string mSpriteName;
    public UIAtlas normalAtlas;
    public UIAtlas grayAtlas;
    public bool enableGrayAtlas;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        UISpriteData sp = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
        // Sizes the sprite to its atlas entry alone, whereas NGUI also adds the sprite's padding
        // and scales by the atlas pixelSize. A missing atlas or an unknown sprite name leaves the
        // size as it was.
        if (sp != null && mType != Type.Sliced && mType != Type.Tiled) SetDimensions(sp.width, sp.height);
    }

    public override string ToString()
    {
        return "UISprite(" + mSpriteName + ")";
    }
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
}

/// <summary>
/// Holds no glyphs or atlas, unlike NGUI's bitmap font; here it only marks what a label's
/// bitmapFont points to.
/// </summary>
public class UIFont : MonoBehaviour
{
}

public class UILabel : UIWidget
{
    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight,
    }

    public string mText = "";
    public Color mEffectColor = Color.black;
    public int fontSize = 16;
    public int spacingY;
    public int maxLineCount;
    public bool supportEncoding = true;
    public UIFont bitmapFont;
    public Font trueTypeFont;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
    public Overflow overflowMethod = Overflow.ShrinkContent;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { mEffectColor = value; }
    }

    public Object ambigiousFont
    {
        get { return bitmapFont != null ? (Object)bitmapFont : trueTypeFont; }
        set
        {
            bitmapFont = value as UIFont;
            trueTypeFont = value as Font;
        }
    }

    /// <summary>
    /// Only drops lines past maxLineCount, counting by newline: with maxLineCount 2, "a\nb\nc"
    /// gives "a\nb", and 0 or less keeps every line. NGUI's label also wraps the text to the
    /// widget's width and applies overflowMethod; neither happens here.
    /// </summary>
    public string processedText
    {
        get
        {
            string[] lines = mText.Split('\n');
            return maxLineCount <= 0 || lines.Length <= maxLineCount ? mText : string.Join("\n", lines, 0, maxLineCount);
        }
    }

    public override string ToString()
    {
        return mText;
    }
}

public class UISpriteData
{
    public string name;
    public int width;
    public int height;
}

public partial class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        foreach (UISpriteData sp in spriteList)
            if (sp.name == name) return sp;
        return null;
    }
}
