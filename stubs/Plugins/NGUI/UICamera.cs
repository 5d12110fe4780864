// Stand-in for NGUI's UICamera and the small NGUI scripts beside it (UIFollowTarget, SpinWithMouse, NGUIJoystick): the touch state and what follows it.
using UnityEngine;

/// <summary>
/// Unlike NGUI's UICamera, this one casts no rays and sends no events, so hoveredObject, and with
/// it isOverUI, changes only when code sets it.
/// </summary>
public class UICamera : MonoBehaviour
{
    public enum ClickNotification
    {
        None,
        Always,
        BasedOnDelta,
    }

    public class MouseOrTouch
    {
        public Vector2 totalDelta;
        public ClickNotification clickNotification = ClickNotification.Always;
    }

    public delegate void VoidDelegate(GameObject go);

    public static VoidDelegate UIGlobalClickHandler;
    public static MouseOrTouch currentTouch = new MouseOrTouch();
    public static GameObject hoveredObject;

    public static bool isOverUI
    {
        get { return hoveredObject != null; }
    }
}

public class UIFollowTarget : MonoBehaviour
{
    public delegate void UpdateHandler(UIFollowTarget target);

    public Transform target;
    public Camera gameCamera;
    public Camera uiCamera;
    public UpdateHandler handler;

    public void Update()
    {
        if (target == null) return;
        if (gameCamera == null) gameCamera = NGUITools.FindCameraForLayer(target.gameObject.layer);
        if (uiCamera == null) uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        if (gameCamera == null || uiCamera == null) return;
        Vector3 pos = gameCamera.WorldToViewportPoint(target.position);
        transform.position = uiCamera.ViewportToWorldPoint(pos);
        pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.FloorToInt(pos.x), Mathf.FloorToInt(pos.y), 0f);
        if (handler != null) handler(this);
    }
}

public class SpinWithMouse : MonoBehaviour
{
    public Transform target;
    public float speed = 1f;

    void OnDrag(Vector2 delta)
    {
        Transform t = target != null ? target : transform;
        t.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * t.localRotation;
    }
}

public class NGUIJoystick : MonoBehaviour
{
    public static bool IsPressed;

    void OnPress(bool pressed)
    {
        IsPressed = pressed;
    }
}
