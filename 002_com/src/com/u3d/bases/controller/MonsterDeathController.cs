/*
 * Monster death controller. It takes all behaviour from DeathController and adds only a private
 * speechPlaying flag, which starts false.
 */
using com.game.vo;
using UnityEngine;
using com.game.module.fight;
using com.game.module.fight.vo;
using com.game.manager;
using com.game.consts;
using com.game;
using com.net;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;
using com.u3d.bases.debug;
using com.game.data;

namespace com.u3d.bases.controller
{
	public class MonsterDeathController : DeathController
	{	
		private bool speechPlaying = false;

	}
}
