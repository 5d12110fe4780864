/*
 * Runs a follower that may not use skills. When it starts, the stored follow duration is turned
 * into an end time. Each update, once that time has passed, the player manager is asked to remove
 * the follow link between this follower and its master.
 */
using com.u3d.bases.display.controler;
using com.game.vo;
using UnityEngine;
using com.game.module.map;

namespace com.u3d.bases.controller
{
	/// <summary>
	/// 剑侍人AI模式。
	/// </summary>
	public class FollowAIController:JianShiAiController
	{
		private ulong _masterId;
		
		public FollowAIController ()
		{
			
		}

		public override void Init () 
		{
			_canUseSkill = false;
			
			// Adding Time.time makes followEndTime an absolute time. Calling Init again would push
			// it forward a second time.
			_mePlayerVo.followEndTime += Time.time;
			
			if(_mePlayerVo.followMasterId == MeVo.instance.Id)
			{
				_masterId = MeVo.instance.Id;
			}else{
				_masterId = _mePlayerVo.followMasterId;
			}	

		}
		
		public override void UpdateOther () 
		{
			// Keeps calling the removal on every update after expiry until the follower is gone.
			if(Time.time >= _mePlayerVo.followEndTime)
			{
				PlayerMgr.instance.removeFollow(_mePlayerVo.Id, _masterId);
			}
		}
	}
}
