/*
 * Handles module 58 field-boss network traffic. NetListener binds each reply to its handler; the
 * command string is 58 * 256 plus the sub-id, so 14849 is 58_1. Each handler decodes its message
 * and either stores the data on WildBossMode or forwards it, then raises the matching update code.
 * RequestBossList and RequestBossStates send the 58_1 and 58_4 requests.
 */
using System;
using System.IO;
using Proto;
using PCustomDataType;
using UnityEngine;
using com.net.interfaces;
using com.game.module.test;
using com.game.manager;
using com.game.data;
namespace com.game.module.WildBoss
{
    public class WildBossControl : BaseControl<WildBossControl>
    {
        protected override void NetListener()
        {
            // 返回boss列表信息
            AppNet.main.addCMD("14849", Func_58_1);
            // 场景野外boss人数
            AppNet.main.addCMD("14850", Func_58_2);
            // 返回伤害比例
            AppNet.main.addCMD("14851", Func_58_3);

            // boss状态
            AppNet.main.addCMD("14852", Func_58_4);

            // 显示/隐藏 野外boss
            AppNet.main.addCMD("14853", Func_58_5);
        }
        public void RequestBossStates() {
            MemoryStream ms = new MemoryStream();
            Module_58.write_58_4(ms);
            AppNet.gameNet.send(ms, 58, 4);
        }
        private void Func_58_4(INetData data)
        {
            FieldBossStatusMsg_58_4 msg = new FieldBossStatusMsg_58_4();
            msg.read(data.GetMemoryStream());
            // The state table is rebuilt from scratch on each message. Dictionary.Add throws if
            // one message repeats a key.
            Singleton<WildBossMode>.Instance.bossStateDic.Clear();
            foreach (PKeyValue kv in msg.list)
            {
                Singleton<WildBossMode>.Instance.bossStateDic.Add(kv.key, kv.val);   
            }
            Singleton<WildBossMode>.Instance.DataUpdate(WildBossMode.UPDATE_BOSS_STATE);
        }
        private void Func_58_5(INetData data) {
            FieldBossShowIconMsg_58_5 msg = new FieldBossShowIconMsg_58_5();
            msg.read(data.GetMemoryStream());
            Singleton<WildBossMode>.Instance.isShowIcon = msg.show;

            // 117 is the same id that WildBossView uses as its panelID.
            Singleton<com.game.module.Experience.ExperienceMode>.Instance.UpdateActBtn(117,
                msg.show);
        } 

        // 返回boss列表
        private void Func_58_1(INetData data)
        {
            FieldBossInfoMsg_58_1 msg = new FieldBossInfoMsg_58_1();
            msg.read(data.GetMemoryStream());
            // The list is sorted by the config hard value before it is stored and UPDATE_INFO_LIST
            // is raised.
            msg.info.Sort(InfoListSort);

            Singleton<WildBossMode>.Instance.infoList = msg.info;
            Singleton<WildBossMode>.Instance.DataUpdate(WildBossMode.UPDATE_INFO_LIST);
        }
        // 排序list
        private int InfoListSort(PFieldBoss p1, PFieldBoss p2)
        {

            // Subtraction comparator: hard 3 against hard 5 gives -2, so the easier boss sorts
            // first.
            return BaseDataMgr.instance.GetDataById<SysWildBossVo>(p1.id).hard - BaseDataMgr.instance.GetDataById<SysWildBossVo>(p2.id).hard;
        }

        public void RequestBossList(int type)
        {
            MemoryStream ms = new MemoryStream();
            // type is cast to byte, so only its low 8 bits are sent.
            Module_58.write_58_1(ms, (byte)type);
            AppNet.gameNet.send(ms, 58, 1);
        }
        // 场景野外boss人数
        private void Func_58_2(INetData data) {
            FieldBossEnemyNumMsg_58_2 msg = new FieldBossEnemyNumMsg_58_2();
            msg.read(data.GetMemoryStream());
            // The count is not stored on the model; it travels only as the update parameter.
            Singleton<WildBossMode>.Instance.DataUpdateWithParam(WildBossMode.UPDATE_ROLE_NUM, (int)msg.num);
        }


        // 返回伤害比例
        private void Func_58_3(INetData data) {
            FieldBossHurtRatioMsg_58_3 msg = new FieldBossHurtRatioMsg_58_3();
            msg.read(data.GetMemoryStream());
            // The ratio is likewise only passed as the update parameter, cast to int.
            Singleton<WildBossMode>.Instance.DataUpdateWithParam(WildBossMode.UPDATE_HURT_RATE,(int)msg.ratio);
        }
    }
}
