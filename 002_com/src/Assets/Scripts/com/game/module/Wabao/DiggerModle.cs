/*
 * Holds the client state of treasure digging: where the server placed each crystal, the dig
 * results to display, and flags that chain another dig after an item is used. Positions arrive
 * through GetDiggerInfo, which builds walk targets and may start walking through AutoWabao.
 * ShowDiggerIcon, the callback handed to the walk, sets ShowTips. A dig result arriving through
 * GetListDiggerResult is padded with display-only items, shuffled, clears the used target and
 * notifies listeners with UPDATE_DIGGEREWARD. getRewardAfter announces the reward and, for type 1,
 * uses the held item again and arms the next position reply to walk automatically. The Request
 * methods send the matching module 67 requests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.start;
using com.game.vo;
using PCustomDataType;
using Proto;
using com.net;
using com.game.autoroad;
using com.u3d.bases.display.controler;
using com.game.module.map;
using Com.Game.Module.Role;
using com.u3d.bases.display.character;
using com.game.Public.Message;


namespace Assets.Scripts.com.game.module.Wabao
{
    class DiggerModle : BaseMode<DiggerModle>
    {
        private bool _showIsWAbao = false;
        /// <summary>
        /// True from the moment ShowDiggerIcon runs until a dig result arrives for either crystal.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                return _showIsWAbao;
            }
            set
            {
                this._showIsWAbao = value;
            }
        }

        public const int UPDATE_DIGGEREWARD = 1;    //挖宝返回信息
        public const uint BOSSMIN_ID = 610280;      //二级BOSS道具ID
        public const uint BOSSMAX_ID = 610281;      //一级BOSS道具ID
        public const uint GOLDTREE_ID = 610279;      //摇钱树道具ID

        /// <summary>
        /// The latest server list of crystal positions. It is null until the first position reply,
        /// and AutoWabao and listDiggerPosCountsId treat null as "no positions".
        /// </summary>
        public List<PDiggerPos> listDiggerPos;
        public List<PDiggerTreasure> listDiggerResult;

        //选择的位置
        public RunPathVo CurRunPathVo_low;
        public RunPathVo CurRunPathVo_High;
        /// <summary>
        /// Overwritten by every listSort call with the last insertion index it drew.
        /// </summary>
        public int pos;     //随机的位置
        /// <summary>
        /// Set from the first dig result entry; getRewardAfter branches on it.
        /// </summary>
        private byte rewardType;
        private uint rewardGoodsId;
        /// <summary>
        /// Goods id of the crystal chosen by AutoWabao. Request67_2 and addShowItemToList both read
        /// it, so AutoWabao must run before them.
        /// </summary>
        public uint goodsId;
        /// <summary>
        /// Set by getRewardAfter after using another item, so that the next position reply walks
        /// automatically; it is cleared when consumed.
        /// </summary>
        public bool isFirstRequest_low = false;     //是否是玩家第一次挖宝
        public bool isFirstRequest_high = false;

        public List<uint> list_treeId = new List<uint>() { 970013, 970014, 970015, 970016, 970017, 970018 };

        public DiggerModle() : base()
        { }

        /// <summary>
        /// Replaces the position list. For each entry with goods 610277 or 610278 it converts the
        /// server x, y (y used as the map z) to a map point and stores a walk target. A later entry
        /// with the same goods overwrites an earlier one, and other goods ids are ignored.
        /// </summary>
        public void GetDiggerInfo(DiggerInfoMsg_67_1 message)
        {
            listDiggerPos = message.list;

            if (listDiggerPos.Count > 0)
            {
                foreach (PDiggerPos pdp in listDiggerPos)
                {
                    if (pdp.goods == 610277)
                    {
                        Vector3 targetPoint_low = Singleton<MapControl>.Instance.getWabaoNewPoint(pdp.mapId, new Vector3(pdp.x, 0, pdp.y));
                        CurRunPathVo_low = new RunPathVo(pdp.mapId, targetPoint_low.x, targetPoint_low.z, string.Empty, "n");      //低级晶石
                    }
                    else if (pdp.goods == 610278)
                    {
                        Vector3 targetPoint_high = Singleton<MapControl>.Instance.getWabaoNewPoint(pdp.mapId, new Vector3(pdp.x, 0, pdp.y));
                        CurRunPathVo_High = new RunPathVo(pdp.mapId, targetPoint_high.x, targetPoint_high.z, string.Empty, "n");    //高级晶石
                    }
                }
            }
            // The low-grade flag is checked first; if both flags are set, only the low one fires
            // now and the high one waits for a later reply.
            if (isFirstRequest_low && listDiggerPos.Count > 0)
            {
                isFirstRequest_low = false;
                AutoWabao(610277);
            }
            else if (isFirstRequest_high && listDiggerPos.Count > 0)
            {
                isFirstRequest_high = false;
                AutoWabao(610278);
            }
        }


        /// <summary>
        /// For a crystal id present in the position list: stores the id, closes all views, shows
        /// which map it is on, and starts an automatic walk whose callback is ShowDiggerIcon. The
        /// matching walk target must already have been built by GetDiggerInfo.
        /// </summary>
        public void AutoWabao(uint goodsId)
        {
            if (listDiggerPos != null)
            {
                foreach (PDiggerPos pdp in listDiggerPos)
                {
                    if (pdp.goods == goodsId)
                    {
                        this.goodsId = goodsId;
                        RunPathVo rvo = goodsId == 610277 ? CurRunPathVo_low : CurRunPathVo_High;
                        ViewManager.CloseAllView();
                        SysMapVo map = BaseDataMgr.instance.GetDataById<SysMapVo>(rvo.MapId);
                        string msg = string.Format(LanguageManager.GetWord("DiggerModle_100"),"[03cc04]" + map.name + "[-]");
                        MessageManager.Show(msg, MessageManager.ShowType.NORMAL);
                        AutoRoad.intance.moveTo(rvo, ShowDiggerIcon);

                        // After the walk starts, if the player is standing on a transfer point
                        // whose table type is 3 and the walk has path steps, that point is
                        // triggered immediately.
                        Assets.Scripts.com.game.utils.Tile.MapTransferVo transferVo = AppMap.Instance.CheckTransformPos(AppMap.Instance.me.Controller.transform.position);
                        if (transferVo != null)
                        {
                            SysTransPosVo transPosVoTemp = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)transferVo.id);
                            if (transPosVoTemp != null && transPosVoTemp.type == 3 && AutoRoad.intance.roadPaths.Count > 0)
                            {
                                AppMap.Instance.HitWildBossPoint(transferVo);
                            }
                        }
                    }
                }
            }
        }

        //判断是否存在该晶石ID
        public bool listDiggerPosCountsId(uint goodsId)
        {
            if (listDiggerPos == null)
                return false;
            else if (listDiggerPos.Count > 0)
            {
                foreach (PDiggerPos pdp in listDiggerPos)
                {
                    if (pdp.goods == goodsId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Opens the reward view, then stores the results. It reads the first entry, so the result
        /// list must not be empty.
        /// </summary>
        public void GetListDiggerResult(DiggerDoMsg_67_2 message)
        {
            Singleton<DiggerRewardView>.Instance.OpenView();
         

            listDiggerResult = message.list;
            rewardType = message.list[0].type;                  //奖励类型
            rewardGoodsId = message.list[0].id;          //获得物品ID
            // listDiggerResult is the same list object as message.list, so the display items
            // appended here are in message.list too and are shuffled with the real results below.
            addShowItemToList();

            //随机显示每次挖宝是什么显示什么
            listDiggerResult = listSort(message.list);

            // The target of the crystal just dug is cleared, 610277 for the low one and any other
            // id for the high one, and the tip flag is reset.
            if (message.goods == 610277)
            {
                CurRunPathVo_low = null;
                _showIsWAbao = false;
            }
            else 
            {
                CurRunPathVo_High = null;
                _showIsWAbao = false;
            }
            DataUpdate(UPDATE_DIGGEREWARD);
        }

        public void ShowDiggerIcon(BaseControler controler)
        {
            MessageManager.Show(LanguageManager.GetWord("DiggerModle_200"), MessageManager.ShowType.NORMAL);
            _showIsWAbao = true;
        }

        //数据重新随机排序 
        public List<PDiggerTreasure> listSort(List<PDiggerTreasure> list)
        {
            // Builds a random permutation by inserting each element, taken from the end, at a
            // random index between 0 and the current length. Example for [A, B, C]: C goes into
            // the empty list, then B before or after it, then A at any of three places.
            System.Random r = new System.Random();
            List<PDiggerTreasure> randomList = new List<PDiggerTreasure>();
            for (int i = list.Count - 1; i >= 0; i--)
            {
                pos = r.Next(randomList.Count + 1);
                randomList.Insert(pos, list[i]);
            }
            return randomList;
        }

        /// <summary>
        /// Appends three display items taken from the digger table entry for the crystal's dig
        /// type, read from the item's other field. Among entries of that type whose lvl is at least
        /// the player's level, the last one in table order wins. If none matches, nothing is added.
        /// The entry's show field must give at least three "type,id,num" items.
        /// </summary>
        private void addShowItemToList()
        {
            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId); //道具信息
            uint diggerType = uint.Parse(StringUtils.GetValueString(item.other));   //挖宝类型

            List<SysDiggerVo> listSysDigger = BaseDataMgr.instance.GetDataListByType<SysDiggerVo>();    //挖宝其它信息！

            SysDiggerVo diggerVo = null;
            for (int i = 0; i < listSysDigger.Count; i++)
            {
                if (listSysDigger[i].type == diggerType && MeVo.instance.Level <= listSysDigger[i].lvl)
                {
                    diggerVo = listSysDigger[i];
                }
            }

            if (diggerVo == null)
            {
                return;
            }

            string[] showArr = StringUtils.GetValueListFromString1(diggerVo.show);  //显示的物品信息
            string[] show0 = showArr[0].Split(',');
            string[] show1 = showArr[1].Split(',');
            string[] show2 = showArr[2].Split(',');
            PDiggerTreasure pd0 = new PDiggerTreasure();
            pd0.type = byte.Parse(show0[0]);
            pd0.id = uint.Parse(show0[1]);
            pd0.num = uint.Parse(show0[2]);

            PDiggerTreasure pd1 = new PDiggerTreasure();
            pd1.type = byte.Parse(show1[0]);
            pd1.id = uint.Parse(show1[1]);
            pd1.num = uint.Parse(show1[2]);

            PDiggerTreasure pd2 = new PDiggerTreasure();
            pd2.type = byte.Parse(show2[0]);
            pd2.id = uint.Parse(show2[1]);
            pd2.num = uint.Parse(show2[2]);

            listDiggerResult.Add(pd0);
            listDiggerResult.Add(pd1);
            listDiggerResult.Add(pd2);
        }

        /// <summary>
        /// Announces the stored reward by item name. Types 2, 3 and 4 use the fixed item ids above;
        /// any other type keeps the id from the first dig result.
        /// </summary>
        public void getRewardAfter()
        {
            switch (rewardType)
            {
                case 2:
                    {
                        rewardGoodsId = BOSSMIN_ID;
                        break;
                    }
                case 3:
                    {
                        rewardGoodsId = BOSSMAX_ID;
                        break;
                    }
                case 4:
                    {
                        rewardGoodsId = GOLDTREE_ID;
                        break;
                    }
            }

            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(rewardGoodsId);
            MessageManager.Show(LanguageManager.GetWord("DiggerModle_300") + "["+"03cc04"+"]" + item.name + "[-]", MessageManager.ShowType.NORMAL);

            // For type 1, if the player still holds the crystal just dug, one is used at once, and
            // the matching flag makes the next position reply start walking automatically.
            if (rewardType == 1)
            {
               if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId) > 0)
               {
                  PGoods pgoods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(goodsId);
                  Singleton<GoodsControl>.Instance.UseGoods(pgoods.id, string.Empty);
                  if (goodsId == 610277)
                  {
                      isFirstRequest_low = true;
                  }
                  else
                  {
                      isFirstRequest_high = true;

                  }
                }
            }
        }

        /// <summary>
        /// Each request writes its payload into a fresh stream and sends it as module 67 with the
        /// given sub id; replies arrive through DiggerControl.
        /// </summary>
        public void Request67_1()       //	挖宝 - 晶石位置信息
        {
            MemoryStream msd = new MemoryStream();
            Module_67.write_67_1(msd);
            AppNet.gameNet.send(msd, 67, 1);
        }

        public void Request67_2()       //	挖宝 - 挖宝前请求
        {
            MemoryStream msd = new MemoryStream();
            // Sends the goodsId field, so it digs the crystal last chosen by AutoWabao.
            Module_67.write_67_2(msd,goodsId);
            AppNet.gameNet.send(msd, 67, 2);
        }

        public void Request67_3(uint tree_id)//摇钱树
        {
            MemoryStream msd = new MemoryStream();
            Module_67.write_67_3(msd, tree_id);
            AppNet.gameNet.send(msd, 67, 3);
        }

        public void Request67_4()//摇钱树2
        {
            MemoryStream msd = new MemoryStream();
            Module_67.write_67_4(msd);
            AppNet.gameNet.send(msd, 67, 4);
        }

    }
}
