/*
 * Holds the client-side mall and payment state fed by server messages, and sends the mall and pay
 * requests. Server handlers call the update methods, which store the data: limited goods and sub
 * types per page, first-pay status, pay info and goods codes. Each update then raises DataUpdate
 * with one of the UPDATE_ codes so open views can refresh. Limited goods are kept per page in
 * limit, sorted by order then id. Page 3 is the VIP page: its content drives the VIP red point,
 * and its goods are removed when they sell out. Third-party payment runs in two steps:
 * ApplyPayOrderInfo remembers the pay data and asks the server for an order, and GetPayOrderInfo
 * fills the order into that data and hands it to the SDK.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.sound;
using com.game.start;
using com.game.utils;
using com.game.vo;
using Proto;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.module.SystemData;
using CustomDataType = PCustomDataType;
using System;
using System.IO;
using LitJson;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.module.Mall;
using com.game.module.GetTrumpEffectView;
using Assets.Plugins.SDKManager;
using static com.game.Main;
namespace com.game.module.Mall
{
	public class MallMode : BaseMode<MallMode>
	{
        public List<uint> moneyList;
		public int mouthCardLeftDay;		///< 月卡剩余天数
        public int payCdEndTimestamp;           ///< 充值冷却结束时间
        private bool _haveFirstPay;
        /// <summary>
        /// Goods code lists matched by price. GetGoodsCode uses the first by default and the second
        /// when the mall's selected pay mode is Other.
        /// </summary>
        private List<CustomDataType.PKeyString> goodsCodeInfo;
        private List<CustomDataType.PKeyString> goodsCodeInfo2;
         
        public bool IsOpenVIP = false;//是否点开VIP界面
        /// <summary>
        /// Raw VIP red point flag; VipRedPoint reports it only while IsOpenVIP is false.
        /// </summary>
        private bool _VipReadPoint;

	    public bool ClickFirstPay;

	    public SDKPayData _currentPayData;
	    
		public bool haveFirstPay
		{
			set{this._haveFirstPay=value;}
			get{return _haveFirstPay;}
		}
        
		public enum FirstPayStatus
		{
			CANNOT = 1,		//未达到充值条件
			CANGET = 2,		//可领取
			HASGET = 3,		//已领取
		}
		
        /// <summary>
        /// The red tip shows only while the first-pay reward is claimable.
        /// </summary>
        override public bool ShowTips
		{
			get{return firstPayStatus == FirstPayStatus.CANGET;}
		}
        public bool VipRedPoint
	    {
	        get { return _VipReadPoint && IsOpenVIP == false; }
	        // Every set raises UPDATE_VIP_RED_POINT_UPDATE even when the value does not change, so
	        // each CheckVipRedPoint call notifies listeners at least once.
	        set
	        {
                _VipReadPoint = value;
                DataUpdate(UPDATE_VIP_RED_POINT_UPDATE);
	        }

	    }

        /// <summary>
        /// The effect shows while the first-pay condition is not yet met and ClickFirstPay is still
        /// false.
        /// </summary>
        public bool ShowEffect
        {
            get { return firstPayStatus == FirstPayStatus.CANNOT && ClickFirstPay == false; }
        }
		/// <summary>
		/// Codes passed to DataUpdate; listeners compare the code to decide what to refresh, e.g.
		/// MallMainView reacts to 3 and 4.
		/// </summary>
		public readonly int UPDATE_PAY_INFO = 1;
		public readonly int UPDATE_LIMIT_INFO = 2;
		public readonly int UPDATE_FIRST_PAY_INFO = 3;
		public readonly int UPDATE_FIRST_PAY_REWARD = 4;
        public readonly int UPDATE_VIP_RED_POINT_UPDATE = 5;
        public readonly int UPDATE_BUY_INFO = 6;

		public readonly int PayCD = 120;
		
		
        /// <summary>
        /// Limited goods per mall page number, each list sorted with CompareGoodsFunc when it
        /// arrives.
        /// </summary>
        public Dictionary<byte, List<CustomDataType.PLimitGoods>> limit = new Dictionary<byte, List<CustomDataType.PLimitGoods>>();

        /// <summary>
        /// Pooled sub type buttons reused by MakeLeftItems, with one pool for the VIP page and one
        /// for the other pages.
        /// </summary>
        public List<GameObject> list_LimitleftItem = new List<GameObject>();
        public List<GameObject> list_VipleftItem = new List<GameObject>();
        /// <summary>
        /// Current sub type; DefaultSubType starts its search from it and advances it.
        /// </summary>
        public byte subType = 1;
		
		public FirstPayStatus firstPayStatus = FirstPayStatus.CANNOT;
		public void updatePayInfo(PayPayGoodsInfoMsg_45_3 msg)
		{
            moneyList = msg.moneyList;
            mouthCardLeftDay = msg.monthCardDays;
			DataUpdate(UPDATE_PAY_INFO);
		}

        /**充值请求标记*/
	    public bool NeedRequestPay = true;
		
		public void updateFirstPayInfo(byte type)
		{
			// The byte is cast straight to the enum, so values 1 to 3 map to CANNOT, CANGET and
			// HASGET.
			firstPayStatus = (FirstPayStatus)type;
			DataUpdate(UPDATE_FIRST_PAY_INFO);
		}

		public void FirstPayRewardSucc()
		{
			// Status becomes HASGET before the update is raised, so listeners such as MallMainView
			// already see the claimed state.
			firstPayStatus = FirstPayStatus.HASGET;
		    Singleton<CommonGetTreasureView>.Instance.OpenGodWeapon();
            DataUpdate(UPDATE_FIRST_PAY_REWARD);
		}
		
        /// <summary>
        /// Sorts by order ascending, then by id ascending. For example, (order 2, id 5) comes
        /// before (order 2, id 9), which comes before (order 3, id 1).
        /// </summary>
        int CompareGoodsFunc(CustomDataType.PLimitGoods left, CustomDataType.PLimitGoods right)
		{
			if(left.order < right.order)
				return -1;
			
			if(left.order > right.order)
				return 1;
			
			if(left.id < right.id)
				return -1;
			
			if(left.id > right.id)
				return 1;
			
			return 0;
		}
		
        public void updateGoodsCode(List<CustomDataType.PKeyString> info1,List<CustomDataType.PKeyString> info2)
        {
            goodsCodeInfo = info1;
            goodsCodeInfo2 = info2;
			// Only when RunMode is not 0 are the vals of info1 sent to the SDK manager, as JSON of
			// the form {"goodscodes":[val,...]}; info2 is only stored.
			if(AppStart.RunMode !=0)
			{
				JsonData jsonData = new JsonData();
				JsonData data = new JsonData();
				
				for(int i = 0; i < goodsCodeInfo.Count;i++)
				{
					data.Add(goodsCodeInfo[i].val);
				}
				
				jsonData["goodscodes"] = data;
				Main.MySDKManager.SetGoodsCode(JsonMapper.ToJson(jsonData));
			}
		}
        
        public void updateLimitInfo(MallLimitInfoMsg_15_2 msg)
		{
            // A repeated page replaces both its goods list and its sub type list.
            if (limit.ContainsKey(msg.page))
            {
                limit[msg.page] = msg.limit;
                dictSubType[msg.page] = msg.list;
                
            }
            else
            {
                limit.Add(msg.page, msg.limit);
                dictSubType.Add(msg.page, msg.list);
            }

			// Sorted after storing so GetLimitGoods and the views see the CompareGoodsFunc order.
			limit[msg.page].Sort(CompareGoodsFunc);
            // Only the VIP page affects the VIP red point.
            if (msg.page == 3)
            {
                CheckVipRedPoint();
            }
			DataUpdate(UPDATE_LIMIT_INFO);
		}

        /**检测商城VIP红点*/
        public void CheckVipRedPoint()
        {
            // Reset first, so the flag stays false when page 3 is missing or has nothing buyable.
            VipRedPoint = false;
            byte pageType = 3;
            if (limit.ContainsKey(pageType) == false)
            {
                return;
            }
            List<CustomDataType.PLimitGoods> vipList = limit[pageType];
            int vipCount = vipList.Count;

            foreach (var goods in vipList)
            {
                // A goods sets the red point when the player's vip meets vipLimit and it is not
                // sold out. Sold out means saleType other than 1, count 0 and sum not 0. Example:
                // vip 4 with a goods of vipLimit 3, saleType 2, count 0 and sum 5 is sold out and
                // skipped; the same goods with count 1 sets the red point.
                var _vipCanBuy = MeVo.instance.vip >= goods.vipLimit;
                var _soldOut = goods.saleType != 1 && goods.count == 0 && _vipCanBuy && goods.sum != 0;
                if (_soldOut == false && _vipCanBuy)
                {
                    VipRedPoint = true;
                    return;
                }
            }
        }
		
		public void updateBuyGoods(MallBuyGoodsMsg_15_1 msg)
		{
			// The page must already be present in limit.
			CustomDataType.PLimitGoods goods = GetLimitGoods(msg.page,msg.id);
			if (goods.count > 0)		// 不清楚为什么为0时不能购买,但是预想是只有个人命令才可以会导致这个问题
			{
				// The remaining count drops by the bought number, e.g. count 5 and num 2 leave 3;
				// a sum of uint.MaxValue is left unchanged.
				goods.count -= msg.num;
				if (goods.sum != uint.MaxValue)
				{
					goods.sum -= msg.num;
				}
				// On the VIP page, a goods that reaches zero is removed. Then the mall views are
				// adjusted if its sub type has no goods left.
				if (msg.page == 3 && goods.count <= 0)
				{
                    RemoveLimitGoods(msg.page, goods.id);
				    CheckSubTypeNumIsZero(msg.page, goods.subType);
				}

				DataUpdate(UPDATE_BUY_INFO);
			}   
			// The received-items alert lists each item of the goods multiplied by the bought
			// number, e.g. val 10 bought 3 times shows 30. This runs even when the count check
			// above was skipped.
			for(int i = 0; i < goods.items.Count; ++i)
			{
			    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(goods.items[i].key,goods.items[i].val*msg.num);
			}
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.setTitle(LanguageManager.GetWord("MallMode_100"));
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete();
		}

        /**在此srvList 中移除*/
        public void RemoveLimitGoods(byte page, uint id)
        {
            List<CustomDataType.PLimitGoods> srvList = limit[page];
            for (int i = 0; i < srvList.Count; i++)
            {
                if (srvList[i].id == id)
                {
                    srvList.RemoveAt(i);
                }
            }
        }

        /**获取*/
	    public CustomDataType.PLimitGoods GetLimitGoods(byte page, uint id)
        {
			// The page must be present in limit; null is returned when no goods on it has the id.
			List<CustomDataType.PLimitGoods> srvList = limit[page];
			for(int i = 0; i < srvList.Count; ++i)
			{
				if(srvList[i].id == id)
					return srvList[i];
			}
			return null;
		}

        //获取商品代码，需要写明是充值点数还是一般点数，目前只有充值点数
		public string GetGoodsCode(int price)
		{
            string str = string.Empty;
            // Returns the val whose key equals price, or an empty string when the list is null or
            // no key matches.
            List<CustomDataType.PKeyString> list = goodsCodeInfo;
            if (MallMainView.currSelectPayMode == MONEY_PAY_MODE.Other)
            {
                list = goodsCodeInfo2;
            }

            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].key == price)
                    {
                        return list[i].val;
                    }
                    str = str + list[i].key + ",";
                }
            }
			return string.Empty;
        }

        /**充值流程:请求订单信息*/
        public void ApplyPlayerPayInfo()
        {
            // One-shot gate: after one request, further calls send nothing until NeedRequestPay is
            // true again.
            if (NeedRequestPay == false)
            {
                return;
            }
            NeedRequestPay = false;
            MemoryStream stream = new MemoryStream();
            Module_45.write_45_3(stream);
            AppNet.gameNet.send(stream, 45, 3 );
        }

        /// <summary>
        /// Sends a buy request for num units of goods id on page; local stock changes only in
        /// updateBuyGoods.
        /// </summary>
        public void ApplyBuyGoods(byte page, uint id, uint num)
        {
            MemoryStream stream = new MemoryStream();
            Module_15.write_15_1(stream, page, id, num);
            AppNet.gameNet.send(stream, 15, 1);
        }

        /// <summary>
        /// Next allowed request time per page, indexed by page - 1, so page is expected to be 1 to
        /// 3.
        /// </summary>
        private float[] limitCd = new float[3];
        public void ApplyLimitInfo(byte page, bool force)
        {
            // With force the request is always sent and the 300 cooldown restarts. Otherwise a
            // request inside the cooldown is skipped. Example: stored 1300 at timestamp 1200
            // returns; at 1300 or later it sends and stores timestamp + 300.
            if(force)
            {
                limitCd[page  - 1] = ServerTime.Instance.Timestamp + 300;
            }
            else if(limitCd[page - 1] > ServerTime.Instance.Timestamp)
            {
                return;
            }
			limitCd[page - 1] = ServerTime.Instance.Timestamp + 300;
            MemoryStream stream = new MemoryStream();
            Module_15.write_15_2(stream, page);
            AppNet.gameNet.send(stream, 15, 2);
            Singleton<WaitingView>.Instance.OpenView();
        }

        public void ApplyGoodsCode()
        {
            MemoryStream stream = new MemoryStream();
            Module_45.write_45_5(stream);
            AppNet.gameNet.send(stream, 45, 5);
        }



        /**请求第三方订单信息*/
        public void ApplyPayOrderInfo(SDKPayData data)
        {
            // The pay data is kept until GetPayOrderInfo receives the order; a second call before
            // then overwrites it.
            _currentPayData = data;
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream stream = new MemoryStream();
            // Only the amount is sent, cast to uint.
            Module_45.write_45_6(stream, (uint)data.amount);
            AppNet.gameNet.send(stream, 45, 6);
        }

        /**获取到第三方订单信息*/
        public void GetPayOrderInfo(PayGioneePayOrderMsg_45_6 msg)
        {
            Singleton<WaitingView>.Instance.CloseView();
            // A reply with no pending pay data is logged and dropped.
            if (_currentPayData == null)
            {
                Debug.LogError("错误的45_6回调!");
                return;
            }
            // The server's order and submit time are attached before SDKPay. The pending data is
            // then cleared, so a repeated reply is dropped.
            _currentPayData.extInfo = msg.order;
            _currentPayData.extInfo2 = msg.submitTime;
            MySDKManager.SDKPay(_currentPayData);
            _currentPayData = null;
        }

        public CustomDataType.PLimitGoods GetPLimitgoods(byte pageType,uint goodsid)

        {
            List<CustomDataType.PLimitGoods> limitgoodsList = null;
            // Id 0 never matches. Otherwise the first goods on the page whose item list contains
            // that goods id is returned, and null if there is none or the page is missing.
            if(goodsid == 0)
            {
                return null;
            }
            if (limit.ContainsKey(pageType))
            {
                limitgoodsList = limit[pageType];
                
                for (int i = 0; i < limitgoodsList.Count; i++)
                {
                    for(int j = 0; j < limitgoodsList[i].items.Count;j++)
                    {
                        if(limitgoodsList[i].items[j].key == goodsid)
                        {
                            return limitgoodsList[i];
                        }
                    }
                    
                }
                return null;
            }

            return null;
            
        }
        /// <summary>
        /// Sub type lists per page, filled together with limit in updateLimitInfo.
        /// </summary>
        private Dictionary<byte, List<CustomDataType.PSubTypeInfo>> dictSubType = new Dictionary<byte, List<CustomDataType.PSubTypeInfo>>();
      

        public List<CustomDataType.PSubTypeInfo> GetListSubTypeInfo(byte page)
        {
            // Page 0 and pages not yet received return null.
            if (page > 0 && dictSubType.ContainsKey(page))
            {
                return dictSubType[page];
            }
            return null;
        }
        
        public void CheckSubTypeNumIsZero(byte page ,byte subPage)
        {
            //删除后从新获取列表页控制显示没有产品
            List<CustomDataType.PLimitGoods> listProduct = getListPlimitgoods(page, subPage);
            // When the sub type has no goods left, the page's NoneObj is hidden, and its TabObj
            // too when the whole page list is empty. Page 3 targets MallVipView; other pages
            // target MallView.
            if (listProduct.Count <= 0)
            {
                if (page == 3)
                {
                    Singleton<MallVipView>.Instance.NoneObj.SetActive(false);
                    if (limit[page].Count <= 0)
                    {
                        
                        Singleton<MallVipView>.Instance.TabObj.SetActive(false);
                        
                    }
                }
                else
                {
                    Singleton<MallView>.Instance.NoneObj.SetActive(false);
                    if (limit[page].Count <= 0)
                    {
                       
                        Singleton<MallView>.Instance.TabObj.SetActive(false);
                        
                    }
                }
            }
        }
        public List<CustomDataType.PLimitGoods> getListPlimitgoods(byte pageType, byte subType)
        {

            List<CustomDataType.PLimitGoods> limitgoodsList = null;
            // Collects the page's goods of the given sub type in list order, skipping entries
            // already added. An unknown page gives an empty list rather than null.
            List<CustomDataType.PLimitGoods> listReturn = new List<CustomDataType.PLimitGoods>();
            if (limit.ContainsKey(pageType))
            {
                limitgoodsList = limit[pageType];

                for (int i = 0; i < limitgoodsList.Count; i++)
                {
                    if (limitgoodsList[i].subType == subType)
                    {
                        if (!listReturn.Contains(limitgoodsList[i]))
                        {
                            listReturn.Add(limitgoodsList[i]);
                        }
                    }
                }


            }
            return listReturn;
        }
        //参数：openType界面类型的 1,三个界面
        public void MakeLeftItems(GameObject parent, byte openType, int itemsCount, GameObject subTypePrefab,List<CustomDataType.PSubTypeInfo> list_subType)
        {
            // A missing parent or prefab makes the call do nothing.
            if (parent == null || subTypePrefab == null) { return; }
            List<GameObject> list_go;
            if (openType == 3)
            {
                list_go = list_VipleftItem;
            }
            else
            {
                list_go = list_LimitleftItem;
            }
            // The pool only grows: missing buttons are cloned from subTypePrefab under parent,
            // e.g. 2 pooled and 5 needed creates 3.
            int count = list_go.Count;
            
            if(count < itemsCount)
            {
                for(int i = 0; i < itemsCount - count; i++)
                {
                    GameObject go = NGUITools.AddChild(parent, subTypePrefab);
                    list_go.Add(go);
                }
            }
            for (int i = 0; i < list_go.Count;i++)
            {
                // The first itemsCount buttons are paired with list_subType in order, so that list
                // must hold at least itemsCount entries. A button stays hidden when its sub type
                // has no goods, and surplus pooled buttons are hidden.
                if(i < itemsCount)
                {
                    LeftSubType left = new LeftSubType(list_go[i],openType,list_subType[i]);
                    if(getListPlimitgoods(openType, list_subType[i].subType).Count == 0 )
                    {
                        list_go[i].SetActive(false);
                    }
                    else
                    {
                        //激活
                        list_go[i].SetActive(true);
                    }
                }
                else
                {
                    list_go[i].SetActive(false);
                }
            }
            // The template object is hidden once the clones exist.
            subTypePrefab.SetActive(false);
            //运行时创建需要设定的排列
            parent.GetComponent<UIGrid>().Reposition();
        }

        //subtype的回调 写个回调传到排序里面进行排序
        public int CompareListsubTypeFunc(CustomDataType.PSubTypeInfo left, CustomDataType.PSubTypeInfo right)
        {
            if (left.subType < right.subType)
            {
                return -1;
            }
            if (left.subType > right.subType)
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Starts at the stored subType and steps up until a sub type with goods is found, keeping
        /// the result in subType. If none is found below 10, it resets to 1 and returns 1. Example:
        /// subType 1 with goods only under 3 returns 3 and leaves subType at 3.
        /// </summary>
        public byte DefaultSubType(byte openType)
        {
            List<CustomDataType.PLimitGoods> limitgoodsList = getListPlimitgoods(openType, subType);
            while (limitgoodsList.Count <= 0)
            {
                subType += 1;
                if (subType >= 10)
                {
                    subType = 1;
                    return 1;
                }
                else
                {
                    limitgoodsList = getListPlimitgoods(openType, subType);
                }
              
            }
            return subType;
        }

	}
}
