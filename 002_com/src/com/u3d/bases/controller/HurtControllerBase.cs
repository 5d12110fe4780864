/*
 * A MonoBehaviour whose Start and Update callbacks are both empty; it keeps no state and has no
 * effect each frame.
 */
using com.game.Public.Message;
using com.game.vo;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;
using UnityEngine;
using com.game.utils;
using com.game.module.battle;
using com.game.Public.Hud;
using com.game.consts;

namespace com.u3d.bases.controller
{
	public class HurtControllerBase:MonoBehaviour
	{
		void Start() 
		{
	    }
	    
		void Update() 
		{
	    }
	}
}
