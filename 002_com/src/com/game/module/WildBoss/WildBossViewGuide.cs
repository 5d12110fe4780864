/*
 * Lists every configured wild boss with a countdown label. Init builds one pooled WildBossGuidItem
 * per SysWildBossVo row. Opening the view requests boss states, and the reply arrives as
 * WildBossMode event 1003, which pushes each boss's state into its item. While the view is open,
 * Update refreshes the countdown text at most about once a second.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.Public.Rules;
using com.game.sound;
using com.game.module.test;
using Com.Game.Module.Manager;
using UnityEngine;

namespace com.game.module.WildBoss
{
    /// <summary>
    /// 野外BOSS界面
    /// </summary>
    public class WildBossViewGuide : BaseView<WildBossViewGuide>
    {
        UILabel lab_countDown;
        
        ItemAsynCreater bossList;
        List<SysWildBossVo> bossVOList = null;

        float lastRequestInfoListTime = -5;
        /// <summary>
        /// Starting at -1 makes the first Update refresh the countdown at once.
        /// </summary>
        float lastUpdateDownCountTime = -1;//上次更新倒计时的时间

        public WildBossViewGuide()
        {
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return 117;
            }
        }


        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("rule").onClick = (e) =>
            {
                // Opens the rules window for this view's panel id, 117.
                RulesView.instance.ShowWindow(panelID, null);
            };
            lab_countDown = FindInChild<UILabel>("lab_countDown");
            bossList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("panel/grid"));
            bossList.itemTemplete = FindChild("panel/grid/item");

            bossVOList = BaseDataMgr.instance.GetDataListByType<SysWildBossVo>();
            for (int i = 0; i < bossVOList.Count; i++)
            {
                SysWildBossVo tmpVo = bossVOList[i];
                // Items are taken from the pool by index, so item i always matches bossVOList[i].
                WildBossGuidItem tmpItem = bossList.GetPoolItem<WildBossGuidItem>(i);
                tmpItem.setInfo(tmpVo, i);
            }
            // Sets the countdown right away so the label is filled before the first Update tick.
            lab_countDown.text = Singleton<WildBossMode>.Instance.GetDownCountStr();

            bossList.Reposition();
        }

        protected override void HandleAfterOpenView()
        {
            // The reply is handled in DataUpdated under code 1003.
            Singleton<WildBossControl>.Instance.RequestBossStates();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<WildBossMode>.Instance.dataUpdated += DataUpdated;
            
        }

        public override void CancelUpdateHandler()
        {
            Singleton<WildBossMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only code 1003 is handled, and every other code is ignored.
            switch (code)
            {
                case 1003:
                    var dic = Singleton<WildBossMode>.Instance.bossStateDic;
                    foreach (GameObject go  in bossList.itemList)
	                {
		                WildBossGuidItem item = go.GetComponent<WildBossGuidItem>();
                        uint tmpNum = 0;
                        // If the dictionary has no entry for a boss, TryGetValue leaves tmpNum at
                        // 0, so that boss gets state 0.
                        dic.TryGetValue((uint)item.bossVO.id, out tmpNum);
                        item.SetState(tmpNum);
	                }
                    break;
            }
        }

        public override void Update()
        {
            if (IsOpened == false) return;
            

            // Throttles the countdown refresh. If the last refresh was at 10.2 seconds, the next
            // one waits until real time passes 11.2. It also waits until actTimes is set.
            if (Time.realtimeSinceStartup - lastUpdateDownCountTime > 1 && lab_countDown != null &&
                Singleton<WildBossMode>.Instance.actTimes!=null)
            {
                lab_countDown.text = Singleton<WildBossMode>.Instance.GetDownCountStr();
                lastUpdateDownCountTime = Time.realtimeSinceStartup;
            }
        }
    }


}
