/*
 * The state of the map the player is on and the map requests sent to the server: switching map
 * (4_1), the view point (4_2), having entered (4_3), walking (4_6), a pet's move (4_23), death
 * (4_13), the fight won (4_15) and the cheer of a map (4_30, 4_31). dataUpdated tells the views: 40000 when a map change
 * starts, 40010 when a map is entered, MapEvent codes for the rest.
 */
using System.Collections.Generic;
using System.IO;
using com.game.data;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;

namespace com.game.module.map
{
    public class MapMode : BaseMode<MapMode>
    {
        public const int PET_OPERATION_MODE_FOLLOW = 0;
        public const int UPDATE_CHANGE_SCENE = 40000;
        public const int UPDATE_ENTER_MAP = 40010;

        public static bool InStory;
        public static bool InStoryMove;
        public static bool DisableInput;
        public static bool CanGoToNextPhase;
        public static int CUR_MAP_PHASE = 1;
        public static int EndTimestamp;
        public static uint expire;

        public bool IsChangingScene;
        public bool NeedGuideMainTask;
        public int MyPetOperationMode = PET_OPERATION_MODE_FOLLOW;
        public List<MonsterVo> waitMonList = new List<MonsterVo>();

        /// <summary>
        /// Asks the server for another map; it answers with 4_1 and, when granted, the map's 4_2.
        /// </summary>
        public void changeScene(uint mapId, bool showLoading = true, float loadingSpeed = 0, float loadingRatio = 0)
        {
            if (IsChangingScene)
                return;
            IsChangingScene = true;
            if (showLoading)
            {
                Singleton<com.game.module.loading.StartLoadingView>.Instance.OpenView();
            }
            MemoryStream ms = new MemoryStream();
            Module_4.write_4_1(ms, mapId);
            AppNet.gameNet.send(ms, 4, 1);
        }

        public void SendEnterConfirm()
        {
            MemoryStream ms = new MemoryStream();
            Module_4.write_4_3(ms);
            AppNet.gameNet.send(ms, 4, 3);
        }

        public void SendRolePoint(ushort x, ushort y)
        {
            MemoryStream ms = new MemoryStream();
            Module_4.write_4_2(ms, x, y);
            AppNet.gameNet.send(ms, 4, 2);
        }

        public void SendRoleMovePath(IList<PPath> paths)
        {
            MemoryStream ms = new MemoryStream();
            Module_4.write_4_6(ms, new List<PPath>(paths));
            AppNet.gameNet.send(ms, 4, 6);
        }

        public void SendPetPosition(ulong petId, ushort x, ushort y, bool isJump)
        {
            MemoryStream ms = new MemoryStream();
            Module_4.write_4_23(ms, (uint)petId, isJump, x, y);
            AppNet.gameNet.send(ms, 4, 23);
        }

        /// <summary>
        /// Tells the server the map's fight is won; it answers 4_15 and, for a copy, its award (8_5).
        /// </summary>
        public void SendMapFinish()
        {
            MemoryStream ms = new MemoryStream();
            Module_4.write_4_15(ms);
            AppNet.gameNet.send(ms, 4, 15);
        }

        public void RoleDeath(ulong id)
        {
            MemoryStream ms = new MemoryStream();
            Module_4.write_4_13(ms, id);
            AppNet.gameNet.send(ms, 4, 13);
        }

        public void RequestEmbraveInfo(uint mapId)
        {
            MemoryStream ms = new MemoryStream();
            Module_4.write_4_30(ms, mapId);
            AppNet.gameNet.send(ms, 4, 30);
        }

        public void RequestEmbrave(uint mapId)
        {
            MemoryStream ms = new MemoryStream();
            Module_4.write_4_31(ms, mapId);
            AppNet.gameNet.send(ms, 4, 31);
        }

        public void RequestPickElem(uint id)
        {
            MemoryStream ms = new MemoryStream();
            Module_4.write_4_28(ms, id);
            AppNet.gameNet.send(ms, 4, 28);
        }

        /// <summary>
        /// Puts the monster's stats back to those of its config row.
        /// </summary>
        public bool GetMonsterBaseAttr(MonsterVo vo)
        {
            SysMonsterVo m = vo != null ? vo.MonsterVO : null;
            if (m == null)
                return false;
            vo.Hp = (uint)m.hp;
            vo.Att = (uint)m.att;
            vo.Def = (uint)m.def;
            vo.Hit = (uint)m.hit;
            vo.Dodge = m.dodge;
            vo.Crit = (uint)m.crit;
            vo.Flex = (uint)m.flex;
            vo.HurtRe = (uint)m.hurt_re;
            vo.DefRe = (uint)m.def_re;
            vo.Hurt = (uint)m.hurt;
            vo.Speed = (uint)m.speed;
            vo.AttFire = (uint)m.att_fire;
            vo.AttGold = (uint)m.att_gold;
            vo.AttWood = (uint)m.att_wood;
            vo.AttWater = (uint)m.att_water;
            vo.AttEarth = (uint)m.att_earth;
            vo.DefFire = (uint)m.def_fire;
            vo.DefGold = (uint)m.def_gold;
            vo.DefWood = (uint)m.def_wood;
            vo.DefWater = (uint)m.def_water;
            vo.DefEarth = (uint)m.def_earth;
            return true;
        }
    }
}
