/*
 * A reward icon grows to twice its scale in about 0.2 s. It then shrinks toward 0.3 while gliding
 * to a point 0.7 units above the player, mapped into UI space. Once within about 0.32 units of
 * that point, it destroys itself.
 */
using System.Collections;
using com.game;
using com.game.module.map;
using UnityEngine;
using com.game.module.test;

/**
 * 战斗获得经验值和礼包
 */
public class DropGoodsFlyActionController : MonoBehaviour {
	
    IEnumerator Start() 
   	{
		Vector3 scale = transform.localScale;
		float sc = 0.0f;
		do
		{
			// The scale factor rises 2 per 0.2 s, starting at zero, until it reaches 2.
			sc += 2.0f * Time.deltaTime / 0.2f;
			transform.localScale = scale * sc;
	 		yield return 0;
		}
		while(sc < 2.0f);
		
		transform.localScale = scale * 2.0f;
		
		sc = 2.0f;
		
		Vector3 mePoint = Vector3.zero;
		Vector3 v;
		do
		{
			do
			{
				if (sc > 0.3)
				{
					sc -= 1.7f * Time.deltaTime / 0.5f;
					transform.localScale = scale * sc;
				}
				// The target is found again every frame, so the icon follows a moving player.
				mePoint = MapControl.Instance.MyCamera.UiCamera.ViewportToWorldPoint (MapControl.Instance.MyCamera.MainCamera.WorldToViewportPoint(AppMap.Instance.me.GoBase.transform.position + new Vector3(0.0f, 0.7f, 0.0f)));	
				transform.position = Vector3.Lerp(transform.position, mePoint, Time.deltaTime * 10.0f);
				yield return 0;
			}
			while(sc > 0.3);//正在向me飞	
			
			// Once the shrinking is done, the inner loop runs one step per outer pass. The check
			// then ends the flight when the squared distance is at most 0.1.
			v = transform.position - mePoint;
		}
		while(v.sqrMagnitude > 0.1);

		Destroy (gameObject);
	}
	
	/// <summary>
	/// Disabling the icon, for example with its parent, destroys it rather than leaving it
	/// half-flown.
	/// </summary>
	void OnDisable()
	{
		Destroy (gameObject);
	}
}
