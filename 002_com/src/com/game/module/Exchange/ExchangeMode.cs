/*
 * Holds exchange state for the client: the timed exchange list, the set of goods ids any exchange
 * costs, and arena and tower point values. ExchangeControl feeds it server data; each setter
 * stores the data and raises DataUpdate with one of the UPDATE codes, which views such as
 * ActExchangeView switch on. It also builds and sends the list and exchange requests.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using PCustomDataType;

namespace Com.Game.Module.Exchange
{
    public class ExchangeMode : BaseMode<ExchangeMode>
    {
        public static readonly byte Type_PVP = 1;
        public static readonly byte Type_TOWER = 2;
        public static readonly int UPDATE_PVP_POINT = 3;
        public static readonly int UPDATE_TOWER_POINT = 4;
        public static readonly int UPDATE_ACT_EXCHANGE = 5;
        public static readonly int UPDATE_DO_ACT_EXCHANGE = 6;
        public List<PExchange> pvpExchange = new List<PExchange>();
        public List<PExchange> towerExchange = new List<PExchange>();
        public List<PExchange> ActExchanges = new List<PExchange>();
        /// <summary>
        /// Every cost item id across ActExchanges, rebuilt each time the list is replaced;
        /// duplicates collapse.
        /// </summary>
        public HashSet<uint> ExchangeGoodsIds=new HashSet<uint>(); 
        public int DoActExchangeId;

        public uint PVPRefreshTime { get; private set; }

        public uint TowerRefreshTime { get; private set; }

        public uint PvpPoint { get; private set; }

        public uint TowerPoint { get; private set; }


        public void SetPoint(Proto.RolePointMsg_3_51 point)
        {
            // Only the two known point types are stored; any other type is ignored and raises no
            // update.
            if (point.type == Type_PVP)
            {
                PvpPoint = point.point;
                DataUpdate(UPDATE_PVP_POINT);
            }
            else if (point.type == Type_TOWER)
            {
                TowerPoint = Type_TOWER;
                TowerPoint = point.point;
                DataUpdate(UPDATE_TOWER_POINT);
            }
        }

        public void SetActExchanges(List<PExchange> list)
        {
            // Keeps the received list itself, so views reading ActExchanges see it after the next
            // update.
            ActExchanges = list;
            ExchangeGoodsIds.Clear();
            for (int i = 0; i < ActExchanges.Count; i++)
            {
                for (int j = 0; j < ActExchanges[i].costList.Count; j++)
                {
                    ExchangeGoodsIds.Add(ActExchanges[i].costList[j].key);
                }
            }
            DataUpdate(UPDATE_ACT_EXCHANGE);
        }

        /// <summary>
        /// Finds the exchanged entry by id and queues its reward for the new-items alert at
        /// entry.num times the exchanged count; an entry with num 3 exchanged 4 times shows 12. An
        /// unknown id shows nothing but still raises the update.
        /// </summary>
        public void UpdateDoActExchange(ushort id, ushort num)
        {
            DoActExchangeId = id;
            for (int i = 0; i < ActExchanges.Count; i++)
            {
                if (ActExchanges[i].id == id)
                {
                    Singleton<CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(ActExchanges[i].goodsId,(uint)ActExchanges[i].num*num);
                    Singleton<CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete();
                    break;
                }
            }
            DataUpdate(UPDATE_DO_ACT_EXCHANGE);
        }

        public void RequestActExchange()
        {
            MemoryStream msg = new MemoryStream();
            Proto.Module_16.write_16_1(msg);
            AppNet.gameNet.send(msg, 16, 1);
        }

        /// <summary>
        /// Sends the exchange id and count; the result returns through ExchangeControl.
        /// </summary>
        public void DoExchange(ushort id, ushort num)
        {
            MemoryStream msg = new MemoryStream();
            Proto.Module_16.write_16_2(msg, id,num);
            AppNet.gameNet.send(msg, 16, 2);  
        }


    }
}
