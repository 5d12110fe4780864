/*
 * Guild boss selection screen with five boss items, an honor value with a press-and-hold vigour
 * tip, and a rules link. On open it requests fresh boss info from GuildBossControl and draws at
 * once from the cached GuildBossMode state. Later UPDATE_BOSS_INFO events from GuildBossMode and
 * UPDATE_GUILD_INFO events from GuildMode redraw it. Drawing fills each item from the boss config
 * and centers the grid on the current boss while keeping the centered item off both ends of the
 * row. It records the centered boss's map in GuildBossMode.CenterMapId.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.Public.Confirm;
using Com.Game.Module.Trump;
using com.game.Public.Message;
using com.u3d.bases.debug;
using com.game.module.test;
using com.game.manager;


namespace Com.Game.Module.Guild.GuildBoss
{
    public class GuildBossView : BaseView<GuildBossView>
    {
        private UILabel txtRule;
        private UILabel labRongyu;
        private Button btnRongyu;
        private GameObject activeTip;
        private UILabel labTip;
        private GuildBossCenterOnChild guildbossCenter;
        private List<GuildBossItem> itemList;
        public Button btnClose;
        public override string url
        {
            get { return "UI/Guild/GuildBossView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        /// <summary>
        /// This is the same id that the rule label passes to RulesView.ShowWindow.
        /// </summary>
        public override int panelID
        {
            get
            {
                return 64;
            }
        }

        protected override void Init()
        {
            txtRule = FindInChild<UILabel>("boss/rule");
            btnRongyu = FindInChild<Button>("boss/rongyu/background");
            labRongyu = FindInChild<UILabel>("boss/rongyu/value");
            activeTip = FindChild("boss/activetip");
            labTip = FindInChild<UILabel>("boss/activetip/kuang/label_goods_tip");
            activeTip.SetActive(false);

            // The grid must exist before InitItemList runs, because that method looks for the
            // grid's children item0 to item4.
            guildbossCenter = NGUITools.AddMissingComponent<GuildBossCenterOnChild>(FindChild("boss/Items/Grid"));           
            InitItemList();

            NGUITools.FindInChild<UIWidgetContainer>(txtRule.gameObject, string.Empty).onClick = delegate(GameObject go)
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(64, null);
            };

            // The tip is visible only while the button is held. It shows the maximum vigour and
            // the current/maximum ratio from GuildMode.
            btnRongyu.onPress = delegate(GameObject go, bool state)
            {
                if (state)
                {
                    activeTip.SetActive(true);
                    labTip.text = LanguageManager.GetWord("GuildBossView_100") + Singleton<GuildMode>.Instance.maxDevoteVigour + LanguageManager.GetWord("GuildBossView_200") + Singleton<GuildMode>.Instance.devoteVigour + "/" + Singleton<GuildMode>.Instance.maxDevoteVigour;
                }
                else
                {
                    activeTip.SetActive(false);
                }
            };

            btnClose = FindInChild<Button>("btn_return");
            btnClose.onClick = CloseOnClick;

        }

        public override bool isDestroy
        {
            get { return true; }
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        private void InitItemList() 
        {
            itemList = new List<GuildBossItem>();       
            // The list has a fixed count of five slots, one per boss config row.
            for (int i = 0; i < 5; i++)
            {
                GameObject item = NGUITools.FindChild(guildbossCenter.gameObject, "item" + i);
                GuildBossItem bossItem = NGUITools.AddMissingComponent<GuildBossItem>(item);            
                itemList.Add(bossItem);
            }
        }

        private void ChallengeOnClick(GameObject obj)
        {
            GuildBossItem item = obj.GetComponent<GuildBossItem>();
            if (item.IsFightMap)
            {
            }
        }

        protected override void HandleAfterOpenView()
        {
            // The reply arrives later as a GuildBossMode update; until then, the immediate draw
            // shows cached data.
            Singleton<GuildBossControl>.Instance.RequestGuildBossInfo();
            UpdateBossInfo();
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void Destroy()
        {
            base.Destroy();
            // Each boss item has its own teardown, which runs after the base view's.
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].Destroy();
            }
        }

        public override void RegisterUpdateHandler()
        {
            // The same method groups are removed in CancelUpdateHandler, so each subscription
            // added here has a matching removal.
            Singleton<GuildBossMode>.Instance.dataUpdated += UpdateBossInfoHandle;
            Singleton<GuildMode>.Instance.dataUpdated += UpdateMyGuildInfoHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildBossMode>.Instance.dataUpdated -= UpdateBossInfoHandle;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateMyGuildInfoHandle;
        }

        private void UpdateMyGuildInfoHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_GUILD_INFO == type)
            {
                // Only guild info updates refresh the honor label; other GuildMode update types
                // are ignored.
                labRongyu.text = Singleton<GuildMode>.Instance.active.ToString();
            }
        }

        private void UpdateBossInfo()
        {
            // Nothing is drawn until info for the current boss sequence is cached, so an open
            // before any server reply leaves the items unchanged.
            byte bossSeqId = Singleton<GuildBossMode>.Instance.bossSeq;           
            //更新个人信息               
            if (!Singleton<GuildBossMode>.Instance.bossInfos.ContainsKey(bossSeqId)) return;

            labRongyu.text = Singleton<GuildMode>.Instance.active.ToString();
            // seqId runs from 1 to 5 alongside index i, so slot i shows boss config row i + 1.
            uint seqId = 1;
            for (int i = 0; i < itemList.Count; ++i)
            {
                GuildBossItem item = itemList[i];
                item.Init();
                var vo = BaseDataMgr.instance.GetDataById<com.game.data.SysGuildBossVo>(seqId);
                item.Set(vo);
                //切换到当前Boss挑战的地图
                if ((uint)vo.map == Singleton<GuildBossMode>.Instance.MapId)
                {
                    // When the current boss sits in an end slot, its neighbour is centered
                    // instead. Current sequence 1 centers slot 1 with sequence 2's config, and
                    // current sequence 5 centers slot 3 with sequence 4's. CenterMapId takes the
                    // centered boss's map, not MapId.
                    if (i == 0)
                    {
                        vo = BaseDataMgr.instance.GetDataById<com.game.data.SysGuildBossVo>(seqId + 1);  //当前副本的后一个（第一个）
                        Singleton<GuildBossMode>.Instance.CenterMapId = (uint)vo.map;
                        guildbossCenter.OpenItem(itemList[1], 1, vo);
                    }
                    else
                        if (i == itemList.Count - 1)
                        {
                            vo = BaseDataMgr.instance.GetDataById<com.game.data.SysGuildBossVo>(seqId - 1);  //当前副本的前一个（倒数最后）
                            Singleton<GuildBossMode>.Instance.CenterMapId = (uint)vo.map;
                            guildbossCenter.OpenItem(itemList[itemList.Count - 2], itemList.Count - 2, vo);
                        }
                        else
                        {
                            Singleton<GuildBossMode>.Instance.CenterMapId = (uint)vo.map;
                            guildbossCenter.OpenItem(item, i, vo);
                        }
                }
                seqId++;
            }
        }

        private void UpdateBossInfoHandle(object sender, int type)
        {
            if (Singleton<GuildBossMode>.Instance.UPDATE_BOSS_INFO == type)
            {
                UpdateBossInfo();
            }
        }
        public void ShowModel(bool value)
        {
            // Before Init has built the list there is nothing to toggle.
            if (itemList == null) return;
            for (int i = 0; i < itemList.Count; i++)
            {
                // Only items whose display and its GoBase object both exist are shown or hidden.
                if (itemList[i].display != null && itemList[i].display.GoBase)
                {
                    itemList[i].display.GoBase.SetActive(value);
                }
            }
        }
    }
}
