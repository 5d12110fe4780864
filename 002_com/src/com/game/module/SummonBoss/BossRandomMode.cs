/*
 * Client-side state for a timed boss-betting activity. Server replies are passed in as messages:
 * the 47_1 list reply fills list_leftrandomBoss, dictRandBoss and dictHistory, and the single-boss
 * 47_4 update patches them. The view then selects one boss with GetRandomBossData, whose
 * randomBossInfo is read by the bet, reward and guess methods. SetRightInfo must have filled
 * rightInfo before OpenCommonNewItemsAlertView runs. Each handler ends with DataUpdate and one of
 * the UPDATE_ codes, and the Request methods write their payload through Module_47 and send it as
 * module 47 with the matching sub-id.
 */
using System;
using System.IO;
using System.Linq;
using Proto;
using com.game;
using com.game.manager;
using com.game.data;
using PCustomDataType;
using com.game.vo;
using System.Collections.Generic;
using com.game.module.test;
using com.game.module.Experience;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.SummonBoss;
using com.game.module.SystemData;

namespace Com.Game.Module.SummonBoss
{
    public class BossRandomMode:BaseMode<BossRandomMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate, one for each kind of server reply handled below.
        /// </summary>
        public const int UPDATE_FIRSTREQUEST = 1;
        public const int UPDATE_LEFTDATA = 2;
        public const int UPDATE_BET = 3;
        public const int UPDATE_RIGHTBOSS = 4;
        public const int UPDATE_REWARD = 5;
        public const int UPDATE_DAMAGE = 6;

        public byte[] nums ={ 1,2,5,10};
        /// <summary>
        /// GetRandomBossData resets this to 0 each time a boss is selected.
        /// </summary>
        public byte selectBossNum=0;
        /// <summary>
        /// Sent as the second bet argument by RequestBet, and reset to 1 on each boss selection.
        /// </summary>
        public byte guessNum = 1;

        /// <summary>
        /// Boss id used by RequestBet, RequestReward and ShowBossHistory, and the fallback returned
        /// by SelectedBossId.
        /// </summary>
        public ushort id = 1;
        public byte rewardType;

        /// <summary>
        /// Boss ids chosen for the pending bet. It is cleared on every boss selection and sent
        /// whole by RequestBet.
        /// </summary>
        public List<uint> list_betBoss=new List<uint>();
        /// <summary>
        /// Keeps the first RightInfo received per id; later replies for the same id only replace
        /// rightInfo.
        /// </summary>
        public Dictionary<uint,RightInfo> dictRightInfo=new Dictionary<uint,RightInfo>();
        public Dictionary<uint, PRandomBoss> dictRandBoss = new Dictionary<uint, PRandomBoss>();
        /// <summary>
        /// Bet history per boss id. The full list adds entries only for bosses with bornBoss &gt;
        /// 0, while single updates add them for any boss.
        /// </summary>
        public Dictionary<ushort, BOSSHistoryVo> dictHistory = new Dictionary<ushort, BOSSHistoryVo>();

        public string bossName;
        public string bossTime;

        private List<PRandomBoss> list_leftrandomBoss;

        public List<PRandomBoss> List_LeftrandomBoss
        {
            get { return list_leftrandomBoss; }
            set { list_leftrandomBoss = value; }
        }
        public RightInfo rightInfo;

        private PRandomBoss randomBossInfo;

        public PRandomBoss RandomBossInfo
        {
            get { return randomBossInfo; }
            set { randomBossInfo = value; }
        }
        public PRandomBoss leftRandombossinfo;

        private Assets.Scripts.com.game.module.SummonBoss.BOSSHistoryVo bossHistoryVo;

        /// <summary>
        /// True while some boss has bossState 2; UpdateTips pushes it to the activity button.
        /// </summary>
        private bool _showTips = false;

        private void UpdateTips()
        {
            Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent((int)ActivityEntranceType.Boss, _showTips));
        }

        public override bool ShowTips
        {
            get
            {
                // Tips show only if the Boss activity entrance also passes its open-level check.
                return _showTips && OpenLevelLimitManager.CheckOpenState((int)ActivityEntranceType.Boss, false);
            }
        }

        public void UpdatePrandomBossInfo(SummonBossInfoMsg_47_1 message)
        {
            // Keeps the message's own list object, so the index writes in the 47_4 handler change
            // this same list.
            list_leftrandomBoss = message.bossList;

            foreach (PRandomBoss bossinfo in list_leftrandomBoss)
            {
                dictRandBoss[bossinfo.id] = bossinfo;

                if (bossinfo.bornBoss > 0)
                {
                    bossHistoryVo = new Assets.Scripts.com.game.module.SummonBoss.BOSSHistoryVo();

                    bossHistoryVo.id = bossinfo.id;
                    bossHistoryVo.boren_boss = bossinfo.bornBoss;
                    bossHistoryVo.bet_rateNum = bossinfo.betRate;
                    bossHistoryVo.list_betBoss = bossinfo.betBoss;

                    // An existing history entry is kept as is; its bet fields are not refreshed
                    // here.
                    if (!dictHistory.ContainsKey(bossinfo.id))
                    {
                        dictHistory.Add(bossinfo.id, bossHistoryVo);
                    }
                }
            }

            // Ends true if any boss has state 2 and false otherwise. For states [1,2,1] it is
            // false at k=0 and true at k=1, then stops. An empty list leaves the old value.
            for (int k = 0; k < list_leftrandomBoss.Count; k++)
            {
                if (list_leftrandomBoss[k].bossState == 2)
                {
                    _showTips=true;
                    break;
                }
                else
                {
                    _showTips = false;
                }
            }
            UpdateTips();
            // Passes a new list sorted by bornHour only; minutes are ignored, and equal hours keep
            // their received order.
            Singleton<ExperienceMode>.Instance.BossRandomNextTime(getListTimeShort(list_leftrandomBoss));

            DataUpdate(UPDATE_FIRSTREQUEST);
        }

        public void UpdatePrandomBossInfo(SummonBossUpdateMsg_47_4 message)
        {
            // Only the first boss of the message is used. The list write below assumes boss ids
            // run from 1 in list order, so id 3 goes to index 2.
            dictRandBoss[message.bossList[0].id] = message.bossList[0];
            list_leftrandomBoss[message.bossList[0].id - 1] = message.bossList[0];
            leftRandombossinfo = message.bossList[0];

            // Same state-2 scan as the full update, but over the dictionary; an empty dictionary
            // leaves _showTips unchanged.
            foreach (PRandomBoss bossinfo in dictRandBoss.Values)
            {
                if (bossinfo.bossState == 2)
                {
                    _showTips=true;
                    break;
                }
                else
                {
                    _showTips = false;
                }
            }

            // A known boss only gets its spawned boss updated; a new one gets a full history
            // entry.
            if (dictHistory.ContainsKey(message.bossList[0].id))
            {
                dictHistory[message.bossList[0].id].boren_boss = message.bossList[0].bornBoss;
            }
            else
            {
                bossHistoryVo = new Assets.Scripts.com.game.module.SummonBoss.BOSSHistoryVo();

                bossHistoryVo.id = message.bossList[0].id;
                bossHistoryVo.boren_boss = message.bossList[0].bornBoss;
                bossHistoryVo.bet_rateNum = message.bossList[0].betRate;
                bossHistoryVo.list_betBoss = message.bossList[0].betBoss;

                dictHistory.Add(message.bossList[0].id, bossHistoryVo);
            }

            UpdateTips();


            DataUpdate(UPDATE_LEFTDATA);
        }

        /// <summary>
        /// dictRandBoss is keyed by boss id, so at most one entry matches. With no match
        /// randomBossInfo keeps its previous value, which may still be null.
        /// </summary>
        public void GetRandomBossData(ushort id)
        {
            foreach (PRandomBoss bossinfo in dictRandBoss.Values)
            {
                if (bossinfo.id == id)
                {
                    randomBossInfo = bossinfo;
                }
            }

            guessNum = 1;
            selectBossNum = 0;
            list_betBoss.Clear();

            // bossName is only replaced when a boss has spawned, so otherwise the previous name
            // stays.
            if (randomBossInfo.bornBoss > 0)
            {
                SysMonsterVo monsterVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(randomBossInfo.bornBoss);
                bossName = monsterVo.name;
            }

            // Zero-pads both parts; bornHour 9 and bornMin 5 give "09:05".
            bossTime = string.Format("{0:D2}", randomBossInfo.bornHour) + ":" + string.Format("{0:D2}", randomBossInfo.bornMin);
        }

        public void SetBossbetData(SummonBossBetMsg_47_2 message)
        {
            // Bet results only touch randomBossInfo when they are for the boss currently selected.
            // That object is also the one held in dictRandBoss.
            if (message.id == randomBossInfo.id)
            {
                randomBossInfo.betRate = message.betRate;
                randomBossInfo.betBoss = message.betBoss;

                DataUpdate(UPDATE_BET);
            }

            // Copies the bet rate and bet list into the history entry with the same id, if there
            // is one.
            if (dictHistory != null && dictHistory.Count > 0)
            {
                foreach (Assets.Scripts.com.game.module.SummonBoss.BOSSHistoryVo his in dictHistory.Values)
                {
                    if (message.id == his.id)
                    {
                        dictHistory[his.id].bet_rateNum = message.betRate;
                        dictHistory[his.id].list_betBoss = message.betBoss;
                    }
                }
            }

        }

        public void SetRightInfo(SummonBossMoreInfoMsg_47_6 message)
        {
            // A fresh RightInfo always becomes current, even when dictRightInfo already has that
            // id.
            rightInfo = new RightInfo();
            rightInfo.id = message.id;
            rightInfo.boss_time = message.countdown;
            rightInfo.boss_hp = message.bossHpRate;
            rightInfo.mapId = message.map;
            rightInfo.fail_reward = message.comfortReward;
            rightInfo.win_reward = message.reward;
            rightInfo.list_boss = message.bossList;
            rightInfo.list_betMoney = message.betPrice;

            if (!dictRightInfo.ContainsKey(message.id))
            {
                dictRightInfo.Add(message.id, rightInfo);
            }

            DataUpdate(UPDATE_RIGHTBOSS);
        }

        public void GetRewardChangeState(SummonBossGetRewardMsg_47_5 message)
        {
            foreach (PRandomBoss bossinfo in dictRandBoss.Values)
            {
                if(bossinfo.id==message.id)
                {
                    // Adds the claimed type to the reward state; for example, state 1 plus type 2
                    // gives 3. Convert.ToByte throws OverflowException if the sum passes 255.
                    bossinfo.rewardState = Convert.ToByte(bossinfo.rewardState + message.type);
                    randomBossInfo = bossinfo;
                    break;
                }
            }

            rewardType = message.type;

            DataUpdate(UPDATE_REWARD);
        }

        public void OpenCommonNewItemsAlertView(ushort id,ushort rewardType)
        {
            // Type 1 shows win_reward with quantity betRate. Any other type shows fail_reward for
            // each bet, minus one bet when the guess hit. With betRate 5 and 3 bets, that is 10 on
            // a hit and 15 on a miss.
            if(rewardType==1)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(rightInfo.win_reward, randomBossInfo.betRate);
            }
            else
            {
                if (IsGuessOK())
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(rightInfo.fail_reward, randomBossInfo.betRate*(Convert.ToUInt32(randomBossInfo.betBoss.Count)-1));
                }
                else
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(rightInfo.fail_reward, randomBossInfo.betRate * Convert.ToUInt32(randomBossInfo.betBoss.Count));                

                }

            }
            
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();

        }


        /// <summary>
        /// True if any bet boss id equals the boss that actually spawned; false for an empty bet
        /// list.
        /// </summary>
        public bool IsGuessOK()
        {
            for(int i=0;i<randomBossInfo.betBoss.Count;i++)
            {
                if(randomBossInfo.betBoss[i]==randomBossInfo.bornBoss)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Picks the first boss with state 2, else the first with state 1 and no bet placed, else
        /// the stored id. Ties follow the dictionary's enumeration order.
        /// </summary>
        public ushort SelectedBossId()
        {
            foreach (PRandomBoss bossinfo in dictRandBoss.Values)
            {
                if (bossinfo.bossState==2)
                {
                    return bossinfo.id;
                }
            }

            foreach (PRandomBoss bossinfo in dictRandBoss.Values)
            {
                if (bossinfo.bossState == 1 && bossinfo.betRate==0)
                {
                    return bossinfo.id;
                }
            }

            return id;
        }
       
        public bool isShowBossIcon()
        {
            if (list_leftrandomBoss == null)
            {
                return false;
            }
            int timestamp = ServerTime.Instance.Timestamp;
            // Shifts the server timestamp by 8 hours and takes it modulo 86400, giving seconds
            // since midnight at UTC+8.
            int currentTime = (timestamp + 8 * 60 * 60) % 86400;
            for (int i = 0; i < list_leftrandomBoss.Count; i++)
            {
                // True during the 30 minutes before a state-1 boss spawns. For a 20:00 spawn
                // (72000 s), 71000 gives 72800 >= 72000 and 71000 < 72000, so it matches. The
                // comparison stays within one day, so a 00:10 spawn is not matched at 23:50.
                if (currentTime + 30 * 60 >= list_leftrandomBoss[i].bornHour * 60 * 60 + list_leftrandomBoss[i].bornMin * 60 && currentTime < list_leftrandomBoss[i].bornHour * 60 * 60 + list_leftrandomBoss[i].bornMin * 60 && list_leftrandomBoss[i].bossState == 1)
                {
                    return true&&OpenLevelLimitManager.CheckOpenState((int)ActivityEntranceType.Boss, false);
                }         
            }
            return false;
        }

        /// <summary>
        /// Returns the instance id of the first bag item with this template id, or 0 if none is
        /// held.
        /// </summary>
        public uint getPgoodsId(uint goodsId)
        {
            List<PGoods> goodslist = Singleton<GoodsMode>.Instance.goodsList;
            foreach (PGoods pgoods in goodslist)
            {
                if (pgoods.goodsId == goodsId)
                {
                    return pgoods.id;
                }
            }
            return 0;
        }
        private List<PRandomBoss> getListTimeShort(List<PRandomBoss> list)
        {
            list = list.OrderBy(p => p.bornHour).ToList();
            return list;
        }

        public bool ShowBossHistory()
        {
           
            if (dictHistory.Count > 0)
            {
                foreach (BOSSHistoryVo boss in dictHistory.Values)
                {
                    // Only the history of the currently stored id counts, and only once a bet rate
                    // above zero has been recorded.
                    if (boss.bet_rateNum > 0 && boss.id == id)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #region 界面初始化
        public void RequestOpenView()
        {
            // The open request has an empty body beyond what write_47_1 writes.
            MemoryStream bytes = new MemoryStream();
            Module_47.write_47_1(bytes);
            AppNet.gameNet.send(bytes, 47, 1);
        }
        #endregion

        #region 下注协议
        public void RequestBet()
        {
            MemoryStream bytes = new MemoryStream();
            Module_47.write_47_2(bytes, id, guessNum, list_betBoss);
            AppNet.gameNet.send(bytes, 47, 2);       
        }
        #endregion

        #region 领取奖励
        /// <summary>
        /// This parameter hides the rewardType field; the field is only set from the reward reply.
        /// </summary>
        public void RequestReward(byte rewardType)
        {
            MemoryStream bytes = new MemoryStream();
            Module_47.write_47_5(bytes,id,rewardType);
            AppNet.gameNet.send(bytes, 47, 5);
        }
        #endregion 

        #region 右侧界面
        /// <summary>
        /// Sends the id given here, not the stored id field.
        /// </summary>
        public void RequestRightInfo(ushort id)
        {
            MemoryStream bytes = new MemoryStream();
            Module_47.write_47_6(bytes,id);
            AppNet.gameNet.send(bytes, 47, 6);
        }
        #endregion
    }
}
