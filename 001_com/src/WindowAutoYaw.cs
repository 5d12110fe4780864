/*
 * Turns the window about its vertical axis every frame according to where it sits across the UI
 * camera's viewport, and restores the unrotated pose when disabled.
 */
using UnityEngine;

/// <summary>
/// Turns the window automatically as you move the mouse around.
/// </summary>

[AddComponentMenu("NGUI/Examples/Window Auto-Yaw")]
public class WindowAutoYaw : MonoBehaviour
{
	public int updateOrder = 0;
	public Camera uiCamera;
	public float yawAmount = 20f;

	Transform mTrans;

	void OnDisable ()
	{
        mTrans.localRotation = Quaternion.identity;
	}

	void OnEnable ()
	{
		if (uiCamera == null)
		{
			uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		}
		mTrans = transform;
	}

	void Update ()
	{
		if (uiCamera != null)
		{
			Vector3 pos = uiCamera.WorldToViewportPoint(mTrans.position);
			// Viewport x from 0 to 1 maps to a yaw of -yawAmount to +yawAmount, so a window at the
			// centre (0.5) gets no yaw.
			mTrans.localRotation = Quaternion.Euler(0f, (pos.x * 2f - 1f) * yawAmount, 0f);
		}
	}
}
