/*
 * Runs the PVP duel lobby panel: buttons to start or cancel matching, a "matching" panel with
 * animated dots, a "matchOk" panel with the opponent's head and name, a ranking list loaded in
 * pages, and four trump slots for the DianFengDuiJue group. Init wires the buttons and sends the
 * first requests (ApplyMyPVPInfo and SendRequest38_14). Replies come back through the dataUpdated
 * events subscribed in RegisterUpdateHandler and are routed to UpdatePVPDuelView,
 * UpdateLingBaoGroup and UpdateMapMode. currShowRankIndex is shared by updateInfo, GetMoreRankItem
 * and setRankItem to number and name the rank rows. needUpdateInfo is set from outside, and the
 * next Update that runs while the panel is active re-requests the player's info.
 */
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Proto;
using com.game.module.test;
using UnityEngine;
using com.game.manager;
using com.game.utils;
using com.game.consts;
using Com.Game.Module.Trump;
using com.game.vo;
using Com.Game.Module.Waiting;
using com.game.module.battle;
using com.game.Public.Rules;
using com.game.module.Mall;

namespace Com.Game.Module.PvpDuel
{
    public class PVPDuelView : BaseView<PVPDuelView>
    {
        /// <summary>
        /// Set by PVPFightView when it closes. Update acts on it only while this panel's object is
        /// active in the hierarchy, then clears it, so a flag set while hidden waits until the
        /// panel is shown.
        /// </summary>
        public bool needUpdateInfo = false;

        private RoleDisplay RoleModel;

        private GameObject matching;
        private GameObject matchOk;

        private UIGrid rankGrid;
        private GameObject itemTemplate;
        private UIWidgetContainer moreLab;

        private GameObject noneObj;

        private UILabel matchTime;
        private UISprite enemyHead;
        private UILabel enemyName;
        private UILabel myjf;
        private UILabel mypm;
        private UILabel longhuNum;
        private Button btn_st;
        /// <summary>
        /// Time.time value after which the matching dots may change again, so the label updates at
        /// most once per second.
        /// </summary>
        private float nextTime;
        /// <summary>
        /// Count of rank rows filled so far. setRankItem increments it to number each row and to
        /// name it; GetMoreRankItem resumes from it; updateInfo reads it as the number of rows to
        /// refresh and then resets it to 0.
        /// </summary>
        private int currShowRankIndex;

        /// <summary>
        /// Filled in Init with one container for each of the four "right/group/1".."4" children,
        /// and indexed in step with the group list in ShowTrumpInfo.
        /// </summary>
        private List<TrumpContainer> FightTrumpObjs = new List<TrumpContainer>();
        private uint trumpTotalfight = 0;

        public override string url
        {
            get
            {
                return "UI/PvpDuel/PVPDuelView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsFullUI
        {
            get
            {
                return false;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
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
            get
            {
                return 61;
            }
        }

        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("rule").onClick = (GameObject go) =>
            {
                RulesView.instance.ShowWindow(panelID, null);
            };
            FindInChild<Button>("btn_close").onClick = (GameObject obj) =>
            {
                this.CloseView();
            };
            btn_st = FindInChild<Button>("btn_start");
            // The start button's initial state follows ShowTips; code 8 in UpdatePVPDuelView
            // refreshes it later.
            btn_st.isEnabled = Singleton<PVPDuelMode>.Instance.ShowTips;
            btn_st.onClick = (GameObject obj) =>
            {
                Singleton<PVPDuelMode>.Instance.ApplyMatch(true);
            };
            FindInChild<Button>("matching/btn_cel").onClick = (GameObject obj) =>
            {
                Singleton<PVPDuelMode>.Instance.ApplyMatch(false);
            };
            FindInChild<Button>("right/btn_setpet").onClick = (GameObject obj) =>
            {
                Singleton<LingBaoGroupPanel>.Instance.ShowPanel(TRUMP_GROUP_TYPE.DianFengDuiJue, null);
            };
            FindInChild<Button>("longhu/btn_go").onClick = (GameObject obj) =>
            {
                Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Conversion, StoreShopConst.StoreType.SHOPTYPE_PVPDUEL);
            };
            FindInChild<Button>("longhu/btn_jl").onClick = (GameObject obj) =>
            {
                Singleton<PVPDuelRankView>.Instance.OpenView();
            };
            FindInChild<Button>("longhu/btn_kfph").onClick = (GameObject obj) =>
            {
                Singleton<WaitingView>.Instance.OpenView();
                // The waiting view opens before the cross-rank request for page 1 is sent, so it
                // stays up while the request is pending.
                Singleton<PVPDuelMode>.Instance.GetCrossRank(1);
            };

            matching = this.FindChild("matching");
            matchOk = this.FindChild("matchOk");

            rankGrid = FindInChild<UIGrid>("longhu/panel/list");
            itemTemplate = rankGrid.FindChild("itemTemplate");
            moreLab = rankGrid.FindInChild<UIWidgetContainer>("more");
            // The "more" entry sits inside the grid itself, and clicking it appends the next page
            // of rank rows.
            moreLab.onClick = GetMoreRankItem;

            noneObj = this.FindChild("longhu/none");

            longhuNum = FindInChild<UILabel>("longhu/num");
            matchTime = FindInChild<UILabel>("matching/time");
            myjf = FindInChild<UILabel>("longhu/myjf");
            mypm = FindInChild<UILabel>("longhu/mypm");

            UISprite myHead = FindInChild<UISprite>("matchOk/headMy");
            enemyHead = FindInChild<UISprite>("matchOk/headEnemy");
            // Both heads share one atlas, so only the sprite names change afterwards; the enemy
            // sprite is set when code 4 arrives.
            enemyHead.atlas = myHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            myHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(MeVo.instance.job);
            enemyName = FindInChild<UILabel>("matchOk/headEnemy/name");
            FindInChild<UILabel>("matchOk/headMy/name").text = MeVo.instance.Name;

            // Both panels start hidden; codes 2, 3, 4 and 8 in UpdatePVPDuelView and the
            // map-completed event switch them later.
            matching.SetActive(false);
            matchOk.SetActive(false);

            // Both panels are moved to the "Viewport" layer together with all their children.
            NGUITools.SetLayer(matching, LayerMask.NameToLayer("Viewport"));
            NGUITools.SetLayer(matchOk, LayerMask.NameToLayer("Viewport"));

            for (int i = 0; i < 4; i++)
            {
                // Slot objects are looked up by name, "right/group/1" through "right/group/4", so
                // the prefab must have these four children.
                GameObject trumpObj = NGUITools.FindChild(gameObject, "right/group/" + (i + 1));
                TrumpContainer trump = NGUITools.AddMissingComponent<TrumpContainer>(trumpObj).initContainer(0);
                // Each slot starts empty until the group data arrives and ShowTrumpInfo fills it.
                trump.setTrumpVO(null, false);
                FightTrumpObjs.Add(trump);
            }

            // Both requests are answered through the dataUpdated events, which UpdatePVPDuelView
            // and UpdateLingBaoGroup handle.
            Singleton<PVPDuelMode>.Instance.ApplyMyPVPInfo();
            Singleton<LingBaoGroupControl>.Instance.SendRequest38_14(TRUMP_GROUP_TYPE.DianFengDuiJue);
        }

        /// <summary>
        /// Must stay the mirror image of CancelUpdateHandler, or a closed view keeps receiving
        /// events.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<PVPDuelMode>.Instance.dataUpdated += UpdatePVPDuelView;
            Singleton<LingBaoGroupMode>.Instance.dataUpdated += UpdateLingBaoGroup;
            Singleton<com.game.module.map.MapMode>.Instance.dataUpdated += UpdateMapMode;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PVPDuelMode>.Instance.dataUpdated -= UpdatePVPDuelView;
            Singleton<LingBaoGroupMode>.Instance.dataUpdated -= UpdateLingBaoGroup;
            Singleton<com.game.module.map.MapMode>.Instance.dataUpdated -= UpdateMapMode;

        }

        /// <summary>
        /// The role model is built only once per view instance. Loading finishes in
        /// LoadRoleCallBack, and updateInfo refreshes the ranking with whatever data the mode
        /// already holds.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<ExperienceView>.Instance.CloseView();

            if (RoleModel == null)
            {
                RoleModel = new RoleDisplay();
                RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId, MeVo.instance.FashionStar, MeVo.instance.WingId, MeVo.instance.WingStar, LoadRoleCallBack);
            }

            updateInfo();

        }

        /// <summary>
        /// Runs when the model has finished loading. If the view was closed in the meantime, the
        /// model is disposed and the field cleared, so the next open builds a new one. Otherwise
        /// the model is attached under "model", reset to the local origin and turned 180 degrees
        /// around the vertical axis. Its collider is turned off so it does not take clicks.
        /// </summary>
        public void LoadRoleCallBack(GameObject go)
        {
            if (RoleModel != null && RoleModel.GoBase != null && RoleModel.GoCloth != null)
            {
                if (!IsOpened) { RoleModel.Dispose(); RoleModel = null; return; }

                RoleModel.GoBase.transform.parent = FindChild("model").transform;
                NGUITools.SetActive(RoleModel.GoBase, true);

                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);

                RoleModel.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1);
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
        }

        /// <summary>
        /// The model is disposed here as well, because it lives outside the view's own object tree.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }

        /// <summary>
        /// While matching is visible, the label shows the base word plus 0 to 3 dots taken from the
        /// whole seconds of Time.time. For example, Time.time 13.4 gives 13 % 4 = 1, so one dot is
        /// added.
        /// </summary>
        public override void Update()
        {
            if (matching != null && matching.activeInHierarchy && Time.time > nextTime)
            {
                nextTime = Time.time + 1;
                string str = LanguageManager.GetWord("PVPDuelView_100");
                int index = (int)Time.time % 4;
                for (int i = 0; i < index; i++)
                {
                    str += ".";
                }
                matchTime.text = str;
            }

            // Consumes the flag set by PVPFightView on close: it requests fresh duel info and
            // snaps the displayed model back to "idel".
            if (needUpdateInfo && gameObject.activeInHierarchy)
            {
                Singleton<PVPDuelMode>.Instance.ApplyMyPVPInfo();
                if (RoleModel != null && RoleModel.Controller != null && RoleModel.Controller.ACTControler != null)
                {
                    RoleModel.Controller.ACTControler.SetImmediately("idel");
                }
                needUpdateInfo = false;
            }
        }

        /// <summary>
        /// 监听地图副本结束
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code"></param>
        private void UpdateMapMode(object sender, int code)
        {
            // When the map completes, the match-found panel is hidden and every tween under it,
            // including those on inactive children, is rewound and re-enabled so the intro plays
            // again the next time it is shown.
            if(code == (int)MapEvent.EVENT_COMPLETED)
            {
                matchOk.SetActive(false);
                UITweener[] tweens = matchOk.GetComponentsInChildren<UITweener>(true);
                foreach (UITweener tw in tweens)
                {
                    tw.ResetToBeginning();
                    tw.enabled = true;
                }
            }
        }
        
        /// <summary>
        /// Codes sent by PVPDuelMode: 1 refreshes the ranking, 2 and 3 show and hide matching, 4
        /// swaps matching for matchOk and fills in the opponent, 5 updates the card count, and 8
        /// refreshes the start button and hides both match panels when it becomes disabled. Any
        /// other code is ignored.
        /// </summary>
        private void UpdatePVPDuelView(object sender, int code)
        {
            switch (code)
            {
                case 1:
                    updateInfo();
                    break;
                case 2:
                    matching.SetActive(true);
                    break;
                case 3:
                    matching.SetActive(false);
                    break;
                case 4:
                    matching.SetActive(false);
                    matchOk.SetActive(true);
                    enemyHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(Singleton<PVPDuelMode>.Instance.EnemyJob);
                    enemyName.text = Singleton<PVPDuelMode>.Instance.EnemyName;
                    break;
                case 5:
                    longhuNum.text = Singleton<PVPDuelMode>.Instance.DragonCard.ToString();
                    break;
                case 8:
                    btn_st.isEnabled = Singleton<PVPDuelMode>.Instance.ShowTips;
                    if (!btn_st.isEnabled)
                    {
                        matching.SetActive(false);
                        matchOk.SetActive(false);
                    }
                    break;
            }
        }

        private void UpdateLingBaoGroup(object sender, int code)
        {
            if (code == (int)TRUMP_GROUP_TYPE.DianFengDuiJue)
            {
                ShowTrumpInfo();
            }
        }

        /// <summary>
        /// Appends up to 10 cloned rows after the rows already shown. Example: with 23 entries and
        /// currShowRankIndex 5, 18 remain, so rows 5 to 14 are added. On the next click 8 remain,
        /// so rows 15 to 22 are added and "more" is hidden. Correct paging requires
        /// currShowRankIndex to equal the number of rows already filled.
        /// </summary>
        private void GetMoreRankItem(GameObject go)
        {
            int index = currShowRankIndex;
            int max;
            if (Singleton<PVPDuelMode>.Instance.MyInfo.list.Count - index >= 10)
            {
                max = index + 10;
            }
            else
            {
                max = Singleton<PVPDuelMode>.Instance.MyInfo.list.Count;
                moreLab.SetActive(false);
            }
            for (int i = index; i < max; i++)
            {
                PCustomDataType.PPvpDuelRank rankVo = Singleton<PVPDuelMode>.Instance.MyInfo.list[i];
                GameObject item = NGUITools.AddChild(rankGrid.gameObject, itemTemplate);
                setRankItem(item, rankVo);
            }
            rankGrid.Reposition();
        }

        /// <summary>
        /// Refreshes the card count, score, own rank and the visible rank rows. On the first call 5
        /// rows are refreshed. Later calls refresh as many rows as had been filled before,
        /// including rows added through "more". The counter is reset so that setRankItem numbers
        /// the rows again from 1.
        /// </summary>
        private void updateInfo()
        {
            longhuNum.text = Singleton<PVPDuelMode>.Instance.DragonCard.ToString();
            // Without info the grid is hidden and nothing else is touched.
            if (Singleton<PVPDuelMode>.Instance.MyInfo == null)
            {
                rankGrid.SetActive(false);
                return;
            }
            
            if (Singleton<PVPDuelMode>.Instance.MyInfo.list.Count > 0)
            {
                noneObj.SetActive(false);
                rankGrid.SetActive(true);
            }

            // "More" is offered only when there are more than the 5 rows shown at first.
            moreLab.SetActive(Singleton<PVPDuelMode>.Instance.MyInfo.list.Count > 5);


            int showCount = currShowRankIndex == 0 ? 5 : currShowRankIndex;
            currShowRankIndex = 0;
            myjf.text = Singleton<PVPDuelMode>.Instance.MyInfo.score.ToString();
            // A rank of 0 is shown as a text word instead of a number.
            mypm.text = Singleton<PVPDuelMode>.Instance.MyInfo.myRank == 0 ? LanguageManager.GetWord("PVPDuelView_200") : Singleton<PVPDuelMode>.Instance.MyInfo.myRank.ToString();
            for (int i = 0; i < showCount; i++)
            {
                // Row names are zero-padded to two digits (i = 0 gives "01", i = 11 gives "12"),
                // matching the names setRankItem gives the rows.
                string itemName = i + 1 >= 10 ? (i + 1).ToString() : "0" + (i + 1);
                GameObject item = rankGrid.FindChild(itemName);
                if (i < Singleton<PVPDuelMode>.Instance.MyInfo.list.Count)
                {
                    setRankItem(item, Singleton<PVPDuelMode>.Instance.MyInfo.list[i]);
                }
                else
                {
                    // Rows past the end of the list are hidden rather than removed.
                    item.SetActive(false);
                }
            }

        }

        /// <summary>
        /// Fills one row. A non-null entry advances currShowRankIndex and shows it as "n.". A null
        /// entry leaves the labels blank without advancing the counter. The row is then renamed
        /// from the counter (9 gives "09", 10 gives "10"), so updateInfo can find it again by name.
        /// </summary>
        private void setRankItem(GameObject item, PCustomDataType.PPvpDuelRank vo)
        {
            item.SetActive(true);
            string name = string.Empty;
            string time = string.Empty;
            string fen = string.Empty;
            string top = string.Empty;
            if (vo != null)
            {
                name = vo.name;
                time = vo.winTimes + LanguageManager.GetWord("PVPDuelView_400");
                fen = vo.score.ToString();
                top = (++currShowRankIndex) + ".";
            }
            NGUITools.FindInChild<UILabel>(item, "top").text = top;
            NGUITools.FindInChild<UILabel>(item, "time").text = time;
            NGUITools.FindInChild<UILabel>(item, "fen").text = fen;
            NGUITools.FindInChild<UILabel>(item, "name").text = name;
            item.name = currShowRankIndex >= 10 ? currShowRankIndex.ToString() : "0" + currShowRankIndex;
        }

        /// <summary>
        /// Looks up each slot's trump by the group entry's lingbaoID in the NORMAL group. When no
        /// trump is found, that slot's tips data is cleared. The group list must have at least as
        /// many entries as there are slots (four), or indexing it throws.
        /// </summary>
        private void ShowTrumpInfo()
        {
            trumpTotalfight = 0;
            LingBaoGroupVO vo = Singleton<LingBaoGroupMode>.Instance.groupDic[TRUMP_GROUP_TYPE.DianFengDuiJue];
            List<LingBaoGroupItemVO> list = vo.GetLingBaoVOList();
            for (int i = 0; i < FightTrumpObjs.Count; i++)
            {
                TrumpVo tvo = Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(list[i].lingbaoID, TRUMP_GROUP_TYPE.NORMAL);
                TrumpContainer tplus = FightTrumpObjs[i];
                tplus.setTrumpVO(tvo, true);
                tplus.setTipsData(list[i]);
                if (tvo == null)
                {
                    tplus.setTipsData(null);
                }
            }
        }

        /// <summary>
        /// On reconnect the panel is simply closed instead of being refreshed.
        /// </summary>
        public override void OnReConnect()
        {
            CloseView();
        }
    }
}
