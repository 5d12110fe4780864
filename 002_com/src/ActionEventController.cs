/*
 * Defines serializable data for per-role action states and their timed events, plus a
 * MonoBehaviour that handles action callbacks for one displayed role. The data classes nest:
 * ActionDataVo maps role keys to ARoleVo, each ARoleVo maps state keys to AStateVo, and each
 * AStateVo holds its AEventVo list and its state-change checks. ActionEventController holds the
 * role's SkillController and ActionControler. Setting SkillController also fills MeControler, so
 * it has to be set before any callback that reads MeControler runs. The callbacks pass damage
 * checks and effects to the skill controller, toggle shadow and stealth flags, and on death or
 * victory hand off to the managers and views that match the role type and the current map.
 */
using UnityEngine;
using System.Collections.Generic;

using com.game;
using com.game.vo;
using com.game.sound;
using com.game.module.test;
using com.game.module.map;
using com.game.module.GuildBattle;
using com.game.module.ShenMoDian;
using com.game.module.PVPLd;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.Arena;
using Com.Game.Module.Guild.GuildBoss;
using Com.Game.Module.SummonBoss;
using Com.Game.Module.Copy;
using com.game.module.copy;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.Exploration;
using Com.Game.Module.Boss;
using Com.Game.Module.Adventure;
using Com.Game.Module.Trump;
using Com.Game.Module.GoldHit;
using Com.Game.Module.FiveRefine;
using Com.Game.Speech;
using Assets.Scripts.com.game.module.KingWar;

/// <summary>
/// 动作数据 VO
/// </summary>
[System.Serializable]
public class ActionDataVo
{
    /// <summary>
    /// 方法列表
    /// </summary>
    public List<string> functionList;
    /// <summary>
    /// 角色列表
    /// </summary>
    public Dictionary<string, ARoleVo> roleList;
}

/// <summary>
/// Holds a role's asset name and all of its states, keyed by string.
/// </summary>
[System.Serializable]
public class ARoleVo
{
    /// <summary>
    /// 角色资源名称
    /// </summary>
    public string assetName;

    /// <summary>
    /// 所有状态
    /// </summary>
    public Dictionary<string, AStateVo> Astates;

}

[System.Serializable]
public class AStateVo
{
    /// <summary>
    /// 动作标识
    /// </summary>
    public string name;

    /// <summary>
    /// 所有事件
    /// </summary>
    public List<AEventVo> AEvents;
    /// <summary>
    /// 所有事件对应的 动作改变
    /// </summary>
    public List<AEventStateCheckVo> AEventChanges;

}

/// <summary>
/// One timed event inside a state: time is a byte, so it ranges from 0 to 255, and the function
/// index travels together with one int parameter and one string parameter.
/// </summary>
[System.Serializable]
public class AEventVo
{
    /// <summary>
    /// 事件时间点
    /// </summary>
    public byte time;
    /// <summary>
    /// 函数索引
    /// </summary>
    public int functionIndex;
    /// <summary>
    /// 函数参数 整型
    /// </summary>
    public int intParameter;
    /// <summary>
    /// 函数参数 字符型
    /// </summary>
    public string stringParameter;

    public AEventStateCheckVo aEventChange;
}

/// <summary>
/// Groups a comparison kind (eqType), an int value and an action id into one state-change check.
/// </summary>
[System.Serializable]
public class AEventStateCheckVo
{
    public EqualsType eqType;
    public int value;
    public string actionId;
}

/// <summary>
/// 动作时间控制
/// </summary>
public class ActionEventController : MonoBehaviour
{
    private com.u3d.bases.controller.SkillController skillController;
    public com.u3d.bases.display.controler.ActionControler MeControler;
    public com.u3d.bases.controller.SkillController SkillController
    {
        get { return skillController; }
        // Assigning also caches the skill controller's MeController and immediately has the
        // ActionMgr on the same GameObject decide the city-state display from the role type and
        // the current map type. Both the value and that component are dereferenced here, so the
        // value must be non-null and the GameObject must have an ActionMgr.
        set 
        {
            skillController = value;
            this.MeControler = skillController.MeController;
            ActionMgr mgr = this.transform.GetComponent<ActionMgr>();
            mgr.CheckIsShowCityState(this.MeControler.GetMeVo().Type,AppMap.Instance.mapParser.MapVo.type);
        }
    }

    //检测每一次的伤害

    private void CheckDamanage(int attNum)
    {
        // The hit number is passed on only when a skill controller is attached and it reports that
        // a damage check may run now; otherwise the call does nothing.
        if (skillController != null)
        {
            if (skillController.CanExeCheckDamage())
            {
                skillController.CheckDamage(attNum);
            }
        }
    }
    /// <summary>
    /// The int argument is not read; only whether a skill controller is attached decides if its
    /// effect is shown.
    /// </summary>
    private void ShowActionEffect(int value)
    {
		if (skillController != null)
		{
			skillController.ShowEffect ();
		}
    }

    /// <summary>
    /// Branches on the dying role's Type code. 400 records a kill for copy clearing using the
    /// monster config id and removes the monster from MonsterMgr. 405 removes the follower from its
    /// master. 402 handles a pet. Every other type takes the player path below. The type argument
    /// is not read.
    /// </summary>
    private void DeathCallBack(int type)
    {
        BaseRoleVo cbv = this.MeControler.GetMeVo();
        if (cbv.Type == 400)
        {
            MonsterVo monsterVo = (MonsterVo)MeControler.GetMeVoByType<MonsterVo>();
            var sysVo = monsterVo.MonsterVO;
            CopyClearManager.Instance.addCopyClearData(CopyClearDataType.TYPE_KILL_MONSTER, (uint)sysVo.id);
            Singleton<MonsterMgr>.Instance.RemoveMonster(cbv.Id.ToString( System.Globalization.CultureInfo.InvariantCulture));
        }
        else if (cbv.Type == 405)
        {
            PlayerVo playerVo = cbv as PlayerVo;
            PlayerMgr.instance.removeFollow(playerVo.Id, playerVo.followMasterId);
        }
        else if (cbv.Type == 402)     //宠物死亡
        {

            TrumpVo trumpVo = cbv as TrumpVo;
            // Only on a map that is not synchronized, and only for a pet whose master is another
            // role on a map that is not IsZiFu, does this refresh ShenMoDianMode and start the
            // MapControl.CheckAuthChangeTrump coroutine for that master on this MonoBehaviour.
            if(!AppMap.Instance.mapParser.NeedSyn)
            {
                if(trumpVo.MasterVo!=null)
                {
                    if(trumpVo.MasterVo.Id != MeVo.instance.Id)  //非我的宠物死亡检测
                    {
                        if(!AppMap.Instance.mapParser.IsZiFu)
                        {
                            ShenMoDianMode.Instance.Update(true);
                            base.StartCoroutine(Singleton <MapControl>.Instance.CheckAuthChangeTrump(trumpVo.MasterVo));
                        }
                    }
                }

            }

            if (cbv as TrumpVo != null && (cbv as TrumpVo).MasterVo == MeVo.instance)        //非我为身宠物在我的主人死亡之前就死亡了 ，在合体器中会判断，不做处理
            {
                // Runs whether or not the map is synchronized, but only for the local player's own
                // pet: it sends HP 0 for the pet and notifies the pet skill controller.
                TrumpControl.Instance.SendHpChange(cbv.Id, 0);
				MeControler.trumpSkillController.PetDead ();
            }
        }
        else
        {
            // Team copy and guild war maps show a death tip at the role's transform for every role
            // that reaches this branch, not just the local player.
            if (TeamCopyMode.Instance.IsTeamCopyMap())
            {
                TeamCopyTipsView.Instance.RoleDead(cbv.Id, MeControler.transform);
            }
            else if (GuildBattleMode.Instance.IsGuildWarMap())//gw
            {
                GuildWarTipsView.Instance.RoleDead(cbv.Id, MeControler.transform);
            }

            // For the local player only, scene audio plays and MapMode is told of the death unless
            // a story is running. A revive or fail UI is then chosen by map type. The first
            // matching test wins, and the empty branches keep those map kinds from reaching the
            // copy-fail view at the end.
            if (cbv == MeVo.instance)
            {
                if (!MapMode.InStory)
                {
                    SoundMgr.Instance.PlaySceneAudio("1006",false);
                    Singleton<MapMode>.Instance.RoleDeath(MeVo.instance.Id);
                }

                if (AppMap.Instance.mapParser.MapId == 40001)         //世界boss
                {
                    BossTipsView.Instance.Revive();
                }
                else if (AppMap.Instance.mapParser.IsLuanDou)
                {
                    PVPLuanDouBattleView.Instance.Revive();
                }
                else if (AppMap.Instance.mapParser.IsKingWarFinals)
                {
                    KingWarFinalFightView.Instance.Revive();
                }
                else if (GuildBossMode.Instance.IsGuildBossMap(AppMap.Instance.mapParser.MapId) || SummonBossMode.Instance.IsSummonBossMap())
                {
                    GuildBossTipsView.Instance.Revive();
                }
                else if (ClimbTowerMode.Instance.IsTowerMapId(AppMap.Instance.mapParser.MapId))
                {

                }
                else if (ExplorationMode.Instance.isExplorationCopy(AppMap.Instance.mapParser.MapId) || FiveRefineMode.Instance.IsFiveRefineMap(AppMap.Instance.mapParser.MapId))
                {

                }
                else if (TeamCopyMode.Instance.IsTeamCopyMap())
                {

                }
                else if (AppMap.Instance.mapParser.IsWildBoss)
                {

                }
                else if (AppMap.Instance.mapParser.IsStarMaze)
                {

                }
                else if (AppMap.Instance.mapParser.MapId == 60001 || AppMap.Instance.mapParser.MapId == 0 || AppMap.Instance.mapParser.MapId == 62000 || AppMap.Instance.mapParser.IsPVPMap || GuildBattleMode.Instance.IsGuildWarMap() || AppMap.Instance.mapParser.IsKingWarRank)
                {
                    //砸金蛋的阵亡弹框
                    if (AppMap.Instance.mapParser.MapId == 0)
                    {
                        // Within this shared branch, only map id 0 opens the GoldHit fail panel;
                        // the other listed maps do nothing.
                        GoldHitMainView.Instance.OpenFailPannel(false);
                    }
                }
                else if (AppMap.Instance.mapParser.MapVo.type == 3 && AppMap.Instance.mapParser.MapVo.subtype == 7)
                {
                }
                else
                {
                    // This is the fallback for every remaining map: speech 21 plays when the
                    // assassin speech flag is set, and the copy fail view opens unless a story is
                    // running.
                    if (SpeechMgr.Instance.IsAssassinSpeech)
                    {
                        SpeechMgr.Instance.PlaySpeech(21);
                    }
                    if (!MapMode.InStory)
                    {
                        CopyControl.Instance.OpenCopyFailView(2, 0);
                    }
                }

            }
            // Runs for any non-follower player, not only the local one: the arena is told a hero
            // died, and maps of type 3 with subtype 7 also notify AdventureControl. Me is cast
            // with as, so a display that is not a PlayerDisplay is passed as null.
            if (!MeControler.GetMeVoByType<PlayerVo>().IsFollow())
            {
                ArenaControl.Instance.OneHeroDeath(MeControler.Me as com.u3d.bases.display.character.PlayerDisplay);
                if (AppMap.Instance.mapParser.MapVo.type == 3 && AppMap.Instance.mapParser.MapVo.subtype == 7)
                {
                    AdventureControl.Instance.OneHeroDeath(MeControler.Me as com.u3d.bases.display.character.PlayerDisplay);
                }
            }

            // Last, every follower whose master is this role is removed, whether or not the role
            // is the local player.
            PlayerMgr.instance.removeFollowsByMaster(cbv.Id);
        }
    }

    public void ShowFootShadow(int show)
    {
		// Any non-zero argument shows both the foot shadow and the fashion effect; 0 hides both.
		MeControler.Me.ShowFootShadow(show != 0);
		MeControler.Me.SetFashionEffectVisible (show!=0);
    }

    public void NoBeFind(int NoBefind)
    {
        if (MeControler == null || MeControler.Me == null)
            return;
        // Only the value 1 turns the no-be-found flag on; any other value turns it off and then
        // calls CheckHide.
        MeControler.Me.NoBeFind = NoBefind == 1;

        if (!MeControler.Me.NoBeFind)
        {
            MeControler.Me.CheckHide();
        }
    }

    void WinCallBack()
    {
        // The award callback runs only when map data is loaded and the map type is not 1; in every
        // case the role is then switched straight to the "idel" action.
        if (AppMap.Instance.mapParser != null && AppMap.Instance.mapParser.MapVo != null && AppMap.Instance.mapParser.MapVo.type != 1)
            AwardControl.Instance.winActionPlayOver(); 

        gameObject.GetComponent<ActionMgr>().SetImmediately("idel");
    }
}
