/*
 * A MonoBehaviour with a public skill controller field and three public handlers for damage
 * checks, effects and camera scaling; each handler has an empty body, so any call returns at once
 * with no effect.
 */
using Com.Game.Module.SystemSetting;
using com.game.Public.Message;
using com.game.consts;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using UnityEngine;
using com.game.module.battle;

namespace com.u3d.bases.controller
{
	public class AnimationEventEmptyController : MonoBehaviour
	{
		public SkillController skillController = null;
		
		private Transform thisTransform;
		
		public void checkDamanage()
		{
		}

        public void showEffect()
        {
        }

        public void ScaleCamera()
        {
        }
	}
}
