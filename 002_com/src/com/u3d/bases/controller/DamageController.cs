/*
 * A MonoBehaviour whose Start and Update callbacks are empty, so it holds no state and does
 * nothing per frame.
 */
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using UnityEngine;
using com.u3d.bases.display.controler;

namespace com.u3d.bases.controller
{
	/// <summary>
	/// 显示伤害.
	/// </summary>
	public class DamageController:MonoBehaviour
	{
		void Start() 
		{
	    }
	    
		
		void Update() 
		{
	    }
	}
}
