/*
 * Links buffs to the game server. NetListener registers handlers for commands "770", "8965" and
 * "3342" and loads BuffMode's config. Each incoming message is parsed from its stream and handed
 * to BuffMode. The public methods build outgoing requests through the Module_35, Module_13 and
 * Module_3 writers and send them with the matching module and command numbers. BuffEffect calls
 * BuffUpdateHpMp to report HP changes made by buffs.
 */
using System;
using System.IO;
using com.game;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.data;
using com.game.module.fight.vo;
using com.game.module.fight.arpg;
using com.game.module.test;
using com.game.Public.Hud;
using com.game.utils;
using com.game.vo;
using com.game.module.effect;
using com.game.module.map;
using Proto;
using UnityEngine;
using com.game.module.SystemData;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.ShenMoDian;
using com.u3d.bases.display.character;

namespace Com.Game.Module.Buff
{
    public class BuffControl : BaseControl<BuffControl>
    {
        public const byte UPDATE_ADD_HP = 1;
        public const byte UPDATE_REDUCE_HP = 2;

        protected override void NetListener()
        {
            AppNet.main.addCMD("770", ReceiveMeBuffInfo);
            AppNet.main.addCMD("8965", BuffUpdateState);
            AppNet.main.addCMD("3342", AddBuffForPet);
            Singleton<BuffMode>.Instance.InitConfig();
        }

        /// <summary>
        /// 收到角色身上buff的信息
        /// </summary>
        /// <param name="data"></param>
        private void ReceiveMeBuffInfo(INetData data)
        {
            RoleListMsg_3_2 msg = new RoleListMsg_3_2();
            msg.read(data.GetMemoryStream());
            // Passes the received role buff list to BuffMode as a whole.
            Singleton<BuffMode>.Instance.SetMeBuff(msg.list);
        }

        private void BuffUpdateState(INetData data)
        {
            BuffUpdateStateMsg_35_5 msg = new BuffUpdateStateMsg_35_5();
            msg.read(data.GetMemoryStream());
            Singleton<BuffMode>.Instance.UpdateStateFlag(msg.type, msg.objectId, msg.state);
        }

        public void AddBuffForPet(INetData data)
        {
            SkillPetBuffMsg_13_14 buffMsg = new SkillPetBuffMsg_13_14();
            buffMsg.read(data.GetMemoryStream());
            // The message is dropped when the target pet is not on the map. Actor type 3 is looked
            // up as a pet, 2 as a player and 1 as a monster; any other value leaves the actor
            // null.
            PetDisplay petDisplay = AppMap.Instance.GetPet(buffMsg.petId.ToString());
            if (petDisplay != null)
            {
                BaseDisplay actorDisplay = null;
                switch (buffMsg.actorType)
                {
                    case 3:
                        actorDisplay = AppMap.Instance.GetPet(buffMsg.actorId.ToString());
                        break;
                    case 2:
                        actorDisplay = AppMap.Instance.GetPlayer(buffMsg.actorId.ToString());
                        break;
                    case 1:
                        actorDisplay = AppMap.Instance.GetMonster(buffMsg.actorId.ToString());
                        break;
                }

                Singleton<BuffMode>.Instance.AddBuff(buffMsg.buffId, buffMsg.level, petDisplay, false, actorDisplay);
            }
        }

        public void AddBuff(byte obj_type, ulong objId, uint buffid, Int32 lvl, uint skillId, byte actorType, ulong actorId)
        {
            MemoryStream ms = new MemoryStream();
            // The level is narrowed to ushort, so values above 65535 wrap.
            Module_35.write_35_2(ms, obj_type, objId, buffid, (ushort)lvl, skillId, actorType, actorId);
            AppNet.gameNet.send(ms, 35, 2);
        }

        public void RemoveBuff(byte obj_type, ulong objId, uint buffid)
        {
            MemoryStream ms = new MemoryStream();
            Module_35.write_35_4(ms, obj_type, objId, buffid);
            AppNet.gameNet.send(ms, 35, 4);
        }

        /// <summary>
        /// BuffEffect calls this with opt 1 for heals and 2 for damage. It passes type 2 with petId
        /// 0 for the local player and type 3 with the trump's id for the player's trump.
        /// </summary>
        public void BuffUpdateHpMp(byte type, uint petId, byte opt, uint diff)
        {
            MemoryStream ms = new MemoryStream();
            Module_35.write_35_7(ms, type, petId, opt, diff);
            AppNet.gameNet.send(ms, 35, 7);
        }

        public void SendPetBuff(uint petId, ulong rid, uint buffId, int buffLevel, BaseDisplay attDisplay)
        {
            // Maps the display Type back to the actor codes used in AddBuffForPet: 402 to 3, 100
            // to 2, 400 to 1. Unknown types keep the default 2.
            byte actorType = 2; //默认是用来加玩家的
            switch (attDisplay.Type)
            {
                case 402:
                    actorType = 3;
                    break;
                case 100:
                    actorType = 2;
                    break;
                case 400:
                    actorType = 1;
                    break;
            }
            MemoryStream ms = new MemoryStream();
            if (actorType == 3)
            {
                // For a trump actor, the master's id is sent as the actor id and the trump's own
                // id follows as an extra field.
                Module_13.write_13_14(ms, rid, petId, buffId, (ushort) buffLevel, actorType,
                     attDisplay.GetMeVoByType<TrumpVo>().MasterVo.Id, (uint)attDisplay.GetVo().Id);
            }
            else
            {
                Module_13.write_13_14(ms, rid, petId, buffId, (ushort)buffLevel, actorType, attDisplay.GetVo().Id);
            }
            AppNet.gameNet.send(ms, 13, 14);
        }

        public void RequestBuffList()
        {
            MemoryStream ms = new MemoryStream();
            Module_3.write_3_2(ms);
            AppNet.gameNet.send(ms, 3, 2);
        }
    }
}
