/*
 * Handles server replies and the per-stage entry UI for exploration dungeons. ExplorationControl
 * registers two network commands whose decoded messages update ExplorationMode; an error code on
 * the refresh reply stops the update and shows the error. ExplorationItemView binds one stage
 * entry's widgets in its constructor and fills them from SysExploration config in updateView. Its
 * fight button checks the entry count and end timestamp before changing scene. Its sweep button
 * goes through a confirmation, plus a purchase confirmation when the bag holds too few sweep
 * goods, before requesting a fast fight.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.utils;
using com.game.vo;
using Proto;
using UnityEngine;
using Com.Game.Module.Exploration;
using com.net;
using com.net.interfaces;
using com.game.module.map;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using com.game.Public.Message;
using System.Collections.Generic;
using Com.Game.Module.Copy;
using com.game.module.test;
using Com.Game.Module.Waiting;
using com.game.consts;

namespace Com.Game.Module.Exploration
{
    public class ExplorationControl : BaseControl<ExplorationControl>
    {
        public ExplorationControl()
        {

        }
        protected override void NetListener()
        {
            // Maps the command ids to the handlers that read each message from the data stream.
            AppNet.main.addCMD("2078", (NetMsgCallback)Fun_8_30);
            AppNet.main.addCMD("2079", (NetMsgCallback)Fun_8_31);
        }

        public void Fun_8_30(INetData data)
        {
            DungeonExplorationMsg_8_30 msg = new DungeonExplorationMsg_8_30();
            msg.read(data.GetMemoryStream());
            Singleton<ExplorationMode>.Instance.updateAllData(msg);
        }

        public void Fun_8_31(INetData data)
        {
            DungeonRefreshExplorationMsg_8_31 msg = new DungeonRefreshExplorationMsg_8_31();
            msg.read(data.GetMemoryStream());
            // A non-zero code shows the error and leaves ExplorationMode unchanged.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ExplorationMode>.Instance.updateList(msg);
        }

        public void OpenView()
        {
            Singleton<ExplorationView>.Instance.OpenView();
        }

    }


    /// <summary>
    /// One stage entry. updateView must run before any button is used, because the button handlers
    /// read data.
    /// </summary>
    class ExplorationItemView
    {
        public GameObject gameObject;
        //星星区域
        private GameObject starsParetObj;
        //奖励区域
        private GameObject itemsParetObj;
        //挑战按钮
        public Button btnFight;
        //扫荡按钮
        public Button btnSweep;
        //标题
        private UILabel txtTitle;
        //描述
        private UILabel txtDesc;
        //关卡图片
        private UISprite pic;
        //问号
        private Button btnQuestion;

        //星星
        private List<UISprite> stars;
        //奖励项
        private List<ItemContainer> items;
        //提示
        public GameObject tips;

        public ExplorationItemView(GameObject go)
        {
            stars = new List<UISprite>();
            items = new List<ItemContainer>();
            gameObject = go;
            init();
        }


        public SysExploration data
        {
            get;
            private set;
        }

        public void init()
        {
            btnFight = NGUITools.FindInChild<Button>(gameObject, "btn_fight");
            btnQuestion = NGUITools.FindInChild<Button>(gameObject, "question");
            txtTitle = NGUITools.FindInChild<UILabel>(gameObject, "title");
            txtDesc = NGUITools.FindInChild<UILabel>(gameObject, "desc");
            pic = NGUITools.FindInChild<UISprite>(gameObject, "pic");
            tips = NGUITools.FindChild(gameObject, "tips");
            tips.SetActive(false);
            btnSweep = NGUITools.FindInChild<Button>(gameObject, "btn_sd");
            // Sweep is offered only from level 42. Below that, the fight button moves to x = 0 to
            // take the centre. The level is checked once, at construction.
            if (MeVo.instance.Level >= 42)
            {
                btnSweep.SetActive(true);
            }
            else
            {
                btnSweep.SetActive(false);
                btnFight.transform.localPosition = new Vector3(0, btnFight.transform.localPosition.y, 0);
            }

            starsParetObj = NGUITools.FindChild(gameObject, "stars");
            itemsParetObj = NGUITools.FindChild(gameObject, "items");
            // Stars and reward slots are children named "1" to "3"; list index 0 holds child "1".
            for (int i = 1; i <= 3; i++)
            {
                stars.Add(NGUITools.FindInChild<UISprite>(starsParetObj,i.ToString()));
                items.Add( NGUITools.FindChild(itemsParetObj,i.ToString()).AddComponent<ItemContainer>().initContainer());
            }
            btnQuestion.onPress = onBtnQuestinPress;
            btnFight.onClick = onFightClick;
            btnSweep.onClick = SweepOnClick;
        }

        public void updateView(uint id)
        {
            data = BaseDataMgr.instance.GetDataById<SysExploration>(id);
            txtTitle.text = data.name;
            txtDesc.text = data.desc;
            pic.spriteName = data.res_id.ToString();
            for (int i = 0; i < 3; i++)
            {

                // Shows the first data.star stars, e.g. star 2 shows the first two.
                NGUITools.SetActive(stars[i], i < data.star);

            }
            // Shifts the stars right by 32 per missing star to keep them centred, e.g. 1 star
            // gives x = 64.
            starsParetObj.transform.localPosition = new Vector3((3-data.star)*32, starsParetObj.transform.localPosition.y);

            //奖励配置
            int[] goodsIdAndCounts =  StringUtils.GetStringToInt(data.reward_show);
            for (int i = 0; i < items.Count; i++)
            {
                if (i < goodsIdAndCounts.Length)
                {
                    items[i].setGoods((uint)goodsIdAndCounts[i], 0);
                    items[i].updateGoodsSprite();
                    items[i].SetActive(true);
                }
                else
                {
                    items[i].SetActive(false);
                }
            }
            // Centres the rewards with 35 per unused slot, e.g. 2 rewards give x = 35.
            itemsParetObj.transform.localPosition = new Vector3((3 - goodsIdAndCounts.Length) * 35, itemsParetObj.transform.localPosition.y);

        }


        //问号Press回调
        private void onBtnQuestinPress(GameObject go, bool state)
        {
            // While the question button is held, the tip shows the map description; it hides on
            // release.
            if (state)
            {
                SysMapVo mapVo = BaseDataMgr.instance.GetMapVo((uint)data.map_id);
                NGUITools.FindInChild<UILabel>(tips, "txt").text = mapVo.desc;
            }
            tips.SetActive(state);
        }
        //挑战按钮Click回调
        private void onFightClick(GameObject go)
        {
            // Seconds until the mode's end timestamp; a positive value blocks entry. The
            // entry-count limit is checked first, so its message wins when both apply.
            int time = Singleton<ExplorationMode>.Instance.endTimestamp - ServerTime.Instance.Timestamp;
            if (Singleton<ExplorationMode>.Instance.data.enterCounter >= Singleton<ExplorationMode>.Instance.enterCountMax)
            {
                MessageManager.ShowError(LanguageManager.GetWord("ExplorationItemView_100"));
                return;
            }
            else if (time > 0)
            {
                MessageManager.ShowError(LanguageManager.GetWord("ExplorationItemView_200"));
                return;
            }
            choiceTrumpBack();
        }

        //挑战副本
        private void choiceTrumpBack()
        {
            Singleton<MapMode>.Instance.changeScene((uint)data.map_id, false, 0, 0);
        }

        //点击扫荡回调
        private void SweepOnClick(GameObject go) 
        {
            // Only confirming this alert runs sweepBefor; cancelling does nothing.
            ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("ExplorationItemView_300"), string.Empty, sweepBefor, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void sweepBefor()
        {
            // A sweep needs 5 of the sweep goods. When short, the cost is the first diamond value
            // of price entry 1100 times the shortfall, e.g. 2 in the bag at 10 each costs 30. The
            // sweep then runs only after a second confirmation.
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(GoodsConst.SD_GOODS_ID)<5)
            {
                string jjbName = BaseDataMgr.instance.getGoodsVo(GoodsConst.SD_GOODS_ID).name;
                int[] price = StringUtils.GetStringToInt(BaseDataMgr.instance.GetSysPriceVos(1100).diam);
                int cost = price[0] * (5 - Singleton<GoodsMode>.Instance.getGoodsCountInBag(GoodsConst.SD_GOODS_ID));
                ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("FastFightView_700"), jjbName, cost), "DAMIN_SD", sweepFB,
                                         LanguageManager.GetWord("ConfirmView.Ok"),
                                         null,
                                         LanguageManager.GetWord("ConfirmView.Cancel"));
            }
            else
            {
                sweepFB();
            }
        }

        private void sweepFB()
        {
            // Requests one fast fight of the stage's map and opens the waiting view, delayed and
            // tied to the sweep button.
            Singleton<CopyPointMode>.Instance.ApplyFastFight((uint)data.map_id, 1);
            Singleton<WaitingView>.Instance.DelayOpenView(btnSweep);

        }


        /// <summary>
        /// Drops the star and reward lists, so the entry cannot be updated again afterwards.
        /// </summary>
        public void destroy()
        {
            stars = null;
            items = null;
        }
    }
}
