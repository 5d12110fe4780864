/*
 * Plays hit feedback and decides whether a hit stuns the character. The hit effect is skipped on
 * low quality settings, and at most two are shown at once. The stun check rolls against the
 * skill's stun chance. A stun resistance value on the role rises with each stun, and when it is
 * full it grants a short protection window. When a roll succeeds, the controller's stun end time
 * and animation speed are set.
 */
using System;
using Com.Game.Module.SystemSetting;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;
using UnityEngine;
using com.game.module.fight.vo;
using com.game.utils;
using com.game.sound;
using com.game.module.loading;
using com.game.module.test;

namespace com.u3d.bases.controller
{
	public class BeAttackedControllerBase:MonoBehaviour
	{
        public ActionControler meController;

        /// <summary>
        /// Number of hit effects still playing. It goes up when one starts and down in that
        /// effect's completion callback, which keeps the count within the cap below.
        /// </summary>
        private int beAttackedEffectNum = 0;

        private int beAttackedEffectTotalNum = 2;

		void Start() 
		{
	    }

        public virtual void Update()
        {

        }

		public virtual void BeAttacked(ActionVo actionVo)
		{
		}

        public virtual void ShowBeAttackedEffect(ActionVo actionVo)
        {

            // The bad-quality setting always skips hit feedback. The filter setting skips it only
            // while the frame rate is under 25.
            if (SystemSettingMode.Instance.GameQuality == SystemSettingMode.GAME_QUALITY_BAD
                || (SystemSettingMode.Instance.GameQuality == SystemSettingMode.GAME_QUALITY_FILTER && com.game.Main.FPS < 25.0f))
                return;

            meController.Me.StartShowModelBeAttackedEffect();

            // The model flash above still runs when the cap is reached; only the blood effect is
            // limited.
            if (beAttackedEffectNum >= beAttackedEffectTotalNum)
                return;

            beAttackedEffectNum++;

            //正常喷血
            EffectMgr.Instance.ShowBeAttackedEffect(actionVo, meController.Me.GoCloth.transform.position, meController.transform.rotation, 0.55f, delegate()
            {
                // Frees a slot when the effect finishes. If the callback never fires, the slot
                // stays taken.
                this.beAttackedEffectNum--;
            });
        }

        //检测僵直
        public bool CheckHurtStiff(uint skillId, bool isFollow)
        {
            SysSkillBaseVo sysSkill = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
            int stiffPro = sysSkill != null ? sysSkill.stiff_pro : 0;

            if (isFollow)
            {
                // A follow-up hit forces the stun chance to 3000, but a skill missing from the
                // table still returns false below.
                stiffPro = 3000;
            }

            if (sysSkill == null || stiffPro == 0)
            {
                return false;
            }

            BaseRoleVo aVo = meController.GetMeVoByType<BaseRoleVo>();

            // Inside the protection window no hit can stun.
            if (Time.time <= meController.StiffProtectEndTime)
            {
                return false;
            }

            // At 10000 the resistance resets: type 100 goes to 6000 and type 400 to its monster's
            // configured value. A 0.5 s protection window follows. Every successful stun adds 1000
            // to the resistance.
            if (aVo.stiffOpp >= 10000)
            {
                if (aVo.Type == 100)
                {
                    aVo.stiffOpp = 6000;
                }
                else if (aVo.Type == 400)
                {
                    aVo.stiffOpp = (uint)((aVo as MonsterVo).MonsterVO.stiff_opp);
                }

                meController.StiffProtectEndTime = Time.time + 0.5f;

                return false;
            }

            // The stun lands when the random number is at or below the stun chance.
            int randomNum = MathUtils.Random();

            if (randomNum <= stiffPro)
            {
                aVo.stiffOpp += 1000;

                uint stiffTime = 500;

                if (aVo.Type == 400)
                {
                    stiffTime = (uint)((aVo as MonsterVo).MonsterVO.stiff_time);
                }

                // Sets the animation speed so a 500 ms base clip spans the stun time. For example,
                // a stiff_time of 1000 gives speed 0.5 and a stun that ends 1 s later; the default
                // of 500 gives speed 1.0.
                meController.ACTControler.speed = 500.0f / stiffTime ;
                meController.bStiff = true;
                meController.StiffEndTime = Time.time + stiffTime / 1000.0f;

                return true;
            }
            else
            {
                return false;
            }
        }
	}
}
