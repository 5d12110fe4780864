/*
 * Holds the client's adventure state and sends its requests, each written with a Module_40 writer
 * and sent on AppNet.gameNet. Incoming data is applied through SetMyAdventureInfo,
 * UpdateMyAdventureInfo and GetReward, which store the values and push them into AdventureMainView
 * and related views. SetMyAdventureInfo must run before the other two, because they walk
 * ActiveAdventures, which only it assigns. UpdateVserAttr builds two PlayerVo objects for the
 * opponent from the entry AdventureInfoView holds and from the received attributes.
 */
using UnityEngine;
using Proto;
using PCustomDataType;
using System.IO;
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game;
using com.game.vo;
using Com.Game.Module.Role;
using com.net;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Trump;

namespace Com.Game.Module.Adventure
{
    public class AdventureMode : BaseMode<AdventureMode>
    {
        uint _RemainTime;

        /// <summary>
        /// Every assignment also pushes the value to AdventureMainView, including the ones in
        /// SendAdventureResult and SetMyAdventureInfo.
        /// </summary>
        public uint RemainTime
        {
            set
            {
                _RemainTime = value;
                Singleton<AdventureMainView>.Instance.UpdateRemainTimeValue(_RemainTime);
            }
            get
            {
                return _RemainTime;
            }
        }

        public byte RestTimes { set; get; }

        public byte AdventureState { set; get; }

        public ushort Price { set; get; }

        /// <summary>
        /// The list from the message is stored by reference, so UpdateMyAdventureInfo and GetReward
        /// change it in place.
        /// </summary>
        public List<PAdventureInfo> ActiveAdventures { private set; get; }

        public ushort OldLevel { private set; get; }

        public int CurHp { set; get; }

        public PlayerVo vsPlayerAttr { set; get; }
        public PlayerVo baseVsPlayerAttr { set; get; }


        public void ApplyAdventureInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_40.write_40_1(stream);
            AppNet.gameNet.send(stream, 40, 1);
        }

        public void ApplyAdventureDo(int adventureId)
        {
            MemoryStream stream = new MemoryStream();
            // Sends the current DOU_ZHAN_FA_CHANG group from LingBaoGroupMode together with the
            // adventure id.
            List<PTrumpSet> list = Singleton<LingBaoGroupMode>.Instance.GetGroupPTrumpSetList(TRUMP_GROUP_TYPE.DOU_ZHAN_FA_CHANG);
            Module_40.write_40_2(stream, (uint)adventureId, list);
            AppNet.gameNet.send(stream, 40, 2);
        }

        public void SendAdventureResult(byte result, ushort time, uint hpRate, List<PAdventurePet> petHpRate)
        {
            // hpRate is in units of 1/10000 of full HP. For example, 7500 with an Hp of 2000 gives
            // 0.75 * 2000 = 1500, and the int cast truncates any fraction.
            CurHp = (int)((float)hpRate * 0.0001f * MeVo.instance.Hp);

            Singleton<AdventureMainView>.Instance.UpdateHp();

            // Local HP and remaining time are updated before the result is sent, without waiting
            // for a reply.
            RemainTime = time;

            MemoryStream stream = new MemoryStream();
            Module_40.write_40_3(stream, result, time, hpRate, petHpRate);
            AppNet.gameNet.send(stream, 40, 3);
        }

        public void ApplyAdventureReset()
        {
            MemoryStream stream = new MemoryStream();
            Module_40.write_40_4(stream);
            AppNet.gameNet.send(stream, 40, 4);
        }

        public void ApplyAdventureReward(uint adventureId)
        {
            MemoryStream stream = new MemoryStream();
            Module_40.write_40_5(stream, adventureId);
            AppNet.gameNet.send(stream, 40, 5);
        }

        public void SetMyAdventureInfo(AdventureInfoMsg_40_1 msg)
        {
            RemainTime = msg.adventureTime;
            RestTimes = msg.restTimes;
            AdventureState = msg.adventureState;
            ActiveAdventures = msg.activeAdventures;
            Price = msg.price;
            OldLevel = msg.level;
            // Uses the same 1/10000 scaling as SendAdventureResult, but Convert.ToInt32 rounds to
            // the nearest integer instead of truncating.
            CurHp = Convert.ToInt32((float)msg.hpRate * 0.0001f * MeVo.instance.Hp);

            // The root view is activated only here, after the data is stored. AdventureView.Init
            // leaves it hidden until then.
            Singleton<AdventureView>.Instance.gameObject.SetActive(true);
            Singleton<AdventureMainView>.Instance.UpdteRestTimes(RestTimes);
            Singleton<AdventureMainView>.Instance.UpdateAdventures(ActiveAdventures);
        }

        public void UpdateMyAdventureInfo(List<PAdventureInfo> aes)
        {
            // Replaces each active entry with the incoming entry that has the same adventureId. A
            // matched entry is removed from aes so it is not compared again, which changes the
            // caller's list. Incoming ids with no active match remain in aes and are not added.
            for (int i = 0; i < ActiveAdventures.Count; i++)
            {
                for (int j = 0; j < aes.Count; j++)
                {
                    if (ActiveAdventures[i].adventureId == aes[j].adventureId)
                    {
                        ActiveAdventures[i] = aes[j];
                        aes.RemoveAt(j);
                        break;
                    }
                }
            }
            Singleton<AdventureMainView>.Instance.UpdateAdventures(ActiveAdventures);
        }

        public void GetReward(AdventureGetRewardMsg_40_5 msg)
        {
            //update id state
            foreach (PAdventureInfo p in ActiveAdventures)
            {
                // Sets rewardState to 1 on the first entry with the rewarded id. An unknown id
                // changes nothing, but the chest view still opens.
                if (p.adventureId == msg.adventureId)
                {
                    p.rewardState = 1;
                    break;
                }

            }
            Singleton<AdventureMainView>.Instance.UpdateAdventures(ActiveAdventures);
            Singleton<AdventureShowChestView>.Instance.Show(msg.goldReward, msg.expeditionReward, msg.betReward);
        }

        public void UpdateVserAttr(List<uint> skills, PBaseAttr recRoleBaseAttr, uint weaponId, uint fashionId, uint wingId,
                                    byte weaponStar, byte fashionStar, byte wingStar, List<PTrumpSetInfo> trumpList)
        {
            // The opponent's job, name, sex and level come from the entry currently held by
            // AdventureInfoView.
            PAdventureInfo pAdventureInfo =(PAdventureInfo)Singleton<AdventureInfoView>.Instance.PAdventureInfo;

            // Two separate objects receive the same values; only vsPlayerAttr also gets the trump
            // list below.
            vsPlayerAttr = new PlayerVo();
            baseVsPlayerAttr = new PlayerVo();

            vsPlayerAttr.job = baseVsPlayerAttr.job = pAdventureInfo.job;
            // Both get uint.MaxValue as Id instead of an id taken from the entry.
            vsPlayerAttr.Id = baseVsPlayerAttr.Id = uint.MaxValue;
            vsPlayerAttr.Name = baseVsPlayerAttr.Name = pAdventureInfo.name;
            vsPlayerAttr.sex = baseVsPlayerAttr.sex = pAdventureInfo.sex;
            vsPlayerAttr.Level = baseVsPlayerAttr.Level = pAdventureInfo.level;
            vsPlayerAttr.WeaponId = baseVsPlayerAttr.WeaponId = weaponId;
            vsPlayerAttr.fashionId = baseVsPlayerAttr.fashionId = fashionId;
            vsPlayerAttr.WingId = baseVsPlayerAttr.WingId = wingId;
            vsPlayerAttr.WeaponStar = baseVsPlayerAttr.WeaponStar = weaponStar;
            vsPlayerAttr.FashionStar = baseVsPlayerAttr.FashionStar = fashionStar;
            vsPlayerAttr.WingStar = baseVsPlayerAttr.WingStar = wingStar;

            TrumpLogic.AddOtherTrumpList(vsPlayerAttr, trumpList);

            vsPlayerAttr.setAttrByPBaseAttr(recRoleBaseAttr);
            baseVsPlayerAttr.setAttrByPBaseAttr(recRoleBaseAttr);
            vsPlayerAttr.SetSkillList(skills);
            baseVsPlayerAttr.SetSkillList(skills);

            vsPlayerAttr.fightCamp = baseVsPlayerAttr.fightCamp = 2;
        }
    }

}
