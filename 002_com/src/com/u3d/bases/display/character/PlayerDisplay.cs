/*
 * Displays a player character and owns the companion displays that follow it: a list of PetDisplay
 * objects rebuilt from the PlayerVo's lingBaoList, and one GuardDisplay. AddScript wires a
 * PlayerControler with its skill, top-skill, move, attack, hit, death and AI parts and subscribes
 * MyDataUpdate to the vo, which refreshes the health bar and handles codes 50001 and 50002 by
 * rebuilding or re-showing the guard. Pets are created through AppMap and finished in
 * PetLoadCallBack, which scales them, adds name, speech and health HUD items and re-sends the
 * summon notice. Title and love-name widgets and a blood-sucking weapon effect are managed here
 * too.
 */
using System;
using com.game.data;
using System.Collections.Generic;
using com.game.vo;
using UnityEngine;
using com.game.module.effect;
using com.game.module.hud;
using com.game;
using com.game.manager;
using com.game.consts;
using com.game.utils;
using com.game.module.map;
using com.game.module.GuardSprite;
using com.game.module.test;
using com.u3d.bases.display.controler;
using com.u3d.bases.controller;
using Com.Game;
using Com.Game.Module.SystemSetting;
using com.game.module.Guide;
using Com.Game.Module.Trump;
using Com.Game.Module.Role;
using Com.Game.Utils;

namespace com.u3d.bases.display.character
{
    /// <summary>
    /// Holds one player's pets and guard; every path that removes a pet or the guard calls its
    /// Dispose first.
    /// </summary>
    public class PlayerDisplay : ActionDisplay
    {
        private GameObject _titleGameObj;
		/// <summary>
		/// Within this class it is only reset to null, in Dispose.
		/// </summary>
		public PetDisplay ChangeBodyPet;
		/// <summary>
		/// Filled by ResetPet in lingBaoList order; DisposePet and DisposePets dispose each entry
		/// before taking it out.
		/// </summary>
		public List<PetDisplay> PetList=new List<PetDisplay>();
        /// <summary>
        /// Set by ResetGuardDisplay and nulled by DisposeGuard; null whenever no guard is shown.
        /// </summary>
        public GuardDisplay guardDisplay;
        protected override string SortingLayer
        {
            get { return "Player"; }
        }

		/// <summary>
		/// Returns the first pet in the list, or null when the list is empty.
		/// </summary>
		public PetDisplay StroyPetDisplay {
			get {
				if(PetList.Count>0){
					return PetList[0];
				}
				return null;
			}
		}

        /// <summary>
        /// True only for a non-null PetDisplay that is in this player's list; any other
        /// ActionDisplay gives false.
        /// </summary>
        public bool ContainsPet(ActionDisplay pet)
        {
            if (pet == null)
            {
                return false;
            }
            if (pet is PetDisplay == false)
            {
                return false;
            }
			int index = PetList.IndexOf(pet as PetDisplay);
			return index != -1;
        }

        /// <summary>
        /// Toggles the AiController component of each pet that has a controller; null pets and pets
        /// without one are skipped.
        /// </summary>
        public void SetPetAIEnabled(bool value)
        {
			foreach(PetDisplay tpi in PetList){
				if (tpi != null&&tpi.Controller!=null)
				{
					tpi.Controller.AiController.enabled = value;
				}
			}
        }

		/// <summary>
		/// Linear search by vo Id, returning the first match or null.
		/// </summary>
		public PetDisplay GetPetDisplay(uint id){
			foreach(PetDisplay tpi in PetList){
				if(tpi.GetVo().Id==id){
					return tpi;
				}
			}
			return null;
		}

		/// <summary>
		/// True when there are no pets or every pet's CurHp is 0 or below; a single living pet
		/// makes it false. The loop does not stop early.
		/// </summary>
		public bool CheckPetsDeath(){
			if(PetList.Count==0){
				return true;
			}
			bool result=true;
			foreach(PetDisplay d in PetList){
				if(d.GetMeVoByType<TrumpVo>().CurHp>0){
					result=false;
				}
			}
			return result;
		}

        /// <summary>
        /// 重新设置法宝模型
        /// </summary>
        public void ResetAllPet(Transform target = null)
        {
            // Does nothing until the player has a controller.
            if (Controller == null)
                return;
            // All current pets are disposed first, then one is rebuilt per lingBaoList entry with
            // its Buffer cleared.
            DisposePets();
			List<TrumpVo> trumpList=this.GetMeVoByType<PlayerVo>().lingBaoList;
			for(int i=0,len=trumpList.Count;i<len;++i){
				TrumpVo tVO=trumpList[i];
                tVO.Buffer.Clear();
				ResetPet(tVO,target);
			}
			// With an empty list no pet is made, so the summon notice is sent directly to still
			// report the state.
			if (trumpList.Count == 0){
                NotifyPetSummon();
            }
        }

		/// <summary>
		/// A pet whose vo Id equals vo.pTrump.id is disposed before the new one is made, so calling
		/// twice for one vo leaves one pet. target defaults to this player's GoBase; a null vo
		/// creates nothing and only sends the summon notice.
		/// </summary>
		public void ResetPet(TrumpVo vo, Transform target = null){
			if (vo != null)
				DisposePet(vo.pTrump.id);
            if (vo != null)
            {
				if(target==null){
					target = GoBase.transform;
				}
				// In an IsZiFuFight map the pet spawns at a random offset: Range between 4 and -4
				// times 0.62225395 is at most about 2.49 on each axis. Elsewhere it sits at x
				// minus 1 and z plus 1; vo.Y holds the world z.
				if(AppMap.Instance.mapParser.IsZiFuFight){
					vo.X = target.position.x +(UnityEngine.Random.Range(4f,-4f))*0.62225395f;
					vo.Y = target.position.z +(UnityEngine.Random.Range(4f,-4f))*0.62225395f;
				}
				else{
	                vo.X = target.position.x - 1f;
	                vo.Y = target.position.z + 1f;
				}
                // PetLoadCallBack receives the created display when its model load calls back, and
                // MasterDisplay links the pet to this player.
                vo.ModelLoadCallBack = PetLoadCallBack;
                vo.MasterDisplay = this;
				PetList.Add(AppMap.Instance.CreatePet(vo));
			}
			else{
				NotifyPetSummon();
			}
        }

		/// <summary>
		/// Pets are disposed from last to first before the list is emptied; a null or empty list is
		/// left untouched.
		/// </summary>
		public void DisposePets(){
			if(PetList!=null&&PetList.Count>0){
				int i=PetList.Count;
				while(--i>-1){
					PetList[i].Dispose();
				}
				PetList.Clear();
			}
		}

		/// <summary>
		/// Searches from the end and removes only the first match found there, disposing it first;
		/// an unknown id changes nothing.
		/// </summary>
		public void DisposePet(uint id){
			if(PetList!=null&&PetList.Count>0){
				int i=PetList.Count;
				while(--i>-1){
					PetDisplay tDisplay=PetList[i];
					if(tDisplay.GetVo().Id==id){
						tDisplay.Dispose();
						PetList.RemoveAt(i);
						return;
					}
				}
			}
		}

        /// <summary>
        /// Only the local player's display raises DataMyPetSummon on MeVo; for other players this
        /// does nothing.
        /// </summary>
        public void NotifyPetSummon()
        {
            if (Vo == MeVo.instance)
                MeVo.instance.DataUpdate(MeVo.DataMyPetSummon);
        }

        /// <summary>
        /// 法宝加装载回调
        /// </summary>
        /// <param name="temp"></param>
        private void PetLoadCallBack(BaseDisplay temp)
        {
            // model_radio is a percentage, so 150 scales the pet to 1.5 on every axis; the pet
            // also copies this player's facing.
            TrumpVo tpi = (TrumpVo) temp.GetVo();
            float scale = tpi.SysTrump.model_radio / 100.0f;
            temp.GoBase.transform.localScale = new Vector3(scale, scale, scale);
            temp.GoBase.transform.rotation = GoBase.transform.rotation;

            PetDisplay display = temp as PetDisplay;
            BoxCollider boxClider = display.BoxCollider;
            // In NeedSyn maps a name anchor is placed 0.2 above the collider top, (center.y +
            // size.y/2) times the cloth's y scale; e.g. center 1, size 2, scale 1.5 gives 3.2.
            if (AppMap.Instance.mapParser.NeedSyn)
            {
                GameObject name = NGUITools.AddChild(temp.Controller.gameObject);
                float posHight = (boxClider.center.y + boxClider.size.y / 2.0f) * temp.GoCloth.transform.localScale.y;
                name.name = "name";
                Transform nameTransform = name.transform;
                nameTransform.localPosition = new Vector3(0, posHight + 0.2f, 0);

                // The label is the graded pet name, a line break, then the owner's name in
                // sub-script brackets, given a distinct colour for the local player's own pet and
                // white otherwise.
                string petName = TrumpLogic.GetGradeDes(tpi.pTrump.quality, tpi.Name)+"\n";
                string ownerName = "[sub][" + tpi.MasterVo.Name + "][/sub]";
                if (tpi.MasterVo.Id == MeVo.instance.Id)
                {
                    ownerName = string.Format("[03cc04]{0}[-]", ownerName);
                }
                else
                {
                    ownerName = string.Format("[FFFFFF]{0}[-]", ownerName);
                }
                GameObject petNameGobj = HudView.Instance.AddItem(petName+ ownerName, nameTransform, HudView.Type.Pet, 18);
                GameObject goHeadInfo = HudView.Instance.AddHeadInfo(nameTransform);
                temp.Controller.GoName = petNameGobj;
            }

            // When the setting hides other players and this player is neither the local one nor a
            // machine, the pet is hidden: in a city map the whole GoBase and its name label,
            // elsewhere only the cloth.
            if (AppMap.Instance.me != this && Singleton<SystemSettingMode>.Instance.HidePlayerInMap && !GetMeVoByType<PlayerVo>().isMachine)
            {
                if (com.game.module.map.MapControl.isCityMap)   //在城市地图
                {
                    temp.GoBase.SetActive(false);
                    if (temp.Controller.GoName != null)
                    {
                        temp.Controller.SetGoNameVisible(false);
                    }
                }
                else
                {
                    temp.GoCloth.SetActive(false);
                }
            }

            //生成宠物血条
            GameObject pivot = NGUITools.AddChild(display.Controller.gameObject);
            // Computed like the name anchor, but lifted 0.3 instead of 0.2.
            float posY = (boxClider.center.y + boxClider.size.y / 2.0f) * display.GoCloth.transform.localScale.y;//npc脚下掉到地下了所以加0.3米
            pivot.transform.localPosition = new Vector3(0, posY + 0.3f, 0);
            pivot.name = "pivot";
            // Speech and health HUD items are added only when the controller is an
            // ActionControler; a type 403 pet with a bare BaseControler gets neither.
            ActionControler con = display.Controller as ActionControler;
            if (con != null)
            {
                GameObject msg = HudView.Instance.AddItem("msg", pivot.transform, HudView.Type.Pet, 18);
                con.GoBossMsg = msg;
                display.InitSpeakView(msg);

                // A health bar is added for other players' pets outside map type 1, or for every
                // pet in an IsZiFuFight map; there it stays visible, elsewhere it auto-hides.
                if ((AppMap.Instance.mapParser.MapVo.type != 1 && tpi.MasterVo.Id != MeVo.instance.Id) || AppMap.Instance.mapParser.IsZiFuFight)
                {
                    GameObject healthView = HudView.Instance.AddItem("health", pivot.transform, HudView.Type.Pet, 18);
                    display.InitHealthView(healthView);
                    con.GoHealth = healthView;
                    display.SetHealthNeedHide(!AppMap.Instance.mapParser.IsZiFuFight);
                }
            }

			// A pet loaded at 0 HP or less goes to MapControl's death handling; a living pet of
			// the local MeDisplay plays the relive effect.
			if (tpi.CurHp <= 0) {
                Singleton<MapControl>.Instance.DoPetDeath(display);
			}

			if(this is MeDisplay&&tpi.CurHp>0){
				display.ShowReliveEffect();
			}

            // Every loaded pet re-sends the summon notice.
            NotifyPetSummon();
        }

        public void ReloadTrumpGoName()
        {
			if(AppMap.Instance.mapParser.MapVo.type==1){
            }
        }

        /// <summary>
        /// 重置守护显示
        /// </summary>
        public void ResetGuardDisplay()
        {
            // The old guard is always disposed first, so each early return below leaves no guard.
            DisposeGuard();

            //结婚场景不显示守护
            if (AppMap.Instance.mapParser.IsMarryMap||AppMap.Instance.mapParser.IsZiFuFight)
                return;

            // In map type 1 every player gets a guard; elsewhere only the local player's own
            // display does.
            if (AppMap.Instance.mapParser.MapVo.type != 1 && this != AppMap.Instance.me)       //非主城地图及角色自己都不显示
            {
                return;
            }

            GuardVo vo = this.GetMeVoByType<PlayerVo>().guardVO;
            if (vo != null)
            {
                // The guard spawns at the player's position with x minus 1 and z plus 1, matching
                // the non-random pet offset.
                Vector3 target = GoBase.transform.position;
                vo.X = target.x - 1f;
                vo.Y = target.z + 1f;
                vo.MasterDisplay = this;
                // On load the guard is shown at half scale, visible per
                // GuardSpriteMode.isShowGuard, with its cloth hidden under the same
                // hide-other-players rule used for pets.
                vo.ModelLoadCallBack = delegate(BaseDisplay e)
                {
                    e.GoBase.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    e.GoBase.SetActive(Singleton<GuardSpriteMode>.Instance.isShowGuard);
                    if (AppMap.Instance.me != this && Singleton<SystemSettingMode>.Instance.HidePlayerInMap && !GetMeVoByType<PlayerVo>().isMachine && e.GoCloth != null)
                    {
                        e.GoCloth.SetActive(false);
                    }
                };
                guardDisplay = AppMap.Instance.CreateGuard(vo);
            }
        }

        public void DisposeGuard()
        {
            if (guardDisplay != null)
            {
                guardDisplay.Dispose();
                // Nulling the field after Dispose makes a second call do nothing.
                guardDisplay = null;
            }
        }

        /// <summary>
        /// HP updates do nothing in map type 8. Otherwise the slider becomes CurHp/Hp, e.g. 450/600
        /// gives 0.75; at 0 or below the bar's parent is hidden and visibility is not reapplied.
        /// Code 50001 rebuilds the guard and 50002 reapplies its visibility setting.
        /// </summary>
        protected void MyDataUpdate(int code)
        {
            if (code == BaseRoleVo.DATA_HP_UPDATE)
            {
                if (CheckHealthHide())
                    return;

                bool show = !(this.GetMeVoByType<BaseRoleVo>().isHide() || NoBeFind);
                if (this._healthSlider != null)
                {
                    PlayerVo vo1 = Vo as PlayerVo;
                    this._healthSlider.value = (float)this.GetMeVoByType<PlayerVo>().CurHp/(float)this.GetMeVoByType<PlayerVo>().Hp;
                    if(vo1.CurHp <= 0)
                    {
                        this._healthSlider.transform.parent.gameObject.SetActive(false);
                        return;
                    }
                    this._healthSlider.transform.parent.gameObject.SetActive(show);
                    this._healthSlider.gameObject.SetActive(show);
                }
            }
            else if (code == 50001)
            {
                ResetGuardDisplay();
            }
            else if (code == 50002)
            {
                if (guardDisplay != null && guardDisplay.GoBase != null)
                    guardDisplay.GoBase.SetActive(Singleton<GuardSpriteMode>.Instance.isShowGuard);
            }
        }

        public void HpViewShow()
        {
            // Shows the bar's parent only outside map type 1 and when the map NeedSyn is set;
            // nothing here hides it again.
            if (this._healthSlider != null && AppMap.Instance.mapParser.MapVo.type != 1 && AppMap.Instance.mapParser.NeedSyn)
            {
                this._healthSlider.transform.parent.gameObject.SetActive(true);
            }
        }

        protected override void AddScript(GameObject go)
        {
            // An existing PlayerControler means scripts were already added, so a repeat call adds
            // nothing.
            if (go.GetComponent<PlayerControler>() != null)
            {
                return;
            }
            Controller = go.AddComponent<PlayerControler>();
            Controller.Me = this;
            Controller.SkillController = go.AddComponent<SkillController>();
            Controller.SkillController.MeController = Controller as PlayerControler;
            Controller.SkillController.Init();
			// The top skill controller needs baseControler and Me assigned before Init.
			Controller.topSkillController = go.AddComponent<TopSkillController>();
			Controller.topSkillController.baseControler = Controller;
			Controller.topSkillController.Me = Controller.Me as ActionDisplay;
			Controller.topSkillController.Init();
            PlayerMoveController playerMoveController = go.AddComponent<PlayerMoveController>();
            Controller.MoveController = playerMoveController;

            PlayerAttackController attach = go.AddComponent<PlayerAttackController>();
            attach.MeController = Controller as ActionControler;
            Controller.AttackController = attach;

            Controller.ActionEventController = (GoCloth.GetComponent<ActionEventController>() != null) ?
                GoCloth.GetComponent<ActionEventController>() : GoCloth.AddComponent<ActionEventController>();
            Controller.ActionEventController.SkillController = Controller.SkillController;

            Controller.ACTControler = null;

            PlayerBeAttackedController beAttached = go.AddComponent<PlayerBeAttackedController>();
            beAttached.meController = Controller as ActionControler;
            Controller.BeAttackedController = beAttached;

            PlayerDeathController deathController = go.AddComponent<PlayerDeathController>();
            deathController.MeController = Controller as ActionControler;
            Controller.DeathController = deathController;

            JianShiAiController AIController = go.AddComponent<JianShiAiController>();
            AIController.MeController = Controller as ActionControler;
            Controller.AiController = AIController;

            BoxCollider = GoCloth.GetComponent<BoxCollider>();
            SetStandClothGoPosition();

            // The vo is linked back to its controller and MyDataUpdate subscribed; Dispose removes
            // that subscription.
            this.GetMeVoByType<PlayerVo>().Controller = Controller as com.u3d.bases.display.controler.ActionControler;
            PlayerVo v1 = this.Vo as PlayerVo;
            v1.DataUpdatedHandler += MyDataUpdate;
        }

        public override void InitHealthView(GameObject healthView)
        {
            base.InitHealthView(healthView);
            // The whole health view is hidden when the vo is hidden, NoBeFind is set, or the map
            // is type 8.
            bool show = !(this.GetMeVoByType<BaseRoleVo>().isHide() || NoBeFind);
            if (CheckHealthHide())
                show = false;
            healthView.gameObject.SetActive(show);
            this._healthSlider.gameObject.SetActive(show);
        }

        bool CheckHealthHide()
        {
            return AppMap.Instance.mapParser.MapVo.type == 8;
        }

        public BaseRoleVo GetVo()
        {
            return Vo as BaseRoleVo;
        }

        public void Relive()
        {
            // Resets the action state to 0, grants temporary invincibility and the foot shadow,
            // then forces an HP refresh so the bar matches the restored HP.
            Controller.ACTControler.SetState(0);
            ShowInvincibleEffect();
            ShowFootShadow(true);
            MyDataUpdate(BaseRoleVo.DATA_HP_UPDATE);
        }

        public void Death()
        {
            // Without a controller nothing happens.
            if (Controller == null)
                return;
            Controller.DoDeath();
        }

        public void ShowInvincibleEffect()
        {
            // IsUnbeatable stays true until effect 1000's callback fires and clears it.
            GetVo().IsUnbeatable = true;
            EffectMgr.Instance.CreateMainFollowEffect("1000", GoCloth, Vector3.zero, false,(Effect.EffectCallback)delegate()
            {
                GetVo().IsUnbeatable = false;
            });
        }

        public override void Dispose()
        {
            // MyDataUpdate is unsubscribed before the pets, guard and title are released, so later
            // vo updates no longer reach this display.
            ChangeBodyPet = null;
            if (Vo != null && Vo is PlayerVo)
            {
                (Vo as PlayerVo).DataUpdatedHandler -= MyDataUpdate;
            }
            DisposePets();
            DisposeGuard();         //释放守护怪
            if (_titleGameObj != null)
                GameObject.Destroy(_titleGameObj);
            base.Dispose();
        }
        public GameObject GoTitle
        {
            get
            {
                return _titleGameObj;
            }
            set
            {
                _titleGameObj = value;
            }
        }

        public void SetTitleVisible(bool val)
        {
            // Hiding is always applied. A show request stays true only in map type 1, or in
            // IsLuanDou, IsKingWarFinals or marry maps, which override the map-type rule.
            if (GoTitle != null)
            {
                //设置显隐称号
                if (val)
                {
                    if (AppMap.Instance.mapParser.MapVo.type != 1)   //只有显示玩家是主城场景显示称号
                    {
                        val = false;
                    }
                    if(AppMap.Instance.mapParser.IsLuanDou||AppMap.Instance.mapParser.IsKingWarFinals)
                    {
                        val = true;
					}
					if(AppMap.Instance.mapParser.IsMarryMap){
						val=true;
					}
                }
                GoTitle.SetActive(val);
            }
        }

        public void SetTitleId(List<uint> titleList)
        {
            if (GoTitle == null)
            {
                return;
            }


            // Every widget under the title except loveName is disabled, then slots 0 to 2 are
            // filled from titleList; slots without an entry are hidden.
            UIWidget[] widgets = this.GoTitle.GetComponentsInChildren<UIWidget>(true);
            foreach (UIWidget uiW in widgets)
            {
                if (!uiW.name.Equals("loveName"))
                {
                    uiW.enabled = false;
                }
            }
            Vector3 pos = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                if (titleList != null && titleList.Count > i)
                {
                    UISprite titlePic = SetTitleInfo(GoTitle, titleList[i], i);
                    // A title with no config or res_id 0 hides its slot and leaves the stack
                    // position unchanged.
                    if (titlePic == null)
                        continue;
                    // Slots stack upward: the first is placed half its height plus 20 above the
                    // origin, each next one half its height above the previous top. With heights
                    // 40 and 30 the slots sit at y 40 and 40+20+15 = 75.
                    if (i == 0)      //第一条，需要和血条保持一定距离
                    {
                        pos.y = titlePic.height * 0.5f + 20;
                    }
                    else
                    {
                        pos.y += titlePic.height * 0.5f;
                    }
                    titlePic.transform.parent.localPosition = pos;
                    pos = titlePic.transform.parent.localPosition;
                    pos.y += titlePic.height * 0.5f;
                }
                else {
                    NGUITools.FindChild(GoTitle, "" + i).SetActive(false);
                }
            }
        }

        public void SetLoveName(string name)
        {
            // A non-empty name is wrapped in the PlayerDisplay_200 format; a null or empty name is
            // written as is and clears the label.
            if (string.IsNullOrEmpty(name) == false)
            {
                name = string.Format(LanguageManager.GetWord("PlayerDisplay_200"), name);
            }
            if (GoTitle != null)
            {
                UILabel loveName = NGUITools.FindInChild<UILabel>(GoTitle, "loveName");
                // In IsLuanDou and IsKingWarFinals maps the label is hidden instead; elsewhere it
                // is shown and follows GoBase through UIFollowTarget.
                if (AppMap.Instance.mapParser.IsLuanDou||AppMap.Instance.mapParser.IsKingWarFinals)
                {
                    NGUITools.SetActive(loveName, false);
                    return;
                }
                NGUITools.SetActive(loveName, true);
                loveName.text = name;
                UnityEngine.Transform loveTsf = loveName.gameObject.AddMissingComponent<UIFollowTarget>().target = base.GoBase.transform;
            }
        }

        //设置称号
        public static UISprite SetTitleInfo(GameObject go, uint titleId, int index = 0)
        {
            // A missing config or res_id 0 hides slot index and returns null; otherwise the slot's
            // image shows sprite res_id and its label the title name.
            SysTitleVo sysVo = BaseDataMgr.instance.GetDataById<SysTitleVo>(titleId);
            if (sysVo != null && sysVo.res_id!= 0)
            {
                go.SetActive(true);
                GameObject titleobj = go;
                {
                    NGUITools.FindChild(titleobj, "" + index).SetActive(true);
                    UISprite tmpSprite = NGUITools.FindInChild<UISprite>(titleobj, index + "/image");
                    tmpSprite.enabled = true;
                    tmpSprite.spriteName = sysVo.res_id.ToString();
                    tmpSprite.MakePixelPerfect();
                    UILabel tmpLabel = NGUITools.FindInChild<UILabel>(titleobj, index + "/name");
                    tmpLabel.enabled = true;
                    tmpLabel.text = sysVo.name.ToString();
                    // border_color is parsed into RGB values divided by 256 with alpha just under
                    // 1; for example 128 gives 0.5.
                    int[] colorData = StringUtils.GetArrayStringToInt(sysVo.border_color);
                    tmpLabel.color = new Color(colorData[0] / 256f, colorData[1] / 256f, colorData[2] / 256f, 0.99609375f);
                    return tmpSprite;
                }
            }
            else
            {
                NGUITools.FindChild(go, "" + index).SetActive(false);
                return null;
            }
        }

        /// <summary>
        /// 吸血天赋
        /// </summary>
        /// <param name="cutHp"></param>
        /// <returns></returns>
        public uint BloodSucking(uint cutHp)
        {
            // Only for weapon special 34 with args set: arg[0] is a chance out of 10000, arg[1] a
            // share of cutHp in ten-thousandths, arg[2] the cap. With cutHp 5000 and arg[1] 2000
            // the heal is 1000, cut to arg[2] if smaller; 0 is returned whenever nothing is
            // healed.
            if (Vo.WeaponSpcID == 34 && Vo.WeaponSpcArg != null)
            {
                int[] arg = Vo.WeaponSpcArg;
                if (UnityEngine.Random.Range(0, 10000) < arg[0])
                {
                    // The product is taken in long before the float scale; a result below 1
                    // truncates to 0 and nothing is healed.
                    uint sucHp = (uint)((long)cutHp * arg[1] * 0.0001f);
                    if (sucHp > 0)
                    {
                        if (sucHp > arg[2])
                        {
                            sucHp = (uint)arg[2];
                        }
                        PlayerVo pVo = this.GetMeVoByType<PlayerVo>();
                        pVo.CurHp += sucHp;
                        // Healing stops at max Hp, but the amount shown and returned is the value
                        // before this clamp.
                        if (pVo.CurHp > pVo.Hp)
                        {
                            pVo.CurHp = pVo.Hp;
                        }
                        Vector3 vct = GoCloth.transform.position;
                        // The head text appears above the cloth at its position plus the collider
                        // height.
                        vct.y = BoxCollider.size.y + vct.y;
                        com.game.Public.Hud.HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("PlayerDisplay_100") + sucHp
                        , ColorConst.FIGHT_SHENGMING
                        , vct, 4
                        , com.game.Public.Hud.HeadInfoItemType.TypePetTalentHp, 2f);
                        return sucHp;
                    }
                }
            }
            return 0;
        }

		/// <summary>
		/// Reports the Player kind to the skill system.
		/// </summary>
		public override SkillSynType GetSkillSynType()
		{
			return SkillSynType.Player;
		}
    }
}
