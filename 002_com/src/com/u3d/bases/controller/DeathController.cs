/*
 * Caches the character's role data once at start, then calls the death check every frame. The
 * check is an empty virtual method that overriding classes can fill in.
 */
using com.game.consts;
using com.game.manager;
using com.game.Public.Hud;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;
using UnityEngine;
using com.game.sound;
using Com.Game.Module.Buff;

namespace com.u3d.bases.controller
{
	/// <summary>
	/// 仙剑传奇死亡控制器。
	/// </summary>
	public class DeathController:MonoBehaviour
	{
		public ActionControler MeController = null;
		
		//当前角色vo
		protected BaseRoleVo MeBaseRoleVo = null;
		
		void Start () 
		{
			// MeController must be assigned before Start runs; otherwise this line throws.
			MeBaseRoleVo = MeController.Me.GetVo () as BaseRoleVo;
	    }
		
		
		void Update () 
		{
			CheckDeath ();
	    }
		

		
		//检查角色是否死亡
		protected virtual void CheckDeath()
		{
		}
		
		

	}
}
