// Stand-in for NGUI's helpers: NGUITools (with this project's additions such as FindInChild), NGUIText, NGUIMath, BetterList and RealTime.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    public static void SetActive(this Component c, bool state = true)
    {
        if (c != null) c.gameObject.SetActive(state);
    }

    public static bool GetActive(this GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0, imax = t.childCount; i < imax; ++i)
            SetLayer(t.GetChild(i).gameObject, layer);
    }

    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        Attach(parent, go);
        return go;
    }

    public static GameObject AddChild(this GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        Attach(parent, go);
        return go;
    }

    public static T AddChild<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = AddChild(parent);
        go.name = name;
        return go.AddComponent<T>();
    }

    static void Attach(GameObject parent, GameObject go)
    {
        if (go == null || parent == null) return;
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    public static T AddMissingComponent<T>(this GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        return comp;
    }

    public static void RemoveComponent<T>(GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp != null) Object.Destroy(comp);
    }

    public static GameObject FindChild(this GameObject go, string path)
    {
        if (go == null) return null;
        if (string.IsNullOrEmpty(path)) return go;
        Transform t = go.transform.Find(path);
        return t != null ? t.gameObject : null;
    }

    public static GameObject FindChild(this Component c, string path)
    {
        return FindChild(c.gameObject, path);
    }

    public static T FindInChild<T>(this GameObject go, string path = null) where T : Component
    {
        GameObject child = FindChild(go, path);
        return child != null ? child.GetComponent<T>() : null;
    }

    public static T FindInChild<T>(this Component c, string path) where T : Component
    {
        return FindInChild<T>(c.gameObject, path);
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }

    public static List<GameObject> GetChildren(GameObject go)
    {
        List<GameObject> list = new List<GameObject>();
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++) list.Add(t.GetChild(i).gameObject);
        return list;
    }

    public static int GetActiveChildrenCount(GameObject go)
    {
        int count = 0;
        foreach (GameObject child in GetChildren(go))
            if (child.activeSelf) count++;
        return count;
    }

    public static Color ParseColor(string text, int offset)
    {
        return new Color(ParseHex(text, offset), ParseHex(text, offset + 2), ParseHex(text, offset + 4), 1f);
    }

    static float ParseHex(string text, int offset)
    {
        return System.Convert.ToInt32(text.Substring(offset, 2), 16) / 255f;
    }

    public static void SetSpriteGray(UISprite sprite, bool gray)
    {
        if (sprite != null) sprite.enableGrayAtlas = gray;
    }

    public static void SetButtonEnabled(Component button, bool enabled)
    {
        if (button == null) return;
        Collider col = button.GetComponent<Collider>();
        if (col != null) col.enabled = enabled;
        foreach (UISprite sprite in button.GetComponentsInChildren<UISprite>(true)) SetSpriteGray(sprite, !enabled);
    }

    /// <summary>
    /// Returns the first of Camera.allCameras whose culling mask holds the layer; NGUI first tries
    /// its UICamera cameras and Camera.main, so where several cameras match, the one picked can
    /// differ.
    /// </summary>
    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        foreach (Camera cam in Camera.allCameras)
            if ((cam.cullingMask & mask) != 0) return cam;
        return null;
    }
}

public static class NGUIText
{
    public enum Alignment
    {
        Automatic,
        Left,
        Center,
        Right,
        Justified,
    }

    public static int fontSize = 16;

    /// <summary>
    /// Unlike NGUI, which measures the glyphs of the current font, this stub only estimates the
    /// size. Color, [-] and b, i, s, u tags are removed. Each character below code 128 adds
    /// fontSize/2 and any other character adds fontSize. Width is the widest line and height is the
    /// line count times fontSize. With fontSize 16, the lines "Hi!" and "éé" give widths 24 and 32,
    /// so the result is (32, 32).
    /// </summary>
    public static Vector2 CalculatePrintedSize(string text)
    {
        string[] lines = Regex.Replace(text ?? "", @"\[([0-9a-fA-F]{6}|-|/?[bisu])\]", "").Split('\n');
        float width = 0f;
        foreach (string line in lines)
        {
            float w = 0f;
            foreach (char c in line) w += c < 128 ? fontSize * 0.5f : fontSize;
            width = Mathf.Max(width, w);
        }
        return new Vector2(width, lines.Length * fontSize);
    }
}

public static class NGUIMath
{
    public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        int p = (int)pv;
        return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
    }

    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        bool any = false;
        Bounds b = new Bounds(Vector3.zero, Vector3.zero);
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
        {
            foreach (Vector3 c in w.worldCorners)
            {
                Vector3 p = relativeTo.InverseTransformPoint(c);
                if (any) b.Encapsulate(p);
                else b = new Bounds(p, Vector3.zero);
                any = true;
            }
        }
        return b;
    }

    public static float SpringLerp(float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        return 1f - Mathf.Pow(1f - 0.001f * strength, ms);
    }
}

public class BetterList<T>
{
    List<T> items = new List<T>();

    public int size
    {
        get { return items.Count; }
    }

    public T this[int i]
    {
        get { return items[i]; }
        set { items[i] = value; }
    }

    public void Add(T item)
    {
        items.Add(item);
    }

    public void RemoveAt(int index)
    {
        items.RemoveAt(index);
    }

    public void Clear()
    {
        items.Clear();
    }
}

public class RealTime : MonoBehaviour
{
    public static float deltaTime
    {
        get { return Time.unscaledDeltaTime; }
    }
}
