/*
 * Shows a child named "hightlight" (or "light" if that is absent) only while the object is
 * pressed, using the OnPress messages NGUI sends.
 */
using UnityEngine;

public class HightLightControl : MonoBehaviour 
{
	private string spriteName;
	private GameObject hightLight;
	void Awake()
	{
		Transform trans = this.transform.FindChild("hightlight");
		if (trans == null)
		{
			trans = this.transform.FindChild("light");
		}
		hightLight = trans.gameObject;
		if(hightLight)
			hightLight.SetActive(false);
	}
	
	
	void OnPress(bool isPress)
	{
		if (hightLight) 
		{
			if (isPress)
				hightLight.SetActive (true);
			else
				hightLight.SetActive (false);

		}
	}
}
