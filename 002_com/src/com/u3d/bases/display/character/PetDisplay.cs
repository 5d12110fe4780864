/*
 * Builds and drives the in-world display of a TrumpVo-backed companion that follows a master.
 * CreatePet fills the vo's model and asset paths and passes it to SetVo. AddScript, given the
 * display's GameObject, attaches either a bare BaseControler (vo type 403) or a full set of skill,
 * attack, hit, move, AI and talent controllers that all point back at one ActionControler, then
 * binds MyDataUpdate to the vo's updates. MyDataUpdate refreshes the health bar on HP changes and
 * schedules it to hide again, while SpeakWord takes its timing and text from the shared TrumpMode
 * singleton.
 */
using System;
using UnityEngine;
using com.game.data;
using com.u3d.bases.controller;
using com.game;
using com.game.manager;
using com.game.module.effect;
using com.game.utils;
using com.game.vo;
using com.game.module.map;
using com.game.module.hud;
using com.game.module.test;
using com.game.module.Guide;
using com.u3d.bases.display.controler;
using Com.Game.Module.Trump;
using Com.Game.Module.Role;

namespace com.u3d.bases.display.character
{
    /// <summary>
    /// The three target fields below are cleared together by ClearPetTarget; ReturnToMaster clears
    /// only attackPetDisplay.
    /// </summary>
    public class PetDisplay : ActionDisplay
    {
        public ActionDisplay attackMasterDisplay = null;

        public ActionDisplay attackPetDisplay = null;

        public ActionDisplay masterAttackDisplay = null;

        /// <summary>
        /// While true, each HP update in MyDataUpdate schedules HpViewHide two seconds later;
        /// SetHealthNeedHide(false) instead forces the health view on.
        /// </summary>
        private bool needAutoHideHealth = true;
        private int showTime = 4;

        // 上次说城市话的时间
        private float nextCitySpeakTime = 0;

        // 上次被打说话时间
        private float lastHurtSpeakTime = 0;

        // 上次死亡说话时间
        private float lastDeadSpeakTime = 0;

        // 是否正在说话
        private bool speaking;
        private System.Random rand = new System.Random();

        /// <summary>
        /// Set only in AddScript's full-controller branch, so it stays null for a type 403 pet and
        /// talentSkillController can return null.
        /// </summary>
        private TrumpTalentSkillController _talentSkillController;
        public PetDisplay()
            : base()
        {
        }

        /// <summary>
        /// 创建一个法宝对象
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        public static PetDisplay CreatePet(TrumpVo vo)
        {
            // A null vo yields null rather than a display, so callers must check the result.
            if (vo == null)
            {
                return null;
            }
            // 403 is the value AddScript tests to attach only a bare BaseControler.
            vo.Type = 403;
            PetDisplay pet = new PetDisplay();
            // The config model id becomes the folder name in both asset paths; for example model
            // 1001 gives Model/Monster/1001/Model/BIP.assetbundle.
            vo.ModelID = vo.SysTrump.model.ToString();
            vo.ClothUrl = "Model/Monster/" + vo.ModelID + "/Model/BIP.assetbundle";
            // The material bundle is named after trump_res, under the same model folder.
            vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + vo.SysTrump.trump_res + ".assetbundle";

            // All path fields are filled before SetVo so the vo is complete when it is handed
            // over.
            pet.SetVo(vo);
            return pet;
        }

        public void ClearPetTarget()
        {
            // Clears all three target references in one chained assignment, then the AI's current
            // target; the cast expects the PetAiController that AddScript's full branch installs.
            masterAttackDisplay = attackPetDisplay = attackMasterDisplay = null;
            (Controller.AiController as PetAiController)._currentTarget = null;
        }

        /// <summary>
        ///  法宝回主人身边
        /// </summary>
        public void ReturnToMaster()
        {
            // A pet at zero HP is left as it is: no state change and no AI call.
            if (this.GetMeVoByType<TrumpVo>().CurHp == 0)
            {
                return;
            }
            // Forces the action controller straight into the idel state before the AI is told to
            // head back.
            Controller.ACTControler.SetImmediately("idel");

            (Controller.AiController as PetAiController).ReturnToMaster();

            // Only the pet-versus-pet target is dropped; attackMasterDisplay and
            // masterAttackDisplay keep their values.
            attackPetDisplay = null;
        }

        protected override string SortingLayer
        {
            get { return "Player"; }
        }

        public TrumpTalentSkillController talentSkillController
        {
            get
            {
                return _talentSkillController;
            }
        }

        /// <summary>
        /// 实现战斗行为接口
        /// </summary>
        /// <param name="go"></param>
        protected override void AddScript(GameObject go)
        {
            // Type 403 gets only a BaseControler and a disabled collider, with no sub-controllers,
            // no vo link and no HP-update subscription.
            if (this.Vo.Type == 403)
            {
                // An existing controller means scripts were already added, so a repeat call
                // returns without adding more.
                if (go.GetComponent<BaseControler>() != null)
                {
                    return;
                }
                Controller = go.AddComponent<BaseControler>();
                Controller.Me = this;
                BoxCollider = GoCloth.GetComponent<BoxCollider>();
                BoxCollider.enabled = false;
                return;
            }

            if (go.GetComponent<ActionControler>() != null)
            {
                return;
            }
            // Each sub-controller below gets MeController set to this same ActionControler and is
            // also registered on it, so they reach each other through Controller.
            Controller = go.AddComponent<ActionControler>();
            Controller.Me = this;
            Controller.SkillController = go.AddComponent<SkillController>();
            Controller.SkillController.MeController = Controller as ActionControler;
            Controller.SkillController.Init();

            PetAttackController attacht = go.AddComponent<PetAttackController>();
            attacht.MeController = Controller as ActionControler;
            Controller.AttackController = attacht;

            BeAttackedControllerBase beAttached = go.AddComponent<BeAttackedControllerBase>();
            beAttached.meController = Controller as ActionControler;
            Controller.BeAttackedController = beAttached;

            // Reuses an ActionEventController already on the cloth object, adding one only if
            // absent, then points it at the skill controller.
            Controller.ActionEventController = (GoCloth.GetComponent<ActionEventController>() != null) ?
                GoCloth.GetComponent<ActionEventController>() : GoCloth.AddComponent<ActionEventController>();
            Controller.ActionEventController.SkillController = Controller.SkillController;

            MoveControllerBase moveController = go.AddComponent<MoveControllerBase>();
            moveController.MeController = Controller as ActionControler;
            Controller.MoveController = moveController;

            PetAiController AIController = go.AddComponent<PetAiController>();
            AIController.MeController = Controller as ActionControler;
            Controller.AiController = AIController;

            // AddMissingComponent, unlike the AddComponent calls above, keeps a talent controller
            // that is already present.
            _talentSkillController = go.AddMissingComponent<TrumpTalentSkillController>();
            _talentSkillController.MeController = Controller as ActionControler;
            Controller.trumpSkillController = _talentSkillController;

            BoxCollider = GoCloth.GetComponent<BoxCollider>();
            BoxCollider.enabled = false;

            SetStandClothGoPosition();

            // Links the vo back to its controller and subscribes MyDataUpdate so that HP changes
            // refresh the bar.
            TrumpVo v1 = this.Vo as TrumpVo;
            v1.Controller = Controller as com.u3d.bases.display.controler.ActionControler;
            v1.DataUpdatedHandler += MyDataUpdate;
            this.GetMeVoByType<TrumpVo>().Controller = Controller as com.u3d.bases.display.controler.ActionControler;
        }

        public override void InitHealthView(GameObject healthView)
        {
            base.InitHealthView(healthView);
            // The bar gets the gwxt_1 sprite only when this pet's master is the local player;
            // other pets keep what the base init set.
            if (MeVo.instance.Id == this.GetMeVoByType<TrumpVo>().MasterVo.Id)
                SetGoHealthStyle(1);
        }

        /// <summary>
        /// Style 0 picks gwxt and 1 picks gwxt_1; any other value leaves the sprite unchanged, and
        /// nothing happens without a slider or its foreground sprite.
        /// </summary>
        public void SetGoHealthStyle(byte style = 0)
        {
            if (this._healthSlider == null)
                return;
            UISprite fore = NGUITools.FindInChild<UISprite>(this._healthSlider.gameObject, "foreground");
            if (fore == null)
                return;
            switch (style)
            {
                case 0:
                    fore.spriteName = "gwxt";
                    break;
                case 1 :
                    fore.spriteName = "gwxt_1";
                    break;
            }
        }

        /// <summary>
        /// Passing false shows the health view at once and stops MyDataUpdate from scheduling
        /// HpViewHide; true only re-enables the auto-hide.
        /// </summary>
        public void SetHealthNeedHide(bool boo)
        {
            needAutoHideHealth = boo;
            if(!needAutoHideHealth)
                Controller.GoHealth.SetActive(true);
        }

        /// <summary>
        /// Reacts only to HP updates. The bar is shown unless the vo is hidden or NoBeFind is set.
        /// For display Type 402 the slider becomes CurHp/Hp, e.g. 30/120 gives 0.25, and at 0 HP
        /// the bar's parent is hidden and the method returns; other types only toggle visibility.
        /// </summary>
        private void MyDataUpdate(int code)
        {
            if (code == BaseRoleVo.DATA_HP_UPDATE)
            {
                bool show = !(this.GetMeVoByType<BaseRoleVo>().isHide() || NoBeFind);
                if (this._healthSlider != null)
                {
                    if (Type == 402)
                    {
                        TrumpVo vo1 = Vo as TrumpVo;
                        this._healthSlider.value = (float)vo1.CurHp / (float)vo1.Hp;
                        if (vo1.CurHp == 0)
                        {
                            this._healthSlider.transform.parent.gameObject.SetActive(false);
                            return;
                        }
                    }
                    this._healthSlider.transform.parent.gameObject.SetActive(show);
                    this._healthSlider.gameObject.SetActive(show);
                    if (needAutoHideHealth)
                    {
                        // Each HP update schedules another HpViewHide two seconds later through
                        // vp_Timer.
                        vp_Timer.In(2f, HpViewHide, handler);
                    }
                }
            }
        }

        public void SpeakCityWords()
        {
        }

        public void SpeakWord()
        {
            // No speech without a bubble object, during a story, or on the first guide map.
            if (_speakGameObject == null || MapMode.InStory || Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
                return;

            // nextSpeak is shared through TrumpMode: the first call only arms it at now plus
            // GetPetSayInternal, and later calls speak once it has passed, re-arming first. With
            // an interval of 30 armed at time 100, nothing is said before 130.
            if (Singleton<TrumpMode>.Instance.nextSpeak == 0)
            {
                Singleton<TrumpMode>.Instance.nextSpeak = Time.time + Singleton<TrumpMode>.Instance.GetPetSayInternal();
            }
            else if (Singleton<TrumpMode>.Instance.nextSpeak <= Time.time)
            {
                Singleton<TrumpMode>.Instance.nextSpeak = Time.time + Singleton<TrumpMode>.Instance.GetPetSayInternal();
                string val = Singleton<TrumpMode>.Instance.GetPetSay();
                // A null or empty line still uses up the slot, since nextSpeak was already
                // advanced.
                if (val != null && val.Length > 0)
                {
                    // The bubble is activated and UIFollowTarget.Update is called directly so it
                    // is placed at once; RemoveWord hides it after 4 seconds.
                    _speakGameObject.SetActive(true);
                    (_speakGameObject.GetComponent<UIFollowTarget>()).Update();
                    SpeakLabel.text = val;
                    vp_Timer.In(4, RemoveWord);
                }
            }
        }

        public void SpeakBossAppearWords()
        {
        }

        public void SpeakBossDeadWords()
        {
        }

        public void SpeakDeadWords()
        {
        }

        public void SpeakBadHurtWords()
        {
        }

        /// <summary>
        /// Hides the bubble only if it still exists.
        /// </summary>
        private void RemoveWord()
        {
            speaking = false;
            if (_speakGameObject != null)
                _speakGameObject.SetActive(false);
        }

        public BaseRoleVo GetVo()
        {
            return Vo as BaseRoleVo;
        }

        /// <summary>
        /// Effects tied to the skill controller are cleared before base disposal; without a
        /// controller only base.Dispose runs.
        /// </summary>
        public override void Dispose()
        {
            if (Controller != null)
            {
                EffectMgr.Instance.Clear(Controller.SkillController);
            }
            base.Dispose();
        }

        /// <summary>
        /// Plays effect 999 following GoBase at its origin; nothing happens while GoBase is null.
        /// </summary>
        public void ShowReliveEffect()
        {
            if (GoBase != null)
                EffectMgr.Instance.CreateMainFollowEffect("999", GoBase, Vector3.zero, true);
        }

		/// <summary>
		/// Reports the Pet kind to the skill system.
		/// </summary>
		public override SkillSynType GetSkillSynType()
		{
			return SkillSynType.Pet;
		}
    }
}
