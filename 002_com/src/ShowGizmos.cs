/*
 * Draws a small green sphere gizmo at the object's position in the editor.
 */
using UnityEngine;

public class ShowGizmos : MonoBehaviour {
	
	// Use this for initialization
	void Start () {	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawSphere(transform.position,0.05f);
	}
}
