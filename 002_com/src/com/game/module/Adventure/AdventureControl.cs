/*
 * Handles the adventure mode's server replies and decides when a fight ends. NetListener binds
 * reply commands 10241 to 10245 to handlers that parse the message, store successful data in
 * AdventureMode and show the error code otherwise. It also hooks map entry so the opponent is
 * placed before the player. The player's hero dying reports a loss at once. The opponent's hero
 * dying reports a win only once its pets are dead too. A pet death counts only when its owner is
 * already dead, and then reports a loss or a win depending on whose pet it was. The result reply
 * plays a win or loss effect whose callback either quits the copy or, if the player has no HP
 * left, returns to the city.
 */
using com.game;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.test;
using PCustomDataType;
using Proto;
using com.net.interfaces;
using System;
using System.Collections.Generic;
using com.u3d.bases.display.character;
using com.game.vo;
using UnityEngine;
using com.game.module.SystemData;
using com.game.data;
using com.game.module.map;
using Com.Game.Module.Copy;
using com.game.module.effect;

namespace Com.Game.Module.Adventure
{
    public class AdventureControl : BaseControl<AdventureControl>
    {
        #region 覆盖方法

        protected override void NetListener()
        {
            // Each command string selects one reply handler. Fun_40_n parses the message class
            // whose name ends in _40_n.
            AppNet.main.addCMD("10241", Fun_40_1);
            AppNet.main.addCMD("10242", Fun_40_2);
            AppNet.main.addCMD("10243", Fun_40_3);
            AppNet.main.addCMD("10244", Fun_40_4);
            AppNet.main.addCMD("10245", Fun_40_5);
            Singleton<MapMode>.Instance.dataUpdated += MapUpdated;
        }

        /// <summary>On entering the fight's map the chosen opponent, fighting for the other camp, stands before the player.</summary>
        private void MapUpdated(object sender, int code)
        {
            if (code == MapMode.UPDATE_ENTER_MAP && AppMap.Instance.mapParser.MapVo.type == 3 && AppMap.Instance.mapParser.MapVo.subtype == 7)
            {
                Com.Game.Module.Arena.ArenaControl.PlaceBeforeMe(Singleton<AdventureMode>.Instance.vsPlayerAttr);
            }
        }

        #endregion;


        #region Net

        private void Fun_40_1(INetData data)
        {
            AdventureInfoMsg_40_1 infoMsg = new AdventureInfoMsg_40_1();
            infoMsg.read(data.GetMemoryStream());
            // The waiting overlay closes before the code check, so it also goes away on failure. A
            // failed info request also closes every adventure view.
            Singleton<Waiting.WaitingView>.Instance.CloseView();
            if (infoMsg.code == 0)
            {
                Singleton<AdventureMode>.Instance.SetMyAdventureInfo(infoMsg);
            }
            else
            {
                CloseAdventureView();
                ErrorCodeManager.ShowError(infoMsg.code);
            }
        }
        /// <summary>
        /// 选择属性后的回应
        /// </summary>
        void Fun_40_2(INetData data)
        {
            AdventureDoMsg_40_2 msg = new AdventureDoMsg_40_2();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // Only the first role entry of the reply is passed on.
                Singleton<AdventureMode>.Instance.UpdateVserAttr(msg.skills, msg.role[0], msg.weapon, msg.fashion, msg.wing, 
                    msg.weaponStar, msg.fashionStar, msg.wingAwakeLevel, msg.trumpList);

            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        /// <summary>
        /// 大冒险挑战结果
        /// </summary>
        void Fun_40_3(INetData data)
        {
            AdventureResultMsg_40_3 msg = new AdventureResultMsg_40_3();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // Progress is updated only on a win (result 1), but the result effect below plays
                // for either result.
                if (msg.result == 1)
                {
                    Singleton<AdventureMode>.Instance.UpdateMyAdventureInfo(msg.updateAdventures);
                }
                ReciveChallengeResult(msg.result);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        void Fun_40_4(INetData data)
        {
            AdventureResetMsg_40_4 msg = new AdventureResetMsg_40_4();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // The reset reply only stores the new price.
                Singleton<AdventureMode>.Instance.Price = msg.price;
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        void Fun_40_5(INetData data)
        {
            AdventureGetRewardMsg_40_5 msg = new AdventureGetRewardMsg_40_5();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<AdventureMode>.Instance.GetReward(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        #endregion

        #region CS
        public void CloseAdventureView()
        {
            Singleton<AdventureMainView>.Instance.CloseView();
            Singleton<AdventureInfoView>.Instance.CloseView();
            Singleton<AdventureShowChestView>.Instance.CloseView();
            Singleton<AdventureView>.Instance.CloseView();
        }


        /// <summary>
        /// Reports result 0 with the player's HP ratio fixed at 0, together with the current pet
        /// ratios. time defaults to 0 when not given.
        /// </summary>
        public void ChallengeFail(ushort time = 0)
        {
            Singleton<AdventureMode>.Instance.SendAdventureResult(0, time, 0, GetPetHpRate());
        }

        public void OneHeroDeath(PlayerDisplay playerDisplay)
        {

            // Remaining fight seconds are the map end minus now, floored at 0. Convert.ToUInt16
            // throws OverflowException if the value exceeds 65535.
            ushort time = Convert.ToUInt16(Math.Max(MapMode.EndTimestamp - ServerTime.Instance.Timestamp, 0));
            // The player's own hero dying ends the fight as a loss at once, even with pets still
            // alive.
            if ( MeVo.instance.Id == playerDisplay.GetVo().Id)
            {
                ChallengeFail(time);
            }
            else
            {
                // For the opponent's hero, a win is sent only once its pets are dead too.
                // Otherwise the fight goes on until OnePetDeath sees the last pet fall while its
                // owner is down.
                if (playerDisplay.CheckPetsDeath())
                {
                    // Player HP is sent in parts of 10000. For example, 750 of 1000 HP sends 7500.
                    Singleton<AdventureMode>.Instance.SendAdventureResult(1,time,(uint)(1F*MeVo.instance.CurHp/MeVo.instance.Hp*10000), GetPetHpRate());
                }      
            }
           
        }

        /// <summary>
        /// Returns true when the pet's master has HP at or below 0.
        /// </summary>
        private bool CheckOwnerDeath(PetDisplay petDisplay)
        {
            PlayerVo playerVo = petDisplay.GetMeVoByType<com.game.vo.TrumpVo>().MasterVo;

            if (playerVo.CurHp <= 0)
            {
                return true;
            }
            return false;
        }

        public void OnePetDeath(PetDisplay petDisplay)
        {

            // A pet death matters only after its master is down. The master's id then decides
            // whether it is a loss (the player's pet) or a win.
            if (CheckOwnerDeath(petDisplay))
            {
                ushort time = Convert.ToUInt16(Math.Max(MapMode.EndTimestamp - ServerTime.Instance.Timestamp, 0));
                if (MeVo.instance.Id == petDisplay.GetMeVoByType<TrumpVo>().MasterVo.Id)
                {
                    ChallengeFail(time);
                }
                else
                {
                    Singleton<AdventureMode>.Instance.SendAdventureResult(1, time, (uint)(1F * MeVo.instance.CurHp / MeVo.instance.Hp * 10000), GetPetHpRate());
                }

            }
        }

        /// <summary>
        /// Builds one entry per pet of the player's own display, with HP scaled to parts of 10000.
        /// For example, 300 of 1200 HP gives 2500.
        /// </summary>
        private List<PAdventurePet> GetPetHpRate()
        {
            List<PAdventurePet> petList = new List<PAdventurePet>();
            foreach (PetDisplay petDisplay in AppMap.Instance.me.PetList)
            {
                TrumpVo trumpVo = petDisplay.GetMeVoByType<TrumpVo>();
                // Clamping CurHp to Hp first caps the ratio at 10000, and the clamped value is
                // stored back on trumpVo.
                if (trumpVo.CurHp > trumpVo.Hp)
                {
                    trumpVo.CurHp = trumpVo.Hp;
                }
                float persentRate = (10000f * trumpVo.CurHp / (float)trumpVo.Hp); //按1万等比例
                PAdventurePet pet = new PAdventurePet();
                pet.id = (uint)petDisplay.GetVo().Id;
                // The cast to uint drops the fraction, so 2500.9 is sent as 2500.
                pet.hpRate = (uint)persentRate;
                petList.Add(pet);
            }
            return petList;
        }

        private void ReciveChallengeResult(byte result)
        {
            if (result == 1)
            {
                // UI effect 30002 plays on a win and 30009 on any other result. The callback
                // passed with it decides what follows.
                EffectMgr.Instance.CreateUIEffect("30002", Vector3.zero, ChallengeSuccessResultAnimCallBack, true, null, false, false);
            }
            else
            {
                EffectMgr.Instance.CreateUIEffect("30009", Vector3.zero, ChallengeFailResultAnimCallBack, true, null, false, false);
            }
        }

        /// <summary>
        /// Both result callbacks branch the same way. A living player leaves through ChallengeEnd;
        /// a dead one is revived back to the city and the fight view is closed.
        /// </summary>
        private void ChallengeSuccessResultAnimCallBack()
        {

            if (MeVo.instance.CurHp > 0)
            {
                ChallengeEnd();
            }
            else
            {
                Singleton<CopyFailView>.Instance.ReviveReturnCity();
                Singleton<AdventureFightView>.Instance.CloseView();
            }

        }

        private void ChallengeFailResultAnimCallBack()
        {


            if (MeVo.instance.CurHp > 0)
            {
                ChallengeEnd();
            }
            else
            {
                Singleton<CopyFailView>.Instance.ReviveReturnCity();
                Singleton<AdventureFightView>.Instance.CloseView();
            }

        }

        /// <summary>
        /// Requests leaving the copy and closes the fight view right away, without waiting for the
        /// reply.
        /// </summary>
        public void ChallengeEnd()
        {
            Singleton<CopyMode>.Instance.ApplyQuitCopy();
            Singleton<AdventureFightView>.Instance.CloseView();
        }
        #endregion
    }
}
