/*
 * Sends goods requests for module 5 (item list, use, batch use, combine, quick buy) over
 * AppNet.gameNet and handles the replies registered in NetListener. Each request writes its fields
 * with Module_5 into a MemoryStream before sending, and each handler reads its own message type
 * from the reply stream. Use, batch use and sell replies close WaitingView. When such a reply
 * matches GoodsView's currentGoods, the handler closes GoodsDetailView at a remaining count of 0,
 * or else resets its count to 1, stores the new count and redraws it. List, delete and quick-buy
 * replies are passed to GoodsMode, and reward lists go to CommonNewItemsAlertView.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using com.game.consts;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Role.Goods;
using Proto;
using com.game.data;
using PCustomDataType;
using System.IO;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using com.net;
using com.game;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.manager;
using com.game.module.Trump;
using com.game.vo;
using Com.Game.Module.Waiting;
using com.game.utils;

namespace Com.Game.Module.Role
{
    public class GoodsControl : BaseControl<GoodsControl>
    {
        //是否是在登录后第一次updateGoodsInfo
        public bool isFirstUpdateGoodsInfo = true;

        public GoodsControl()
        {

        }
        /// <summary>
        /// Each command key is paired with a handler. The handler suffix matches the module and
        /// command numbers used by the send calls; for example, UseGoods sends 5,3 and Fun_5_3
        /// handles the use reply.
        /// </summary>
        protected override void NetListener()
        {
            //道具列表信息
            AppNet.main.addCMD("1281", Fun_5_1);
            //道具删除信息
            AppNet.main.addCMD("1282", Fun_5_2);
            //使用道具
            AppNet.main.addCMD("1283", Fun_5_3);
            //批量使用道具
            AppNet.main.addCMD("1284", Fun_5_4);
            //出售道具
            AppNet.main.addCMD("1285", Fun_5_5);
            //合成
            AppNet.main.addCMD("1288", Fun_5_8);
            //快捷购买
            AppNet.main.addCMD("1292", Fun_5_12);
            //消耗道具快捷使用
            AppNet.main.addCMD("1301", Fun_5_21);
		}

        //消耗道具快捷使用
        private void Fun_5_21(INetData receiveData)
        {
            // Adds every reward pair to the alert, then sets the title. addComplete runs only
            // after all items have been added.
            GoodsRewardPopUpMsg_5_21 fun = new GoodsRewardPopUpMsg_5_21();
            fun.read(receiveData.GetMemoryStream());
            for (int i = 0; i < fun.reward.Count; i++)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(fun.reward[i].key, fun.reward[i].val);
            }
            Singleton<CommonNewItemsAlertView>.Instance.setTitle( LanguageManager.GetWord("MallMode_100"));
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
        }

		/// <summary>
		/// 获得道具信息
		/// </summary>
		public void RequestGoodsInfo(byte repos)
        {
            // The repos byte is sent unchanged; Fun_5_1 acts only on replies whose repos is 1.
            MemoryStream ms = new MemoryStream();
            Module_5.write_5_1(ms, repos);
			AppNet.gameNet.send(ms, 5, 1);
		}

        public void combineGoods(uint goodsId, uint num)
        {
			MemoryStream ms = new MemoryStream();
			// The count is narrowed to ushort, so only the low 16 bits of num are sent.
			Module_5.write_5_8(ms, goodsId, (ushort)num);
			AppNet.gameNet.send(ms, 5, 8);
		}

		/// <summary>
		/// 使用道具
		/// </summary>
        public void UseGoods(uint id,string name)
        {
			MemoryStream ms = new MemoryStream();
			// GoodsDetailView passes the bag entry's id here, not its goodsId.
			Module_5.write_5_3(ms, id, name);
			AppNet.gameNet.send(ms, 5, 3);
		}

		/// <summary>
		/// 批量使用道具
		/// </summary>
        public void UseGoodsMany(uint id, ushort count)
        {
			MemoryStream ms = new MemoryStream();
			Module_5.write_5_4(ms, id,count);
			AppNet.gameNet.send(ms, 5, 4);
		}
        //道具列表信息
        private void Fun_5_1(INetData data)
        {
            GoodsInfoMsg_5_1 fun = new GoodsInfoMsg_5_1();
            fun.read(data.GetMemoryStream());
            // Replies for any repos other than 1 are read but otherwise ignored.
            if (fun.repos == 1)
            {
                List<PGoods> goodsInfo = fun.goodsInfo;
                for (int i = 0; i < goodsInfo.Count; i++)
                {
                    // Without a current goods entry there is no detail view to update, so the loop
                    // stops.
                    if (Singleton<GoodsView>.Instance.currentGoods == null)
                        break;
                    // Matches on the bag entry id. A count of 0 closes the detail view; any other
                    // count is stored and redrawn, and all of this happens before GoodsMode
                    // receives the list.
                    if (goodsInfo[i].id == Singleton<GoodsView>.Instance.currentGoods.id)
                    {
                        if (goodsInfo[i].count == 0)
                        {
                            Singleton<GoodsDetailView>.Instance.CloseView();
                        }
                        else
                        {
                            Singleton<GoodsDetailView>.Instance.currentUseCount = 1;
                            Singleton<GoodsView>.Instance.currentGoods.count = goodsInfo[i].count;
                            Singleton<GoodsDetailView>.Instance.showGoodsDetail(Singleton<GoodsView>.Instance.currentGoods);
                        }
                    }
                }
                // After the detail view, the list is handed to GoodsMode, then the drop popup
                // opens and the alchemy material counts are refreshed.
                Singleton<GoodsMode>.Instance.UpdateGoodsInfo(goodsInfo);
                isFirstUpdateGoodsInfo = false;

                //掉落道具弹出框
                Singleton<GetItemView>.Instance.OpenView();

                Singleton<AlchemyView>.Instance.updateMeterialCount();
            }
        }

        //使用道具
        private void Fun_5_3(INetData data)
        {
            GoodsUseMsg_5_3 fun = new GoodsUseMsg_5_3();
            fun.read(data.GetMemoryStream());

            // The waiting overlay is closed before the result code is checked, so it is closed on
            // errors too.
            Singleton<WaitingView>.Instance.CloseView();
            if (fun.code == 0)
            {
                if (Singleton<GoodsView>.Instance.currentGoods == null)
                    return;
                // A reply for a different entry still shows the success message and rewards; it
                // just leaves the detail view alone.
                if (fun.id == Singleton<GoodsView>.Instance.currentGoods.id)
                {
                    if (fun.restCount == 0)
                    {
                        Singleton<GoodsDetailView>.Instance.CloseView();
                    }
                    else
                    {
                        Singleton<GoodsDetailView>.Instance.currentUseCount = 1;
                        Singleton<GoodsView>.Instance.currentGoods.count = fun.restCount;
                        Singleton<GoodsDetailView>.Instance.showGoodsDetail(Singleton<GoodsView>.Instance.currentGoods);
                    }
                }
                MessageManager.Show(LanguageManager.GetWord("Goods.UseSuccess"),MessageManager.ShowType.NORMAL);
                showNewItemGet(fun.rewardGoods);
			}
			else
			{
				ErrorCodeManager.ShowError(fun.code);
			}
        }

		//批量使用道具
		private void Fun_5_4(INetData data)
        {
            GoodsBatchUseMsg_5_4 fun = new GoodsBatchUseMsg_5_4();
            fun.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (fun.code == 0)
            {
                // Without a current goods entry, the rewards are still shown but the success
                // message is not.
                if (Singleton<GoodsView>.Instance.currentGoods != null)
                {
                    if (Singleton<GoodsView>.Instance.currentGoods != null && fun.id == Singleton<GoodsView>.Instance.currentGoods.id)
                    {
                        if (fun.restCount == 0)
                        {
                            Singleton<GoodsDetailView>.Instance.CloseView();
                        }
                        else
                        {
                            Singleton<GoodsDetailView>.Instance.currentUseCount = 1;
                            Singleton<GoodsView>.Instance.currentGoods.count = fun.restCount;
                            Singleton<GoodsDetailView>.Instance.showGoodsDetail(Singleton<GoodsView>.Instance.currentGoods);
                        }
                    }

                    MessageManager.Show(LanguageManager.GetWord("Goods.UseSuccess"), MessageManager.ShowType.NORMAL);
                    showNewItemGet(fun.rewardGoods);
                }
                else
                {
                    showNewItemGet(fun.rewardGoods);
                }
			}
			else
			{
				ErrorCodeManager.ShowError(fun.code);
			}
        }
        private void showNewItemGet(List<PKeyValue> rewardGoods)
        {
            // An empty list opens no alert. Keys found in neither the item table nor the equipment
            // table are skipped, yet the title and addComplete still run for any non-empty list.
            if (rewardGoods.Count <= 0)
                return;
            for (int i = 0; i < rewardGoods.Count; i++)
            {
                if (BaseDataMgr.instance.GetDataById<SysItemVo>(rewardGoods[i].key) != null || BaseDataMgr.instance.GetDataById<SysEquipVo>(rewardGoods[i].key) != null)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(rewardGoods[i].key, rewardGoods[i].val);
                }
            }
            Singleton<CommonNewItemsAlertView>.Instance.setTitle(LanguageManager.GetWord("GoodsControl_100"));
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
        }

		//出售道具
		private void Fun_5_5(INetData data)
        {
			GoodsSaleMsg_5_5 fun = new GoodsSaleMsg_5_5();
			fun.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (fun.code == 0)
            {
                if (Singleton<GoodsView>.Instance.currentGoods != null && fun.id == Singleton<GoodsView>.Instance.currentGoods.id)
                {
                    if (fun.restCount == 0)
                    {
                        Singleton<GoodsDetailView>.Instance.CloseView();
                    }
                    else
                    {
                        Singleton<GoodsDetailView>.Instance.currentUseCount = 1;
                        Singleton<GoodsView>.Instance.currentGoods.count = fun.restCount;
                        Singleton<GoodsDetailView>.Instance.showGoodsDetail(Singleton<GoodsView>.Instance.currentGoods);
                    }

                }
                // The sell dialog's count is refreshed after every successful sale, whichever
                // entry was sold.
                Singleton<GoodsSellView>.Instance.updateSellCount();
                MessageManager.Show(LanguageManager.GetWord("GoodsControl_200"), MessageManager.ShowType.NORMAL);
            }
			else
			{
				ErrorCodeManager.ShowError(fun.code);
			}
        }

		//合成道具
		private void Fun_5_8(INetData data)
		{
			GoodsCombineMsg_5_8 fun = new GoodsCombineMsg_5_8();
			fun.read(data.GetMemoryStream());
			if (fun.code == 0)
			{
                // The combine reply carries no count, so the detail view is redrawn from
                // currentGoods.count as already stored, and only while GoodsDetailView is open.
                if (Singleton<GoodsView>.Instance.currentGoods != null && Singleton<GoodsDetailView>.Instance.IsOpened)
                {
                    if (Singleton<GoodsView>.Instance.currentGoods.count <= 0)
                    {
                        Singleton<GoodsDetailView>.Instance.CloseView();
                    }
                    else
                    {
                        Singleton<GoodsDetailView>.Instance.showGoodsDetail(Singleton<GoodsView>.Instance.currentGoods);
                    }
                }
                // The success text depends on whether RuneView is open.
                if (Singleton<RuneView>.Instance.IsOpened)
                {
                    MessageManager.Show(LanguageManager.GetWord("GoodsControl_300"), MessageManager.ShowType.NORMAL);
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("GoodsControl_400"), MessageManager.ShowType.NORMAL);
                }
                // Tells GoodsMode listeners that a combine finished.
                Singleton<GoodsMode>.Instance.DataUpdate(Singleton<GoodsMode>.Instance.UPDATA_COMBINE);

			}
			else
			{
				ErrorCodeManager.ShowError(fun.code);
			}
            // Closed after both branches, so the overlay goes away on success and on error.
            Singleton<WaitingView>.Instance.CloseView();
		}

        //物品删除通知
        private void Fun_5_2(INetData data)
        {
			GoodsDeleteMsg_5_2 fun = new GoodsDeleteMsg_5_2();
			fun.read(data.GetMemoryStream());

            // The deleted entry id and its repos are handed straight to GoodsMode.
            Singleton<GoodsMode>.Instance.DeleteGoods(fun.id, fun.repos);
        }

        /// <summary>
        /// Without a num argument, one item is bought.
        /// </summary>
        public void RequestQuicklyBuy(uint goodsId, ushort num = 1)
        {
            MemoryStream ms = new MemoryStream();
            Module_5.write_5_12(ms, goodsId, num);
            AppNet.gameNet.send(ms, 5, 12);
        }

        private void Fun_5_12(INetData data)
        {
            GoodsBuyQuicklyMsg_5_12 fun = new GoodsBuyQuicklyMsg_5_12();
            fun.read(data.GetMemoryStream());

            // Error codes are shown and stop processing; on success the whole reply is passed to
            // GoodsMode.
            if (fun.code != 0)
            {
                ErrorCodeManager.ShowError(fun.code);
                return;
            }

            Singleton<GoodsMode>.Instance.UpdateQuickBuyInfo(fun);
        }
	}
}
