/*
 * Holds role data shared by the role views: the equipped goods list, another player's info, and
 * the title list. It also has helpers that send role, title, revive and HP/MP requests.
 * RoleControl's handlers fill these fields and then call DataUpdate with one of the UPDATE_*
 * codes. Views subscribed to dataUpdated compare that code to decide what to redraw.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.consts;
using com.game.module.login;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.vo;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 角色数据：身上装备、查看他人的信息、称号；更新码见 UPDATE_*。
    /// </summary>
    public class RoleMode : BaseMode<RoleMode>
    {
        public enum BuyVigourFrom
        {
            DEFAULT,
            FAST_FIGHT
        }

        /// <summary>
        /// Update codes passed to DataUpdate. Listeners compare against these values, so each must
        /// stay distinct.
        /// </summary>
        public readonly int UPDATE_VIGOUR = 1;
        public readonly int UPDATE_FORTUNE = 2;
        public readonly int UPDATE_ROLE_ATTR = 3;
        public readonly int PLAYER_UPGRADE_INFO = 4;
        public readonly int UPDATE_EQUIP = 5;
        public readonly int UPDATE_FASHION_INFO = 6;
        public readonly int UPDATE_OTHER_EQUIP = 7;
        public readonly int UPDATE_OTHER_INFO = 8;
        public readonly int UPDATE_TITLE = 9;
        public readonly int UPDATE_TITLE_LIST = 10;

        public List<PGoods> equipList = new List<PGoods>();
        public List<PRoleAttr> otherAttr = new List<PRoleAttr>();
        public List<PGoods> otherList = new List<PGoods>();
        public List<uint> titleList = new List<uint>();
        public List<PKeyValue> titleTimeInfo = new List<PKeyValue>();

        public string GetPlayerHeadSpriteName(long job)
        {
            return "head_" + job;
        }

        public string GetServerName(uint serverId)
        {
            ServerInfo info = Singleton<SelectServerMode>.Instance.GetServerInfoByServerId((int)serverId);
            // Falls back to the numeric id as text when the server list has no entry for it.
            return info != null ? info.Name : serverId.ToString();
        }

        public int GetServerIndex(uint serverId)
        {
            // Returns a 1-based position. An unknown id gives IndexOf -1, so the result is 0.
            return Singleton<SelectServerMode>.Instance.serverIdList.IndexOf((int)serverId) + 1;
        }

        public void UpdateEquips(List<PGoods> list)
        {
            // Upserts by goods id. Each incoming item first removes any entry with the same id and
            // is then appended, so a resent item replaces its old copy and moves to the end.
            foreach (PGoods goods in list)
            {
                equipList.RemoveAll(g => g.id == goods.id);
                equipList.Add(goods);
            }
            // Both the equip and the fashion listeners are notified after every batch, even an
            // empty one.
            DataUpdate(UPDATE_EQUIP);
            DataUpdate(UPDATE_FASHION_INFO);
        }

        public void DeleteEquips(List<uint> ids)
        {
            // Ids that are not in the list are ignored.
            equipList.RemoveAll(g => ids.Contains(g.id));
            DataUpdate(UPDATE_EQUIP);
        }

        public PGoods getEquipById(uint id)
        {
            return equipList.Find(g => g.id == id);
        }

        public PGoods getEquipByGoodsId(uint goodsId)
        {
            return equipList.Find(g => g.goodsId == goodsId);
        }

        public PGoods getEquipByPos(uint pos)
        {
            return equipList.Find(g => g.pos == pos);
        }

        /// <summary>
        /// 普通装备(时装、神兵等特殊部位之外)
        /// </summary>
        public List<PGoods> getCommonEquipList()
        {
            // Relies on the special slots having positions at or above POS_GOD.
            return equipList.FindAll(g => g.pos < GoodsConst.POS_GOD);
        }

        public void SetTitles(List<uint> ids, List<PKeyValue> lastInfo)
        {
            // Stores the given lists themselves, not copies.
            titleList = ids;
            titleTimeInfo = lastInfo;
            DataUpdate(UPDATE_TITLE_LIST);
        }

        public void RequestTitleList()
        {
            AppNet.gameNet.send(new MemoryStream(), 42, 1);
        }

        public void PutOnTitle(uint titleId)
        {
            SendTitle(1, titleId);
        }

        public void PutOffTitle(uint titleId)
        {
            SendTitle(0, titleId);
        }

        private void SendTitle(byte op, uint titleId)
        {
            MemoryStream ms = new MemoryStream();
            // Field order is the op byte, then the title id (1 puts on, 0 takes off). The reply is
            // handled by RoleControl.Fun_42_2.
            proto_util.writeUByte(ms, op);
            proto_util.writeUInt(ms, titleId);
            AppNet.gameNet.send(ms, 42, 2);
        }

        /// <summary>
        /// 复活，type: 1 原地(花费)，3、4 活动中的复活方式
        /// </summary>
        public void ReLife(byte type = 1)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, type);
            AppNet.gameNet.send(ms, 3, 20);
        }

        public void SyncMpChange()
        {
            MemoryStream ms = new MemoryStream();
            // Despite the method name, both current HP and current MP are sent.
            proto_util.writeUInt(ms, MeVo.instance.CurHp);
            proto_util.writeUInt(ms, MeVo.instance.CurMp);
            AppNet.gameNet.send(ms, 3, 6);
        }

        public bool TwCheckNeedBind()
        {
            // A per-account flag: unset or 0 means binding is still needed.
            return PlayerPrefs.GetInt("TwBindUser" + MeVo.instance.accountName, 0) == 0;
        }

        public void TwBindUser(string tips)
        {
            ConfirmMgr.Instance.ShowOkCancelAlert(tips, "OK_CANCEL", delegate {
                Main.MySDKManager.extFunc("BindUser", MeVo.instance.accountName);
                // The flag is written only after the user confirms, so a cancel leaves the prompt
                // due next time.
                PlayerPrefs.SetInt("TwBindUser" + MeVo.instance.accountName, 1);
            });
        }
    }
}
