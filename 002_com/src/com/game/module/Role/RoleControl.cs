/*
 * Handles the game server's role messages. NetListener binds each command key to a handler. Each
 * handler parses its message, writes the result into MeVo.instance or RoleMode, then raises a
 * RoleMode update code so open views can redraw. Request methods write their fields into a
 * MemoryStream and send them with a module and sub-id, and the replies come back through the bound
 * handlers. For example, RequestOtherInfo (3_3) is answered in Fun_3_3 and the buy-vigour confirm
 * (3_40) in Fun_3_40. Every reply that carries a code shows a non-zero code through
 * ErrorCodeManager and then makes no data updates.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.u3d.bases.display.character;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Revive;
using Com.Game.Module.Copy;
using com.game.vo;
using com.net.interfaces;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 角色消息：进入游戏时的角色信息(3_1)、财富、经验、体力、复活、查看他人、身上装备、称号。
    /// </summary>
    public class RoleControl : BaseControl<RoleControl>
    {
        protected override void NetListener()
        {
            // Each key equals the module times 256 plus the sub-id in the handler's name, e.g. 3 ×
            // 256 + 1 = 769 for Fun_3_1 and 42 × 256 + 2 = 10754 for Fun_42_2.
            AppNet.main.addCMD("769", Fun_3_1);
            AppNet.main.addCMD("771", Fun_3_3);
            AppNet.main.addCMD("773", Fun_3_5);
            AppNet.main.addCMD("778", Fun_3_10);
            AppNet.main.addCMD("779", Fun_3_11);
            AppNet.main.addCMD("788", Fun_3_20);
            AppNet.main.addCMD("808", Fun_3_40);
            AppNet.main.addCMD("809", Fun_3_41);
            AppNet.main.addCMD("1281", Fun_5_1);
            AppNet.main.addCMD("1282", Fun_5_2);
            AppNet.main.addCMD("10753", Fun_42_1);
            AppNet.main.addCMD("10754", Fun_42_2);
        }

        private void Fun_3_1(INetData data)
        {
            // Copies the full role record into MeVo, narrowing numeric fields to the types MeVo
            // keeps, then raises UPDATE_ROLE_ATTR, which RolePropView redraws on.
            RoleInfoMsg_3_1 msg = new RoleInfoMsg_3_1();
            msg.read(data.GetMemoryStream());
            PRoleAttr role = msg.role;
            MeVo me = MeVo.instance;
            me.Id = role.id;
            me.Name = role.name;
            me.Level = (int)role.level;
            me.job = (byte)role.job;
            me.vip = (byte)role.vip;
            me.exp = (uint)role.exp;
            me.expFull = (uint)role.expFull;
            me.guildId = (uint)role.guildId;
            me.guildName = role.guildName;
            me.loveName = role.loveName;
            me.setAttrByPBaseAttr(role.attr);
            Singleton<RoleMode>.Instance.DataUpdate(Singleton<RoleMode>.Instance.UPDATE_ROLE_ATTR);
        }

        public void RequestOtherInfo(ulong playerId)
        {
            MemoryStream ms = new MemoryStream();
            // The request body is just the 64-bit player id.
            proto_util.writeULong(ms, playerId);
            AppNet.gameNet.send(ms, 3, 3);
        }

        private void Fun_3_3(INetData data)
        {
            RoleInfoOtherMsg_3_3 msg = new RoleInfoOtherMsg_3_3();
            msg.read(data.GetMemoryStream());
            // A non-zero code means the lookup failed, and the previously stored other-player data
            // is left as it was.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            RoleMode mode = Singleton<RoleMode>.Instance;
            // Stores the message's references, not copies, and raises both the info and the equip
            // code so views of either kind redraw.
            mode.otherAttr = msg.role;
            mode.otherList = msg.goodsList;
            mode.DataUpdate(mode.UPDATE_OTHER_INFO);
            mode.DataUpdate(mode.UPDATE_OTHER_EQUIP);
        }

        private void Fun_3_5(INetData data)
        {
            RoleFortuneMsg_3_5 msg = new RoleFortuneMsg_3_5();
            msg.read(data.GetMemoryStream());
            // All four currencies are overwritten with the server's absolute values, not added to.
            MeVo.instance.gold = msg.gold;
            MeVo.instance.diamond = msg.diam;
            MeVo.instance.arenaCoin = msg.arena;
            MeVo.instance.expedition = msg.expedition;
            Singleton<RoleMode>.Instance.DataUpdate(Singleton<RoleMode>.Instance.UPDATE_FORTUNE);
        }

        private void Fun_3_10(INetData data)
        {
            RoleExpIncMsg_3_10 msg = new RoleExpIncMsg_3_10();
            msg.read(data.GetMemoryStream());
            // 3_10 carries only the gained amount, so it is added to the current exp. This handler
            // leaves level and expFull alone, while 3_11 sets them.
            MeVo.instance.exp += msg.inc;
            Singleton<RoleMode>.Instance.DataUpdate(Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO);
        }

        private void Fun_3_11(INetData data)
        {
            RoleUpgradeMsg_3_11 msg = new RoleUpgradeMsg_3_11();
            msg.read(data.GetMemoryStream());
            // This comparison runs before Level is overwritten below, so the level-up effect and
            // story trigger fire only on a real rise (e.g. 20 → 21), not when the same or a lower
            // level is resent.
            if (msg.lvl > MeVo.instance.Level)
            {
                Singleton<com.game.Public.LevelUpEffect.LevelUpEffect>.Instance.OpenView();
                Com.Game.Module.Story.StoryMode.Instance.TriggerStory(new Com.Game.Module.Story.ScriptLevelUpEntry(), null);
            }
            MeVo.instance.Level = msg.lvl;
            MeVo.instance.TopLevel = msg.topLvl;
            MeVo.instance.exp = (uint)msg.exp;
            MeVo.instance.expFull = (uint)msg.expFull;
            Singleton<RoleMode>.Instance.DataUpdate(Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO);
        }

        private void Fun_3_20(INetData data)
        {
            RoleReviveMsg_3_20 msg = new RoleReviveMsg_3_20();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // Uses the local player's display when the revived id is ours, otherwise looks the
                // player up by id string. Either may be null if that display is not on the map.
                PlayerDisplay player = msg.id == MeVo.instance.Id ? AppMap.Instance.me : AppMap.Instance.GetPlayer(msg.id.ToString());
                // HP is refilled to max before Relive, and only for a display that has a
                // controller.
                if (player != null && player.Controller != null)
                {
                    player.GetVo().CurHp = player.GetVo().Hp;
                    player.Relive();
                }
                // Only the local player's revive panel is closed; other players' revivals only
                // refresh their displays.
                if (msg.id == MeVo.instance.Id)
                {
                    Singleton<ReviveView>.Instance.CloseView();
                }
            }
        }

        /// <summary>
        /// 购买体力确认框，花费取自 3_41 的 DiamNeedForVigour
        /// </summary>
        public void OpenBuyVigourTips(RoleMode.BuyVigourFrom from)
        {
            // The price shown is whatever the last 3_41 stored in DiamNeedForVigour.
            string tips = string.Format(LanguageManager.GetWord("RoleControl_100"), MeVo.instance.DiamNeedForVigour);
            ConfirmMgr.Instance.ShowCommonAlert(tips, "BUY_VIGOUR", delegate {
                MemoryStream ms = new MemoryStream();
                // The source is sent as one byte and comes back as msg.type in 3_40, where it
                // decides the follow-up.
                proto_util.writeUByte(ms, (byte)from);
                AppNet.gameNet.send(ms, 3, 40);
            }, LanguageManager.GetWord("ConfirmView.BuyVigourButton"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void Fun_3_40(INetData data)
        {
            RoleVigourBuyMsg_3_40 msg = new RoleVigourBuyMsg_3_40();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else if (msg.type == (byte)RoleMode.BuyVigourFrom.FAST_FIGHT)
            {
                // Only a purchase started from fast fight continues that flow here; a DEFAULT
                // purchase needs nothing more in this handler.
                Singleton<FastFightHelp>.Instance.buyVigourFastFight();
            }
        }

        private void Fun_3_41(INetData data)
        {
            RoleVigourInfoMsg_3_41 msg = new RoleVigourInfoMsg_3_41();
            msg.read(data.GetMemoryStream());
            MeVo.instance.vigour = msg.vigour;
            MeVo.instance.vigourFull = msg.vigourFull;
            // Also stores the diamond price that OpenBuyVigourTips shows the next time it opens.
            MeVo.instance.DiamNeedForVigour = msg.diam;
            Singleton<RoleMode>.Instance.DataUpdate(Singleton<RoleMode>.Instance.UPDATE_VIGOUR);
        }

        private void Fun_5_1(INetData data)
        {
            GoodsInfoMsg_5_1 msg = new GoodsInfoMsg_5_1();
            msg.read(data.GetMemoryStream());
            // Goods messages for other repositories are ignored; only the equipped repository
            // feeds RoleMode's equip list.
            if (msg.repos == GoodsConst.REPOS_EQUIP)
            {
                Singleton<RoleMode>.Instance.UpdateEquips(msg.goodsInfo);
            }
        }

        private void Fun_5_2(INetData data)
        {
            GoodsDeleteMsg_5_2 msg = new GoodsDeleteMsg_5_2();
            msg.read(data.GetMemoryStream());
            if (msg.repos == GoodsConst.REPOS_EQUIP)
            {
                Singleton<RoleMode>.Instance.DeleteEquips(msg.id);
            }
        }

        private void Fun_42_1(INetData data)
        {
            TitleInfoMsg_42_1 msg = new TitleInfoMsg_42_1();
            msg.read(data.GetMemoryStream());
            // Replaces RoleMode's whole title list and time info at once.
            Singleton<RoleMode>.Instance.SetTitles(msg.ids, msg.lastInfo);
        }

        private void Fun_42_2(INetData data)
        {
            TitlePutOnOffMsg_42_2 msg = new TitlePutOnOffMsg_42_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // This edits MeVo's worn-title list, which is a separate list from RoleMode.titleList.
            List<uint> worn = MeVo.instance.titleList;
            // Removing first keeps the id from appearing twice. With op 1 (put on) the id is
            // re-added at the end; with op 0 (take off) it stays removed. Removing an absent id
            // does nothing.
            worn.Remove(msg.titleId);
            if (msg.op == 1)
            {
                worn.Add(msg.titleId);
            }
            // MeVo recomputes its title state before views are told through UPDATE_TITLE.
            MeVo.instance.UpdateTitleInfo();
            Singleton<RoleMode>.Instance.DataUpdate(Singleton<RoleMode>.Instance.UPDATE_TITLE);
        }

        /// <summary>
        /// 属性说明
        /// </summary>
        public void OpenDescView(GameObject go)
        {
            // The clicked object is not used; both info buttons only show a localized OK alert.
            ConfirmMgr.Instance.ShowOkAlert(LanguageManager.GetWord("RoleControl_200"), "OK", null, LanguageManager.GetWord("ConfirmView.Ok"));
        }

        /// <summary>
        /// 五行说明
        /// </summary>
        public void OpenFivePropView(GameObject go)
        {
            ConfirmMgr.Instance.ShowOkAlert(LanguageManager.GetWord("RoleControl_300"), "OK", null, LanguageManager.GetWord("ConfirmView.Ok"));
        }
    }
}
