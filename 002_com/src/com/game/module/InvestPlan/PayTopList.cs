/*
 * Shows one top-up ranking activity, chosen by an index into InvestPlanMode.ListPayRank. It fills
 * the description, time window, the player's top-up amount and rank, and one row per ranked role
 * with that role's rewards. When the view opens, it asks InvestPlanControl for fresh data and
 * draws what is cached at once. It draws again when InvestPlanMode raises UPDATE_PAYTOPLIST.
 * Because the view is kept rather than destroyed, grid rows are named by their position and reused
 * between opens.
 */
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.module.Mall;
using com.game.module.test;
using com.game.module.Trump;
using com.game.Public.Message;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using Com.Game.Utils;
using UnityEngine;

namespace com.game.module.InvestPlan
{
    class PayTopList:BaseView<PayTopList>
    {
        private UILabel labDesc;
        private UILabel labTime;
        private UILabel labCount;
        private UILabel labRanking;
        private Button btnGoTo;
        private UIGrid grid;
        private GameObject itemMode;

        /// <summary>
        /// Position in ListPayRank of the activity to show. It is set by OpenView(int) and keeps
        /// its last value otherwise.
        /// </summary>
        int index = 0;

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }
        protected override void Init()
        {
            labDesc = FindInChild<UILabel>("info");
            labTime = FindInChild<UILabel>("time");
            labCount = FindInChild<UILabel>("count");
            labRanking = FindInChild<UILabel>("ranking");

            btnGoTo = FindInChild<Button>("btn_go");

            grid = FindInChild<UIGrid>("items/grid");
            // Child "0" is both the clone template and the first row, since rows are found by
            // their index name.
            itemMode = FindChild("items/grid/0");

            // Each time the grid repositions, the scroll view is reset so the list snaps back into
            // view.
            grid.onReposition = FindInChild<UIScrollView>("items").ResetPosition;
        }

        protected override void HandleAfterOpenView()
        {
            // The request does not block. The first UpdateView below uses cached data, and the
            // reply triggers a redraw through DataUpdated.
            Singleton<com.game.module.InvestPlan.InvestPlanControl>.Instance.GetPayTopListInfo();

            UpdateView();
        }

        void UpdateView()
        {
            // An index past the end of the list leaves the view showing whatever it drew before.
            if (Singleton<com.game.module.InvestPlan.InvestPlanMode>.Instance.ListPayRank.Count <= index)
                return;

            PCustomDataType.PPayRankActivity PRA = Singleton<InvestPlanMode>.Instance.ListPayRank[index];

            // Only these two activity types rebind the button. Any other type keeps the previous
            // handler and label.
            if (PRA.type == (byte)IA_Type.PRECH)
            {
                btnGoTo.onClick = (o) =>
                {
                    Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
                };
                btnGoTo.label.text = LanguageManager.GetWord("PayTopList_700");//"前往充值";
            }
            else if (PRA.type == (byte)IA_Type.PERCH)
            {
                btnGoTo.onClick = (obj) =>
                {
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item,StoreShopConst.StoreType.DAILY);
                };
                btnGoTo.label.text = LanguageManager.GetWord("PayTopList_800");//"前往每日充值";
            }

            labDesc.text = PRA.desc;

            // Zero start and end times mean the activity never expires; any other pair is
            // formatted as a start and end range.
            if (PRA.startTime == 0 && PRA.endTime == 0)
            {
                labTime.text = LanguageManager.GetWord("PayTopList_600");//"永久";
            }
            else
            {
                labTime.text = string.Format(LanguageManager.GetWord("PayTopList_100"), TimeUtil.GetTimemmddHhmm(PRA.startTime)
                    , TimeUtil.GetTimemmddHhmm(PRA.endTime));
            }

            labCount.text = PRA.myDiam.ToString();


            int rank = 0;
            int num = PRA.list.Count;
            // Loops over the larger of the entry count and the existing row count, so leftover
            // rows get hidden. For example, 5 old rows and 3 entries hide rows "3" and "4".
            num = Mathf.Max(num, grid.transform.childCount);
            for (int i = 0; i < num; i++)
            {
                if (PRA.list.Count <= i)
                {
                    grid.transform.FindChild(i.ToString()).gameObject.SetActive(false);
                    continue;
                }

                PCustomDataType.PPayRankRole PPRR = PRA.list[i];

                Transform item = grid.transform.FindChild(i.ToString());
                // A missing row is cloned from the template and then named by its index, so the
                // next draw can find it.
                if (item == null)
                {
                    item = NGUITools.AddChild(grid.gameObject, itemMode).transform;
                }
                item.name = i.ToString();
                item.gameObject.SetActive(true);
                initItem(item.gameObject, PPRR);

                //获取自己的排名
                if (PPRR.id == MeVo.instance.Id)
                    rank = PPRR.rank;
            }

            // When the player is not listed, the label shows the list size plus "+", for example
            // "10+" for ten entries.
            labRanking.text = rank > 0 ? rank.ToString() : PRA.list.Count + "+";

        }

        private void initItem(GameObject obj, PCustomDataType.PPayRankRole prr)
        {
            NGUITools.FindInChild<UILabel>(obj, "ranking").text = string.Format(LanguageManager.GetWord("PayTopList_200"), prr.rank);
            var server = NGUITools.FindInChild<UILabel>(obj, "server");
            var name = NGUITools.FindInChild<UILabel>(obj, "name");
            var count = NGUITools.FindInChild<UILabel>(obj, "count");
            // An entry with no name is an empty slot. It shows a placeholder text and hides the
            // server and amount.
            if (string.IsNullOrEmpty(prr.name))
            {
                NGUITools.SetActive(server, false);
                name.text = LanguageManager.GetWord("PayTopList_300"); //"暂无上榜玩家";
                NGUITools.SetActive(count, false);
            }
            else
            {
                server.text = Singleton<RoleMode>.Instance.GetServerName(prr.serverId);
                name.text = prr.name;
                count.text = prr.payDiam.ToString();
                NGUITools.SetActive(server, true);
                NGUITools.SetActive(count, true);
            }

            NGUITools.FindInChild<UILabel>(obj, "full").text = string.Format(LanguageManager.GetWord("PayTopList_500"), prr.addMin);

            // Slots item0 to item2 show up to three base rewards, each a key and value pair of
            // goods id and count. Slots without a reward are hidden.
            for (int i = 0; i < 3; i++)
            {
                var itembox = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(obj, "item" + i)).initContainer();
                if (i < prr.reward.Count)
                {
                    itembox.setGoods((uint)prr.reward[i].key, 0U, true);
                    itembox.updateGoodsSprite();
                    itembox.setItemCount((uint)prr.reward[i].val, true, false);
                }
                itembox.SetActive(i < prr.reward.Count);
            }

            // Slot item3 shows only the first extra reward; any further extra rewards are not
            // shown.
            var addItembox = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(obj, "item3")).initContainer();
            if (prr.addReward.Count > 0)
            {
                addItembox.setGoods((uint)prr.addReward[0].key, 0U, true);
                addItembox.updateGoodsSprite();
                addItembox.setItemCount((uint)prr.addReward[0].val, true, false);
            }
            addItembox.SetActive(prr.addReward.Count > 0);
        }

        /// <summary>
        /// Pairs with CancelUpdateHandler, so the view follows InvestPlanMode only while the
        /// handler is registered.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Other update codes from InvestPlanMode are ignored.
            if (code == Singleton<InvestPlanMode>.Instance.UPDATE_PAYTOPLIST)
            {
                UpdateView();
            }
        }

        public void OpenView(int index)
        {
            // The index is stored before opening, because HandleAfterOpenView draws from it.
            this.index = index;
            OpenView();
        }
    }
}
