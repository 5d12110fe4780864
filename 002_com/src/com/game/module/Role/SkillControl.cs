/*
 * Exchanges skill and mana-bottle messages with the server. Constructing the instance requests the
 * skill list, and the bound handlers pass replies on to SkillMode or MeVo. Upgrade and bottle
 * requests are sent from the public methods and answered by the matching handler. That handler
 * shows any non-zero error code and stops without updating.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 技能消息(模块 6)：6_1 技能信息、6_2 升级、6_3 出战位置、法力瓶在模块 13：13_25 剩余数量、13_26 使用、13_27 购买。
    /// </summary>
    public class SkillControl : BaseControl<SkillControl>
    {
        public SkillControl()
        {
            // Sent as soon as the instance is constructed; Fun_6_1 receives the answer.
            AppNet.gameNet.send(new MemoryStream(), 6, 1);
        }

        protected override void NetListener()
        {
            AppNet.main.addCMD("1537", Fun_6_1);
            AppNet.main.addCMD("1538", Fun_6_2);
            AppNet.main.addCMD("1539", Fun_6_3);
            AppNet.main.addCMD("3353", Fun_13_25);
            AppNet.main.addCMD("3354", Fun_13_26);
            AppNet.main.addCMD("3355", Fun_13_26);
        }

        private void Fun_6_1(INetData data)
        {
            MemoryStream ms = data.GetMemoryStream();
            List<uint> skills = new List<uint>();
            List<uint> used = new List<uint>();
            // Reads happen in stream order, learned skills first and then equipped ones; swapping
            // the two reads would misparse the message.
            proto_util.readLoopUInt(ms, skills);
            proto_util.readLoopUInt(ms, used);
            Singleton<SkillMode>.Instance.SetSkills(skills, used);
        }

        public void UpgradeSkill(uint skillId)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUInt(ms, skillId);
            AppNet.gameNet.send(ms, 6, 2);
        }

        private void Fun_6_2(INetData data)
        {
            MemoryStream ms = data.GetMemoryStream();
            ushort code = proto_util.readUShort(ms);
            if (code != 0)
            {
                ErrorCodeManager.ShowError(code);
                return;
            }
            // The old id is read before the new one, matching the field order in the message.
            uint oldId = proto_util.readUInt(ms);
            Singleton<SkillMode>.Instance.ReplaceSkill(oldId, proto_util.readUInt(ms));
        }

        private void Fun_6_3(INetData data)
        {
            MemoryStream ms = data.GetMemoryStream();
            ushort code = proto_util.readUShort(ms);
            if (code != 0)
            {
                ErrorCodeManager.ShowError(code);
                return;
            }
            List<uint> used = new List<uint>();
            proto_util.readLoopUInt(ms, used);
            SkillMode mode = Singleton<SkillMode>.Instance;
            // Fills all four slots. Missing entries become 0 and extras are dropped, e.g. [5, 7]
            // gives [5, 7, 0, 0].
            for (int i = 0; i < mode.usedSkill.Length; i++)
            {
                mode.usedSkill[i] = i < used.Count ? used[i] : 0;
            }
            mode.DataUpdate(mode.UPDATE_SKILL_POS);
        }

        public void ReqUseMpBottle(int count)
        {
            MemoryStream ms = new MemoryStream();
            // The count is cast to ushort, so it must be within 0–65535; larger values wrap.
            proto_util.writeUShort(ms, (ushort)count);
            AppNet.gameNet.send(ms, 13, 26);
        }

        public void ReqBuyMpBottle(int num)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUShort(ms, (ushort)num);
            AppNet.gameNet.send(ms, 13, 27);
        }

        /// <summary>
        /// 13_26/13_27 回复：错误码与剩余法力瓶数(两者同一格式)
        /// </summary>
        private void Fun_13_26(INetData data)
        {
            SkillUseMpBottleMsg_13_26 msg = new SkillUseMpBottleMsg_13_26();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Stores the remaining count sent by the server instead of subtracting locally.
            MeVo.instance.MpBottle = msg.restNum;
            MeVo.instance.DataUpdate(15);
        }

        private void Fun_13_25(INetData data)
        {
            SkillMpBottleInfoMsg_13_25 msg = new SkillMpBottleInfoMsg_13_25();
            msg.read(data.GetMemoryStream());
            MeVo.instance.MpBottle = msg.num;
            MeVo.instance.DataUpdate(15);
        }
    }
}
