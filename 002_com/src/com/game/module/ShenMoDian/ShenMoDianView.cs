/*
 * Builds the floor screen for the challenge mode: the opponent's name, HP, pets and model, the
 * first player to clear the floor, the rewards for this floor and the next one, and the remaining
 * challenges. Opening the view requests floor info and shows any rewards left over from the last
 * result. The mode's UPDATE_INFO code redraws everything, and UPDATE_BUY_NUM redraws only the
 * challenge count. The arrow buttons request the floors next to the one shown, and the challenge
 * button leaves for the arena scene. One RoleDisplay model exists at a time; it is disposed before
 * a new one is made and again in Clear.
 */
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.Public.Rules;
using com.game.utils;
using com.game.module.test;
using UnityEngine;

using Com.Game.Module.CommonNewItemsAlert;
using PCustomDataType;
using Proto;
using com.game.module.map;
using com.game.vo;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;

namespace com.game.module.ShenMoDian
{
    public class ShenMoDianView : BaseView<ShenMoDianView>
    {

        public override string url
        {
            get
            {
                return "UI/ShenMoDian/ShenMoDianView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override int panelID
        {
            get { return 121; }
        }

        public UILabel lab_attk_name;

        public UILabel lab_defName;

        /// <summary>
        /// Four pet slots in a fixed order: group1 item1, group1 item2, group2 item1, group2 item2.
        /// The index from LingBaoGroupMode.GetGroupIndex must follow this order.
        /// </summary>
        public List<GameObject> petList = new List<GameObject>();

        public ItemAsynCreater curr_reward;
        public UILabel lab_passCount;

        public Button btn_pk;

        public ItemAsynCreater next_reward;

        public GameObject modelContianer;

        public UISlider bar_hp;
        public UILabel lab_floor;

        public Button btn_close;

        public UILabel lab_attk_lv;
        public Button btn_addNum;
        public UILabel lab_hurtAdd;

        public UILabel lab_firstKill;
        public UILabel lab_challengeNum;
        public UISprite sp_head;
        public UIWidgetContainer lab_gzsm;
        private GameObject killed;

        private Button btn_left;
        private Button btn_right;
        private RoleDisplay role;
        private SpinWithMouse spin;

        SysChallengeGodReward rewardVO;

        /// <summary> 是否已击破挑战对手 </summary>
        private bool isPass;

        protected override void Init()
        {
            lab_gzsm = FindInChild<UIWidgetContainer>("lab_gzsm");
            lab_gzsm.onClick = (e) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };
            lab_attk_name = FindInChild<UILabel>("lab_attk_name");

            lab_defName = FindInChild<UILabel>("lab_defName");

            curr_reward = FindChild("curr_reward").AddMissingComponent<ItemAsynCreater>();
            curr_reward.itemTemplete = FindChild("curr_reward/item");

            lab_passCount = FindInChild<UILabel>("lab_passCount");

            // The challenge button is found under the name btn_ok.
            btn_pk = FindInChild<Button>("btn_ok");

            next_reward = FindChild("next_reward").AddMissingComponent<ItemAsynCreater>();
            next_reward.itemTemplete = FindChild("next_reward/item");

            modelContianer = FindChild("modelContianer");
            spin = modelContianer.GetComponent<SpinWithMouse>();

            bar_hp = FindInChild<UISlider>("bar_hp");
            lab_floor = FindInChild<UILabel>("lab_floor");
            btn_close = FindInChild<Button>("btn_close");

            lab_attk_lv = FindInChild<UILabel>("lab_attk_lv");
            btn_addNum = FindInChild<Button>("btn_addNum");
            lab_hurtAdd = FindInChild<UILabel>("lab_hurtAdd");

            lab_firstKill = FindInChild<UILabel>("lab_firstKill");
            lab_challengeNum = FindInChild<UILabel>("lab_challengeNum");
            sp_head = FindInChild<UISprite>("sp_head");
            killed = FindChild("killed");

            btn_left = FindInChild<Button>("arrowBtn/left");
            btn_right = FindInChild<Button>("arrowBtn/right");

            petList.Add(FindChild("pet/group1/item1"));
            petList.Add(FindChild("pet/group1/item2"));
            petList.Add(FindChild("pet/group2/item1"));
            petList.Add(FindChild("pet/group2/item2"));

            // Each slot's trump container is initialised once here; SetInfo and SetPetInfo only
            // fill or clear it later.
            for (int i = 0; i < petList.Count; i++)
            {
                NGUITools.FindChild(petList[i], "trump").AddMissingComponent<TrumpContainer>().initContainer();
            }

            btn_close.onClick = (GameObject e) => { CloseView(); };
            btn_pk.onClick = OnChallenge;
            btn_addNum.onClick = OnAddNumClick;
            btn_left.onClick = OnBtnLeftClick;
            btn_right.onClick = OnBtnRightClick;
            sp_head.GetComponent<UIWidgetContainer>().onClick = OnShowKillerInfo;
        }

        protected override void HandleAfterOpenView()
        {
            //请求信息
            Singleton<ShenMoDianControl>.Instance.ReqInfo(0);

            //奖励提示
            ChallengeGodResultMsg_64_2 result__64_2 = Singleton<ShenMoDianMode>.Instance.ResultMsg;
            // ResultMsg is null on every later open because it is cleared below, so the reward
            // alert appears once per result.
            if (result__64_2 != null && result__64_2.reward.Count > 0)
            {
                foreach (PKeyValue it in result__64_2.reward)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(it.key, it.val);
                }

                Singleton<CommonNewItemsAlertView>.Instance.addComplete();
                Singleton<CommonNewItemsAlertView>.Instance.setTitle(LanguageManager.GetWord("ShenMoDianView_100"));
            }

            // Cleared even when there were no rewards, so an old result is never shown again.
            Singleton<ShenMoDianMode>.Instance.ResultMsg = null;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ShenMoDianMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ShenMoDianMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            switch (code)
            {
                // A full refresh also re-evaluates the arrows, since the floor shown may have
                // changed.
                case ShenMoDianMode.UPDATE_INFO:
                    SetInfo();
                    UpdateArrowBtn();
                    break;
                case ShenMoDianMode.UPDATE_BUY_NUM:
                    UpdateBuyNum();
                    break;
            }
        }

        void OnShowKillerInfo(GameObject go)
        {
            ChallengeGodInfoMsg_64_1 info = Singleton<ShenMoDianMode>.Instance.infoMsg;
            if (info != null && info.firstKiller.Count > 0)
            {
                // Clicking your own portrait as first killer does nothing.
                if (info.firstKiller[0].id == MeVo.instance.Id)
                {
                    return;
                }

                Singleton<Com.Game.Module.Role.OtherInfoView>.Instance.OpenView(info.firstKiller[0].id);
            }
        }

        void OnBtnLeftClick(GameObject go)
        {
            ChallengeGodInfoMsg_64_1 info = Singleton<ShenMoDianMode>.Instance.infoMsg;
            if (info != null)
            {
                // UpdateArrowBtn hides this button on floor 1, so the request never goes below
                // floor 1.
                Singleton<ShenMoDianControl>.Instance.ReqInfo(info.layer - 1);
            }
        }

        void OnBtnRightClick(GameObject go)
        {
            ChallengeGodInfoMsg_64_1 info = Singleton<ShenMoDianMode>.Instance.infoMsg;
            if (info != null)
            {
                // Hidden on floor 50 by UpdateArrowBtn, which keeps requests at 50 or below.
                Singleton<ShenMoDianControl>.Instance.ReqInfo(info.layer + 1);
            }
        }

        /// <summary> 更新左右按钮 </summary>
        void UpdateArrowBtn()
        {
            ChallengeGodInfoMsg_64_1 info = Singleton<ShenMoDianMode>.Instance.infoMsg;
            if (info != null)
            {
                btn_left.SetActive(info.layer > 1);
                btn_right.SetActive(info.layer < 50);
            }
        }

        void SetInfo()
        {
            ChallengeGodInfoMsg_64_1 info = Singleton<ShenMoDianMode>.Instance.infoMsg;
            // buffAdd is in hundredths of a percent: 1250 shows as 12.5%.
            lab_hurtAdd.text = LanguageManager.GetWord("ShenMoDianView_200") + info.buffAdd / 100.0f + "%";
            lab_passCount.text = LanguageManager.GetWord("ShenMoDianView_300") + info.passNum;
            lab_floor.text = LanguageManager.GetWord("ShenMoDianView_400") + info.layer + LanguageManager.GetWord("ShenMoDianView_500");
            // Floors below curLayer count as cleared. Only the current floor can be challenged;
            // later floors show their defender but no challenge button.
            isPass = info.layer < info.curLayer;
            btn_pk.SetActive(info.layer == info.curLayer);
            killed.SetActive(isPass);

            UpdateBuyNum();

            if (info.defendRole.Count > 0)
            {
                PChallengeGodRole def = info.defendRole[0];
                lab_defName.text = string.Format("[{0}]{1}", def.serverId, def.name);
                // The HP bar is shown for the current floor and later ones. The value is current
                // over full HP, for example 3000 of 12000 gives 0.25.
                bar_hp.SetActive(info.layer >= info.curLayer);
                bar_hp.value = def.attr.hpCur / (float)def.attr.hpFull;

                CreatePetList(def.trumpList);
                // The old model is disposed first so only one character is under modelContianer.
                if (role != null)
                {
                    role.Dispose();
                    role = null;
                }

                role = new RoleDisplay();
                // The model loads asynchronously; OnModelLoadComplete places it once ready.
                role.CreateRole(def.job, def.weapon, def.weaponStar, def.fashion, def.fashionStar,
                    def.wing, def.wingAwakeLvl, OnModelLoadComplete);

                btn_pk.isEnabled = true;
            }
            else
            {
                bar_hp.SetActive(false);
                lab_defName.text = LanguageManager.GetWord("ShenMoDianView_600");

                // With no defender, every pet slot is emptied and its HP bar hidden.
                for (int i = 0; i < petList.Count; i++)
                {
                    TrumpContainer tc = NGUITools.FindChild(petList[i], "trump").GetComponent<TrumpContainer>();
                    tc.setTrumpVO(null, false);
                    tc.setTipsData(null);
                    NGUITools.FindInChild<UISlider>(petList[i], "sld_hp").SetActive(false);
                }

                if (role != null)
                {
                    role.Dispose();
                    role = null;
                }

                btn_pk.isEnabled = false;
            }

            // The first killer is shown only if the message has one; otherwise the portrait and
            // level are hidden and a placeholder text is shown.
            if (info.firstKiller.Count > 0)
            {
                PFirstKiller fk = info.firstKiller[0];
                lab_attk_name.text = fk.name;
                NGUITools.SetActive(lab_attk_lv, true);
                lab_attk_lv.text = fk.lvl.ToString();

                NGUITools.SetActive(sp_head, true);
                sp_head.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                sp_head.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(fk.job);
            }
            else
            {
                NGUITools.SetActive(sp_head, false);
                NGUITools.SetActive(lab_attk_lv, false);
                lab_attk_name.text = LanguageManager.GetWord("ShenMoDianView_700");
            }

            // Rewards are keyed by the viewed floor, not the current one.
            InitReward(info.layer);
        }

        void UpdateBuyNum()
        {
            ChallengeGodInfoMsg_64_1 info = Singleton<ShenMoDianMode>.Instance.infoMsg;
            // Shows remaining over total: countMax 7 with count 3 gives 4/7.
            lab_challengeNum.text = LanguageManager.GetWord("ShenMoDianView_800") + (info.countMax - info.count) + "/" + info.countMax;
            // Purchases stop at CHALLENGE_NUM_MAX, the same limit BuyNum's index reaches.
            btn_addNum.SetActive(info.countMax < ShenMoDianMode.CHALLENGE_NUM_MAX);
        }

        void OnChallenge(GameObject go)
        {
            if (Singleton<ShenMoDianMode>.Instance.infoMsg == null)
            {
                return;
            }
            // Closes ExperienceView before switching scene.
            Singleton<ExperienceView>.Instance.CloseView();
            Singleton<MapMode>.Instance.changeScene(62000);
        }

        void OnAddNumClick(GameObject go)
        {
            if (Singleton<ShenMoDianMode>.Instance.infoMsg == null)
            {
                return;
            }
            Singleton<ShenMoDianMode>.Instance.BuyNum();
        }

        void CreatePetList(List<PTrumpSetInfo> trumps)
        {
            for (int i = 0; i < trumps.Count; i++)
            {
                PTrumpSetInfo info = trumps[i];
                // The group and set pair is mapped to a slot index; indexes past the fourth slot
                // are ignored.
                int index = LingBaoGroupMode.GetGroupIndex(info.group, info.set);
                if (petList.Count > index)
                {
                    SetPetInfo(petList[index], info);
                }
            }
        }

        void SetPetInfo(GameObject item, PTrumpSetInfo trump)
        {
            TrumpContainer trumpContainer = NGUITools.FindChild(item, "trump").GetComponent<TrumpContainer>();
            TrumpVo vo = null;
            // A pet with an empty list gets a null vo, which clears the container and sets its HP
            // bar to 0.
            if (trump.list.Count > 0)
            {
                vo = Com.Game.Module.Trump.TrumpLogic.GeneralActiveTrumpVo(trump.list, 0, true, false);
            }
            trumpContainer.setTrumpVO(vo, false);
            trumpContainer.setTipsData(vo);

            UISlider hp = NGUITools.FindInChild<UISlider>(item, "sld_hp");
            // The bar is the pet's remaining HP over the full HP of the built vo.
            hp.value = vo != null ? trump.hp / (float)vo.Hp : 0f;
            // Cleared floors hide pet HP bars, matching the hidden opponent HP bar.
            hp.SetActive(!isPass);
        }

        void InitReward(int layer)
        {
            // If the floor has no reward row, the method returns early, so both reward lists keep
            // what they showed before.
            rewardVO = BaseDataMgr.instance.GetDataById<SysChallengeGodReward>((uint)layer);
            if (rewardVO == null)
            {
                return;
            }

            SysChallengeGodReward nextReward = BaseDataMgr.instance.GetDataById<SysChallengeGodReward>((uint)(rewardVO.id + 1));

            // Pooled items are hidden first, then reused by position, so extra items from a longer
            // earlier list stay hidden.
            foreach (GameObject it in curr_reward.itemList)
            {
                it.SetActive(false);
            }

            foreach (GameObject it in next_reward.itemList)
            {
                it.SetActive(false);
            }

            // Each entry is a pair: val[0] is the goods id and val[1] is the count.
            int[][] datas = StringUtils.GetArrayStringToInt2(rewardVO.goods_reward);

            for (int i = 0; i < datas.Length; i++)
            {
                int[] val = datas[i];
                ItemContainer ic = null;
                if (curr_reward.itemList.Count > i)
                {
                    ic = curr_reward.itemList[i].GetComponent<ItemContainer>();
                    ic.SetActive(true);
                }
                else
                {
                    ic = curr_reward.Add<ItemContainer>();
                    ic.initContainer();
                }

                ic.setGoods((uint)val[0], 0, true);
                ic.setItemCount((uint)val[1]);
                ic.updateGoodsSprite();
            }

            curr_reward.Reposition();

            // With no row for the next id, such as past the last floor, the next-reward list stays
            // hidden.
            if (nextReward != null)
            {
                datas = StringUtils.GetArrayStringToInt2(nextReward.goods_reward);

                for (int i = 0; i < datas.Length; i++)
                {
                    int[] val = datas[i];
                    ItemContainer ic = null;
                    if (next_reward.itemList.Count > i)
                    {
                        ic = next_reward.itemList[i].GetComponent<ItemContainer>();
                        ic.SetActive(true);
                    }
                    else
                    {
                        ic = next_reward.Add<ItemContainer>();
                        ic.initContainer();
                    }

                    ic.setGoods((uint)val[0], 0, true);
                    ic.setItemCount((uint)val[1]);
                    ic.updateGoodsSprite();
                }

                next_reward.Reposition();
            }
        }

        private void OnModelLoadComplete(GameObject go)
        {
            // The model is reset to the container's origin and turned 180 degrees about the
            // vertical axis.
            go.transform.parent = modelContianer.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.AngleAxis(180.0f, Vector3.up);
            // The collider on the clothing object is turned off, and SpinWithMouse is pointed at
            // the model so dragging rotates it.
            role.GoCloth.GetComponent<BoxCollider>().enabled = false;
            spin.target = go.transform;
        }

        public override void Clear()
        {
            // The model is disposed before base.Clear, because isDestroy is true and the view is
            // destroyed after closing.
            if (role != null)
            {
                role.Dispose();
                role = null;
            }

            base.Clear();
        }
    }
}
