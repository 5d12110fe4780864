/*
 * Keeps the camera at a fixed world offset from a target transform, moving it every frame without
 * changing its rotation.
 */
using UnityEngine;

public class CameraFollwoModel : MonoBehaviour
{
	public Transform target;
	private Vector3 position;
	private Vector3 delta;

	private void Start()
	{
		this.position = base.transform.localPosition;

		if (this.target)
		{
			this.delta = this.target.position - base.transform.position;
		}
	}
	public void setTarget(Transform target)
	{
		this.target = target;
		base.transform.localPosition = new Vector3(0, 0, -3.593668f);
		base.transform.localEulerAngles = new Vector3(20.15945f, 0, 0);
		// The offset is measured after the local pose is reset, so every new target is viewed from
		// that same preset pose.
		this.delta = this.target.position - base.transform.position;
		base.transform.position = target.position - delta;
	}

	private void Update()
	{
		if (this.target)
		{
			base.transform.position = target.position - delta;
		}
	}
}
