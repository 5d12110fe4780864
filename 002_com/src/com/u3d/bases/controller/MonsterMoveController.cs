/*
 * Monster move controller. It takes floating, dropping and dashing from MoveControllerBase and
 * overrides MoveAtTheStatuBegin with an empty body, so a status beginning moves nothing.
 */
using com.game.vo;
using com.net;
using com.game.manager;
using UnityEngine;
using com.game;
using com.game.consts;
using com.game.module.map;
using com.game.module.effect;
using com.game.module.main;
using com.game.data;

namespace com.u3d.bases.controller{
	public class MonsterMoveController : MoveControllerBase {

		public override void MoveAtTheStatuBegin(int statuType){
			
		}
	}
}
