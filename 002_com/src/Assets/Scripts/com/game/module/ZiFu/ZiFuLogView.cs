/*
 * Shows the player's territory battle logs in two tabs, defense and attack, with the defense
 * toggle's value read through isDefense. Switching tab asks ZiFuControl for page 1 of that log,
 * refreshes the labels and the pet lineup summary, and redraws the grid from whatever ZiFuMode
 * currently holds. When ZiFuMode later posts update code 4 or 5, DataUpdated redraws the grid
 * again. Rows are pooled GameObjects named by their index, and the click handler parses that name
 * to look up the log entry and fill the shared ZiFuRoleItemView. Dragging near the end of the list
 * requests the next page, which ZiFuMode appends.
 */
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.com.game.module.ZiFu
{
    class ZiFuLogView:BaseView<ZiFuLogView>
    {
        UIToggle togDefense;
        UIToggle togAttack;
        UIScrollView scrollView;
        UIGrid grid;
        GameObject gridItemTemplate;
        /// <summary>
        /// Row pool: entry 0 is the template row from the prefab and later entries are clones; rows
        /// are reused across redraws and only hidden, never removed from this list.
        /// </summary>
        List<GameObject> gridItemList = new List<GameObject>();
        GameObject noneGo;
        GameObject rightGo;
        Button btnSetPet;
        UILabel txtPetFightValue;
        UILabel txtPetCount;
        UILabel txtTitle;
        /// <summary>
        /// One selection highlight shared by all rows; setSelect moves it under the clicked row.
        /// </summary>
        Transform selectGo;
        ZiFuRoleItemView roleItemView;

        private Int32 INIT_CLIP_OFFSET_Y = -132;
        //===============================
        public override string url
        {
            get { return "UI/ZiFu/ZiFuLogView.assetbundle"; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
             this.FindInChild<Button>("window/btn_close").onClick = (go1) => { CloseView(); };


                togDefense = this.FindInChild <UIToggle>("window/menu/ckb_defense");
                togAttack = this.FindInChild<UIToggle>("window/menu/ckb_attack");

                txtTitle = this.FindInChild<UILabel>("window/bg/title_bg/title");

                noneGo = FindChild("window/none");
                noneGo.SetActive(false);
                rightGo = FindChild("window/right");
                rightGo.SetActive(false);

                txtPetFightValue = this.FindInChild<UILabel>("window/petfightvalue");
                txtPetCount = this.FindInChild<UILabel>("window/petcount");
                btnSetPet = this.FindInChild<Button>("window/btn_set_pet");

                scrollView = this.FindInChild<UIScrollView>("window/right/ScrollView");
                grid = this.FindInChild<UIGrid>("window/right/ScrollView/Grid");
                scrollView.onDragFinished = () =>
                {
                    // More pages are fetched only while page is below pageSum, and each branch
                    // uses the log of the active tab.
                    if (isDefense&& Singleton<ZiFuMode>.Instance.zifuDefenseLog.page < Singleton<ZiFuMode>.Instance.zifuDefenseLog.pageSum)
                    {
                        // Fires once the panel has been dragged far enough down: with 20 loaded
                        // entries and a cellHeight of 100 the right side is -1500, so the request
                        // goes out once clipOffset.y - 23 is -1500 or lower. The next page number
                        // is cast to byte for the request.
                        if (scrollView.panel.clipOffset.y - 23 <= -(Singleton<ZiFuMode>.Instance.zifuDefenseLog.info.Count - 5) * grid.cellHeight)
                        {
                            Singleton<ZiFuControl>.Instance.requestLog(ZiFuLogType.defense, (byte)(Singleton<ZiFuMode>.Instance.zifuDefenseLog.page + 1));
                        }
                    }
                    else if (!isDefense && Singleton<ZiFuMode>.Instance.zifuAttackLog.page < Singleton<ZiFuMode>.Instance.zifuAttackLog.pageSum)
                    {
                        if (scrollView.panel.clipOffset.y - 23 <= -(Singleton<ZiFuMode>.Instance.zifuAttackLog.info.Count - 5) * grid.cellHeight)
                        {
                            Singleton<ZiFuControl>.Instance.requestLog(ZiFuLogType.attack, (byte)(Singleton<ZiFuMode>.Instance.zifuAttackLog.page + 1));
                        }
                    }
                };
                // The prefab's first row serves both as the template for clones and as pool entry
                // 0, which is why it is added to gridItemList below.
                gridItemTemplate = FindChild("window/right/ScrollView/Grid/0");
                
                selectGo = FindChild("window/right/select").GetComponent<Transform>();
                selectGo.gameObject.SetActive(false);

                roleItemView = new ZiFuRoleItemView(FindChild("window/role"), ZifuRoleItemType.attackLog);
                roleItemView.gameObject.SetActive(false);

                gridItemList.Add(gridItemTemplate);

                btnSetPet.onClick = onBtnSetPetClick;

                // Both toggles share one handler; it ignores the toggle being switched off, so
                // each tab change runs its work once.
                togDefense.onStateChange = onTogChange;
                togAttack.onStateChange = onTogChange;
                // Makes the defense tab the one that starts active, so the view opens on the
                // defense log.
                togDefense.startsActive = true;
            }

        protected override void HandleAfterOpenView()
        {
            // Hides the role detail panel on each open so no stale entry shows until a row is
            // selected.
            roleItemView.gameObject.SetActive(false);
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void RegisterUpdateHandler()
        {
            // CancelUpdateHandler removes this same delegate; the two must stay paired or redraws
            // would repeat for each extra subscription.
            Singleton<ZiFuMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ZiFuMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<ZiFuMode>.Instance)
            {
                // Code 4 is the defense log and code 5 the attack log, and a log is redrawn only
                // if its tab is active. Page 1 means the log was replaced, so the scroll position
                // is reset and the first row selected; a later page was appended, so the position
                // is kept while the user scrolls.
                if (code == Singleton<ZiFuMode>.Instance.UPDATE_CODE_4)
                {
                    if (togDefense.value)
                    {
                        updateGrid(Singleton<ZiFuMode>.Instance.zifuDefenseLog.page == 1);
                    }
                }
                else if (code == Singleton<ZiFuMode>.Instance.UPDATE_CODE_5)
                {
                   if (togAttack.value)
                   {
                       updateGrid(Singleton<ZiFuMode>.Instance.zifuAttackLog.page == 1);
                   }
                }
            }
        }

        //领地防守战报切换按钮
        void onTogChange(bool state)
        {
            // Ignores the deactivation event of the tab being left.
            if(!state)return;
            if (isDefense)
            {
                // Asks for page 1; ZiFuMode replaces the stored log on page 1, and the reply
                // reaches DataUpdated as code 4 or 5.
                Singleton<ZiFuControl>.Instance.requestLog(ZiFuLogType.defense, 1);
                Singleton<ZiFuControl>.Instance.sendDefenseTips();
            }
            else
            {
                Singleton<ZiFuControl>.Instance.requestLog(ZiFuLogType.attack, 1);
            }
            roleItemView.gameObject.SetActive(false);
            btnSetPet.label.text = isDefense ? LanguageManager.GetWord("ZiFuLogView_100"): LanguageManager.GetWord("ZiFuLogView_200");
            txtTitle.text = isDefense ? LanguageManager.GetWord("ZiFuLogView_300") : LanguageManager.GetWord("ZiFuLogView_400");
            // Draws the cached log straight away, before the reply arrives.
            updateGrid(true);
            updatePetInfo();
        }

        //更新灵宝信息
        void updatePetInfo()
        {
            // Looks up the lineup group for the active tab; the fight total adds every slot's
            // getFight, while the count only counts slots whose lingbaoID is above zero.
            var vo = Singleton<LingBaoGroupMode>.Instance.groupDic[isDefense ? TRUMP_GROUP_TYPE.ZiFuDefense : TRUMP_GROUP_TYPE.ZiFuAttack];
            var voList = vo.GetLingBaoVOList();
            uint fightCount = 0;
            uint totalFight = 0;
            foreach (var pet in voList)
            {
                totalFight += pet.getFight();
                if (pet.lingbaoID > 0)
                {
                    fightCount++;
                }
            }

            txtPetFightValue.text = (isDefense ? LanguageManager.GetWord("ZiFuDefenseView_100"): LanguageManager.GetWord("ZiFuLogView_500")) + string.Format("[FED600]{0}[-]", totalFight);
            // Shown as a count over 4, so three filled slots give 3/4.
            txtPetCount.text = (isDefense ? LanguageManager.GetWord("ZiFuDefenseView_200") : LanguageManager.GetWord("ZiFuLogView_600")) + string.Format("[FED600]{0}[-]", string.Format("{0}/4", fightCount));
        }

        //更新战报列表
        void updateGrid(bool resetPosition = false)
        {
            var logList = isDefense ? Singleton<ZiFuMode>.Instance.zifuDefenseLog.info : Singleton<ZiFuMode>.Instance.zifuAttackLog.info;
            // An empty log shows the none panel instead of the list and leaves the rows untouched.
            rightGo.SetActive(logList.Count > 0);
            noneGo.SetActive(logList.Count <= 0);

            if (logList.Count <= 0) return;
            // Every pooled row is hidden first, so rows beyond the current log length stay hidden.
            foreach(var go in gridItemList){
                go.SetActive(false);
            }

            for(int i=0;i<logList.Count;i++)
            {
                var logData = logList[i];
                GameObject go;
                if (i < gridItemList.Count)
                {
                    go = gridItemList[i];
                }
                else
                {
                    // Grows the pool by cloning the template under the grid; the clone's own
                    // select child, if it has one, is hidden.
                    go = grid.gameObject.AddChild(gridItemTemplate);
                    gridItemList.Add(go);
                    var selectGo = NGUITools.FindChild(go, "select");
                    if (selectGo != null)
                    {
                        selectGo.SetActive(false);
                    }
                }

                // The row name is its index into the log, which onGridItemClick parses back with
                // int.Parse.
                go.name = i.ToString();
                go.SetActive(true);

                var labelName = NGUITools.FindInChild<UILabel>(go, "name");
                var labelGuild = NGUITools.FindInChild<UILabel>(go, "guild");
                var labelTime = NGUITools.FindInChild<UILabel>(go, "time");
                var labelResult = NGUITools.FindInChild<UILabel>(go, "result");
                var labelLost = NGUITools.FindInChild<UILabel>(go, "lost");

                labelLost.text = LanguageManager.GetWord("ZiFuDefenseView_300");

                // Log types 1 and 2 count as success.
                var isSuccess = logData.type == 1 || logData.type == 2;

                labelName.text = logData.attackInfo.name;
                if (string.IsNullOrEmpty(logData.attackInfo.guildName))
                {
                    labelGuild.text = string.Empty;
                }
                else
                {
                    labelGuild.text = string.Format("[FED600]{0}[-]", string.Format(LanguageManager.GetWord("ZiFuDefenseView_400"), logData.attackInfo.guildName));
                }

                var str = (isDefense ?LanguageManager.GetWord("ZiFuLogView_700"): LanguageManager.GetWord("ZiFuLogView_800")) + (isSuccess ? LanguageManager.GetWord("ZiFuLogView_900") : LanguageManager.GetWord("ZiFuLogView_1000"));
                // Success and failure get different color tags around the same text.
                labelResult.text = string.Format( isSuccess? "[db0d0d]{0}[-]":"[03cc04]{0}[-]",str);
                //time
                labelTime.text = TimeUtil.GetElapesdTimeDesc(logData.time);

                // Rewards show for types 1 and 3: type 0 gives isSuccess false and showItems
                // false, type 1 true and true, type 2 true and false, type 3 false and true. The
                // lost label shows exactly when the items are hidden.
                var showItems = (logData.type < 2 ? isSuccess : !isSuccess);

                NGUITools.SetActive(labelLost, !showItems);

                NGUITools.FindChild(go, "items").SetActive(showItems);
                // Always fills three reward slots; slots past robbedReward.Count are cleared, and
                // any reward beyond the third is not shown.
                for (int j = 0; j < 3; j++)
                {
                    // AddMissingComponent keeps a reused row from gaining a second ItemContainer.
                    var item = NGUITools.FindChild(go, "items/" + (j + 1)).AddMissingComponent<ItemContainer>().initContainer();
                    
                    if (j < logData.robbedReward.Count)
                    {
                        item.setGoods(logData.robbedReward[j].key, 0, true);
                        item.updateGoodsSprite();
                        item.setItemCount(logData.robbedReward[j].val, true, false);
                    }
                    else
                    {
                        item.Clear();
                    }
                }
                //setBtn
                NGUITools.FindInChild<UIWidgetContainer>(go, "bg").onClick = onGridItemClick;
            }
            if (resetPosition)
            {
                scrollView.ResetPosition();
                // Selects the first grid child if it is active, which fills the role panel with
                // log entry 0.
                if (grid.transform.childCount > 0)
                {
                    var child = grid.transform.GetChild(0);
                    if (child.gameObject.activeSelf)
                    {
                        onGridItemClick(grid.transform.GetChild(0).FindChild("bg").gameObject);
                    }
                }
            }

            // Lays out the rows again after the activation changes and any new clones.
            grid.Reposition();
        }

        #region 元素点击
        //战报被点击
        private void onGridItemClick(GameObject go)
        {
            if (Singleton<ZiFuMode>.Instance.zifuDefenseLog.info == null) return;
            // go is the row's bg widget, so its parent is the row itself, whose name holds the
            // index.
            var parent = go.transform.parent;
            setSelect(parent);
            var index = int.Parse(parent.gameObject.name);
            // Reads attackInfo from the active tab's log at the parsed index.
            showRoleInfo(isDefense ? Singleton<ZiFuMode>.Instance.zifuDefenseLog.info[index].attackInfo : Singleton<ZiFuMode>.Instance.zifuAttackLog.info[index].attackInfo);
        }

        private void setSelect(Transform parent)
        {
            selectGo.gameObject.SetActive(true);
            // Reparents the highlight under the row and resets its scale and position so it sits
            // exactly on that row.
            selectGo.parent = parent;
            selectGo.localScale = UnityEngine.Vector3.one;
            selectGo.localPosition = Vector3.zero;
        }

        void showRoleInfo(PCustomDataType.PZifuAttack data) 
        {
            // The tab also sets the role panel's mode, which changes its button and notice texts.
            roleItemView.updateView(data, isDefense ? ZifuRoleItemType.defenseLog : ZifuRoleItemType.attackLog);
        }

        /// <summary>
        /// 设置灵宝阵容按钮
        /// </summary>
        /// <param name="go"></param>
        private void onBtnSetPetClick(GameObject go)
        {
            // Both tabs open the same group panel; the attack tab first relabels its OK button and
            // uses a callback that also closes the panel.
            if (isDefense)
            {
                Singleton<Com.Game.Module.Trump.LingBaoGroupPanel>.Instance.ShowPanel(TRUMP_GROUP_TYPE.ZiFuDefense, choiceTrumpBack);
            }
            else
            {
                Singleton<Com.Game.Module.Trump.LingBaoGroupPanel>.Instance.SetOkBtnLabel(LanguageManager.GetWord("LingBaoGroupPanel_200"));
                Singleton<Com.Game.Module.Trump.LingBaoGroupPanel>.Instance.ShowPanel(TRUMP_GROUP_TYPE.ZiFuAttack, choiceTrumpBack2);
            }
            
        }

        /// <summary>
        /// 防守阵容--灵宝阵容选择回调
        /// </summary>
        /// <param name="vo"></param>
        void choiceTrumpBack(Com.Game.Module.Trump.LingBaoGroupVO vo)
        {
            var list = Singleton<LingBaoGroupMode>.Instance.GetGroupPTrumpSetList(TRUMP_GROUP_TYPE.ZiFuDefense);
                // Saves the defense group, then refreshes the fight value and slot count labels.
                Singleton<Com.Game.Module.Trump.LingBaoGroupControl>.Instance.SaveGroup(TRUMP_GROUP_TYPE.ZiFuDefense);
                updatePetInfo();
        }

        /// <summary>
        /// 攻打阵容阵容--灵宝阵容选择回调
        /// </summary>
        /// <param name="vo"></param>
        void choiceTrumpBack2(Com.Game.Module.Trump.LingBaoGroupVO vo)
        {
            var list = Singleton<LingBaoGroupMode>.Instance.GetGroupPTrumpSetList(TRUMP_GROUP_TYPE.ZiFuAttack);
            Singleton<Com.Game.Module.Trump.LingBaoGroupControl>.Instance.SaveGroup(TRUMP_GROUP_TYPE.ZiFuAttack);
            updatePetInfo();
            // Unlike the defense callback, this one also closes the group panel after saving.
            Singleton<Com.Game.Module.Trump.LingBaoGroupPanel>.Instance.CloseView();
        }
        #endregion

        /// <summary>
        /// The defense toggle's state alone decides which log, labels and lineup group the view
        /// uses.
        /// </summary>
        bool isDefense { get { return togDefense.value; } }
    }
}
