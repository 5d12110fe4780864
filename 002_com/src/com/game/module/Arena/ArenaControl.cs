/*
 * Connects the arena to the network and the map: server replies fill ArenaMode, a successful
 * challenge reply stores the opponent and changes to ARENA_MAP, and the enter-map update then
 * places that opponent before the player. Deaths of heroes and pets decide the fight, and
 * ChallengeResult sends the result, plays an effect and, once the effect ends, leaves the copy.
 * ShenMoDian shares the placing and the death checks.
 */
using System;
using System.IO;
using com.game;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.ShenMoDian;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net.interfaces;
using com.u3d.bases.display.character;
using Com.Game.Module.Copy;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Arena
{
    /// <summary>
    /// Both handlers and the map listener are set up in NetListener, so none of the reactions below
    /// happen before it runs.
    /// </summary>
    public class ArenaControl : BaseControl<ArenaControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("4866", Fun_19_2);
            AppNet.main.addCMD("4874", Fun_19_10);
            AppNet.main.addCMD("4875", Fun_19_11);
            Singleton<MapMode>.Instance.dataUpdated += MapUpdated;
        }

        /// <summary>On entering the arena the challenged hero, fighting for the other camp, stands before the player.</summary>
        private void MapUpdated(object sender, int code)
        {
            // Only an enter-map update on the arena map with the fight still open places the
            // opponent.
            if (code != MapMode.UPDATE_ENTER_MAP || !InArena())
            {
                return;
            }
            // Needs SetVsPlayer to have run first, which Fun_19_10 does before it changes the
            // scene.
            PlaceBeforeMe(Singleton<ArenaMode>.Instance.baseVsPlayerAttr);
        }

        /// <summary>Places a fighter of the other camp one step before the player (the arena's hero, shenmodian's defender, the adventure's opponent), who fights once the arena's countdown has run.</summary>
        internal static void PlaceBeforeMe(PlayerVo vo)
        {
            ShenMoDianMode mode = Singleton<ShenMoDianMode>.Instance;
            // One unit along X from the player, on the same Y.
            vo.X = MeVo.instance.X + 1;
            vo.Y = MeVo.instance.Y;
            // The challenger is handed to ShenMoDianMode only after the model has loaded, while
            // the countdown starts at once.
            vo.ModelLoadCallBack = display => mode.setChallenger(display as PlayerDisplay);
            PlayerMgr.instance.addPlayer(vo);
            mode.CountdownArena();
        }

        private void Fun_19_2(INetData data)
        {
            HeroesNearMsg_19_2 msg = new HeroesNearMsg_19_2();
            msg.read(data.GetMemoryStream());
            Singleton<ArenaMode>.Instance.SetChallengers(msg.list);
        }

        private void Fun_19_10(INetData data)
        {
            HeroesChallengeBeginMsg_19_10 msg = new HeroesChallengeBeginMsg_19_10();
            msg.read(data.GetMemoryStream());
            // A non-zero code shows the error and leaves the opponent and the scene unchanged.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Stored before the scene change so MapUpdated finds the opponent when the arena map
            // is entered.
            Singleton<ArenaMode>.Instance.SetVsPlayer(msg);
            Singleton<MapMode>.Instance.changeScene(ArenaMode.ARENA_MAP);
        }

        private void Fun_19_11(INetData data)
        {
            HeroesNewBeChallengedMsg_19_11 msg = new HeroesNewBeChallengedMsg_19_11();
            msg.read(data.GetMemoryStream());
            Singleton<ArenaMode>.Instance.SetNewBeChallenged(msg.count);
        }

        private static bool InArena()
        {
            return AppMap.Instance.mapParser.MapId == ArenaMode.ARENA_MAP && !Singleton<ArenaMode>.Instance.IsBattleEnd;
        }

        public void OneHeroDeath(PlayerDisplay playerDisplay)
        {
            // The ShenMoDian checks run apart from the arena checks: the player's own death
            // reports 0, while another hero counts as beaten, reporting 1, only once
            // CheckPetsDeath is true.
            if (AppMap.Instance.mapParser.IsShenMoDian && MeVo.instance.Id == playerDisplay.GetVo().Id)
            {
                Singleton<ShenMoDianMode>.Instance.SendChallengeResult(0);
            }
            else if (AppMap.Instance.mapParser.IsShenMoDian && playerDisplay.CheckPetsDeath())
            {
                Singleton<ShenMoDianMode>.Instance.SendChallengeResult(1);
            }
            if (!InArena())
            {
                return;
            }
            // Same rule in the arena: the player's death is a loss (0); the opponent's death is a
            // win (1) only once its pets are down too.
            if (MeVo.instance.Id == playerDisplay.GetVo().Id)
            {
                ChallengeResult(0);
            }
            else if (playerDisplay.CheckPetsDeath())
            {
                ChallengeResult(1);
            }
        }

        public void OnePetDeath(PetDisplay petDisplay)
        {
            if (!InArena())
            {
                return;
            }
            PlayerVo master = petDisplay.GetMeVoByType<TrumpVo>().MasterVo;
            // A pet's death ends the fight only when its master has no HP left: 0 if that master
            // is the player, else 1.
            if (master.CurHp <= 0)
            {
                ChallengeResult(MeVo.instance.Id == master.Id ? (byte)0 : (byte)1);
            }
        }

        /// <summary>
        /// Reports the end of an arena fight (1 won, 0 lost), shows the result effect and then
        /// leaves the arena.
        /// </summary>
        private void ChallengeResult(byte result)
        {
            // Set before anything else so InArena turns false and later deaths in the same fight
            // send no second result.
            Singleton<ArenaMode>.Instance.IsBattleEnd = true;
            MemoryStream msdata = new MemoryStream();
            // The result goes out as a single unsigned byte.
            proto_util.writeUByte(msdata, result);
            AppNet.gameNet.send(msdata, 19, 5);
            // The effect is chosen by the result, and ChallengeEnd runs as its callback.
            EffectMgr.Instance.CreateUIEffect(result == 1 ? "30002" : "30009", Vector3.zero, ChallengeEnd, true, null, false, false);
        }

        private void ChallengeEnd()
        {
            // A living player leaves through the copy's quit request, and a dead one through the
            // revive-and-return path; the fight overlay is closed in both cases.
            if (MeVo.instance.CurHp > 0)
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
            }
            else
            {
                Singleton<CopyFailView>.Instance.ReviveReturnCity();
            }
            Singleton<ArenaFightView>.Instance.CloseView();
        }
    }
}
