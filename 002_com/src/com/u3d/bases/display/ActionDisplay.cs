/*
 * Gives a fighting character its overhead NGUI views and its per-character controllers.
 * InitSpeakView and InitHealthView find the label and slider inside the view objects passed in,
 * then leave those views hidden. AddScript builds the controller graph on a game object: one
 * ActionControler holding skill, attack and hit controllers that each point back to it, plus an
 * animation-event controller on GoCloth that shares the same SkillController.
 */
using com.u3d.bases.display.character;
using com.u3d.bases.debug;
using com.u3d.bases.display.controler;
using com.u3d.bases.controller;
using Com.Game.Module.Role;
using com.game.vo;
using com.game.module.effect;
using com.game;
using com.game.module.map;
using com.game.manager;
using UnityEngine;

namespace com.u3d.bases.display
{
    public abstract class ActionDisplay : BaseDisplay
    {
        public BoxCollider BoxCollider;

        protected UISlider _healthSlider;

        protected UIFollowTarget _healthFollowTarget;

        public vp_Timer.Handle handler = new vp_Timer.Handle();

        public GameObject _speakGameObject;

        public UILabel SpeakLabel;

        protected ActionDisplay()
        {
        }

        /// <summary>
        /// 初始化喊话视图
        /// </summary>
        public void InitSpeakView(GameObject speakView)
        {
            _speakGameObject = speakView;
            // The label is found among the view's children by the name "msg" before the view is
            // deactivated, so the reference stays usable while the bubble is hidden.
            SpeakLabel = NGUITools.FindInChild<UILabel>(speakView, "msg");
            speakView.SetActive(false);
        }

        /// <summary>
        /// 头顶血条藏匿
        /// </summary>
        public void HpViewHide()
        {
            if (_healthSlider != null)
            {
                // Hides the slider's parent, which is the whole bar and not just the fill. Does
                // nothing if InitHealthView has not set the slider yet.
                _healthSlider.transform.parent.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 初始化头顶血条视图
        /// </summary>
        public virtual void InitHealthView(GameObject healthView)
        {
            _healthSlider = NGUITools.FindInChild<UISlider>(healthView, "health");
            if (Type == EntityType.MONSTER_TRUMP)
            {
                TrumpVo vo = Vo as TrumpVo;
                if (vo != null)
                    _healthSlider.value = (float)vo.CurHp / (float)vo.Hp;
            }
            else if (Type == EntityType.MONSTER)
            {
                BaseRoleVo vo = Vo as BaseRoleVo;
                if (vo != null)
                    _healthSlider.value = (float)vo.CurHp / (float)vo.Hp;
            }
            healthView.SetActive(false);
        }

        protected override void AddScript(GameObject go)
        {
            // Returning early when an ActionControler is already attached stops a second call from
            // stacking duplicate controllers on the same object.
            if (go.GetComponent<ActionControler>() != null)
                return;

            Controller = go.AddComponent<ActionControler>();
            Controller.Me = this;
            // Controller is assigned first because the skill controller's MeController points at
            // it. Init runs only after that back-reference is set.
            Controller.SkillController = go.AddComponent<SkillController>();
            Controller.SkillController.MeController = Controller as ActionControler;
            Controller.SkillController.Init();
            //设置攻击器
            AttackControllerBase attack = go.AddComponent<AttackControllerBase>();
            attack.MeController = Controller as ActionControler;


            Controller.AttackController = attack;
            //设置被打器
            BeAttackedControllerBase beAttacked = go.AddComponent<BeAttackedControllerBase>();
            beAttacked.meController = Controller as ActionControler;
            Controller.BeAttackedController = beAttacked;

            // Reuses an ActionEventController already on GoCloth if there is one, so GoCloth must
            // be set before this runs. It shares the skill controller built above.
            Controller.ActionEventController = GoCloth.GetComponent<ActionEventController>() ?? GoCloth.AddComponent<ActionEventController>();
            Controller.ActionEventController.SkillController = Controller.SkillController;
        }

        public virtual SkillSynType GetSkillSynType()
        {
            // Player is the default, and subclasses can override this virtual method to report
            // another type.
            return SkillSynType.Player;
        }

    }
}
