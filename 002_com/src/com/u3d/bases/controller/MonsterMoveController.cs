/*
 * Monster move controller. It takes floating, dropping and dashing from MoveControllerBase and
 * overrides MoveAtTheStatuBegin with an empty body, so a status beginning moves nothing.
 */
using com.game.vo;
using ProtoBuf;
using com.net;
using Cfg.vo;
using com.game.module.scene;
using com.game.manager;
using UnityEngine;
using com.game;
using com.game.basic;
using com.game.consts;
using com.game.module.app;
using Cfg;
using com.game.module.map;
using com.game.module.user;
using com.game.module.effect;
using com.game.module.main;
using com.game.data;
using com.game.map;
using com.umeng;
using com.game.module.task;

namespace com.u3d.bases.controller{
	public class MonsterMoveController : MoveControllerBase {

		public override void MoveAtTheStatuBegin(int statuType){
			
		}
	}
}
