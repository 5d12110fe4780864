/*
 * Client-side network glue for the trump feature. NetListener binds each incoming command string
 * to a handler and loads TrumpLogic and TrumpMode configuration. Each public Send method writes a
 * request with Module_38 or Module_21 into a fresh MemoryStream and sends it with a module id and
 * sub-id. Handlers parse their message from the packet's stream and pass a nonzero code to
 * ErrorCodeManager.ShowError. On success a handler may feed TrumpMode (full list, list updates,
 * skill points, a shown trump), refresh the player's pet appearance, or post a chat line. Several
 * handlers close WaitingView before checking the code, so the waiting overlay is dismissed on both
 * success and failure.
 */
using com.game.module.test;
using com.game.utils;
using Proto;
using System.IO;
using com.net.interfaces;
using com.game.Public.Message;
using com.game.consts;
using com.game.data;
using Com.Game.Module.Chat;
using com.game.vo;
using PCustomDataType;
using com.game.manager;
using Com.Game.Module.Waiting;

namespace Com.Game.Module.Trump
{
    class TrumpControl : BaseControl<TrumpControl>
    {
        /// <summary>
        /// Set to UnityEngine.Time.time, in seconds since the game started, each time
        /// SendShowToChat runs; it is public so other code can read when the last show-to-chat
        /// request went out.
        /// </summary>
        public float prevSendTime = 0;

        /// <summary>
        /// The private handlers below are reached only through these bindings, so a new response
        /// type needs both a handler and an addCMD line here. The two InitConfig calls run after
        /// all bindings are added.
        /// </summary>
        protected override void NetListener()
        {
            com.game.AppNet.main.addCMD("9729", ReceiveTrumpList);
            com.game.AppNet.main.addCMD("9730", ReceiveSummonTrump);
            com.game.AppNet.main.addCMD("9731", ReceiveUpStarTrump);
            com.game.AppNet.main.addCMD("9732", ReceiveUpQuality);
            com.game.AppNet.main.addCMD("9733", ReceiveUpSkill);
            com.game.AppNet.main.addCMD("9734", receiveEmbedItem);

            com.game.AppNet.main.addCMD("9736", ReceiveTrumpListUpdate);
            com.game.AppNet.main.addCMD("9737", ReceiveTrumpPointUpdate);
            com.game.AppNet.main.addCMD("9738", ReceiveTrumpPointAdd);
            com.game.AppNet.main.addCMD("9739", Fun_38_11);
            com.game.AppNet.main.addCMD("9740", ReceiveBuySkillPoint);

            com.game.AppNet.main.addCMD("9749", Fun_38_21);
            com.game.AppNet.main.addCMD("9750", Fun_38_22);
            com.game.AppNet.main.addCMD("5384", ReceiveActiveAPet);


            TrumpLogic.InitConfig();
            TrumpMode.Instance.InitConfig();
        }

        #region 38_1
        /// <summary>
        /// 请求灵宝列表
        /// </summary>
        public void SendRequestForTrumpList()
        {
            // Every Send method follows this pattern: a new MemoryStream per request, filled by
            // the matching Module write method, then sent with the module id and sub-id.
            MemoryStream ms = new MemoryStream();
            Module_38.write_38_1(ms);
            com.game.AppNet.gameNet.send(ms, 38, 1);
        }

        private void ReceiveTrumpList(INetData data)
        {
            TrumpInfoMsg_38_1 resp = new TrumpInfoMsg_38_1();
            resp.read(data.GetMemoryStream());
            // Hands the whole received list to TrumpMode.SetTrumpList, whereas
            // ReceiveTrumpListUpdate passes only its updateList to updateTrunpList.
            TrumpMode.Instance.SetTrumpList(resp.list);
        }
        #endregion

        #region 38_2
        public void SendSummonTrump(uint trumpId)
        {
            MemoryStream ms = new MemoryStream();
            Module_38.write_38_2(ms, trumpId);
            com.game.AppNet.gameNet.send(ms, 38, 2);
        }

        public void SendHpChange(ulong petID, uint hp)
        {
            MemoryStream ms = new MemoryStream();
            // The ulong id is narrowed with an unchecked cast, so only its low 32 bits are
            // written; for example 4294967297 goes out as 1.
            Module_38.write_38_18(ms, (uint)petID, hp);
            com.game.AppNet.gameNet.send(ms, 38, 18);
        }

        public void PetRelive(uint petId)
        {
            MemoryStream ms = new MemoryStream();
            Module_38.write_38_19(ms, petId);
            com.game.AppNet.gameNet.send(ms, 38, 19);
        }

        private void ReceiveSummonTrump(INetData data)
        {
            TrumpGenerateMsg_38_2 resp = new TrumpGenerateMsg_38_2();
            resp.read(data.GetMemoryStream());
            // A nonzero code is shown as an error; on success this handler does nothing further.
            if (resp.code != 0)
            {
                ErrorCodeManager.ShowError(resp.code);
            }
            else
            {
            }
        }
        #endregion

        #region 38_3
        public void SendUpStarTrump(byte location, uint uid)
        {
            MemoryStream ms = new MemoryStream();
            Module_38.write_38_3(ms, location, uid);
            com.game.AppNet.gameNet.send(ms, 38, 3);
        }

        private void ReceiveUpStarTrump(INetData data)
        {
            TrumpPromoteStarMsg_38_3 resp = new TrumpPromoteStarMsg_38_3();
            resp.read(data.GetMemoryStream());
            // The waiting overlay is closed before the code is checked, so it goes away on failure
            // as well as success.
            WaitingView.Instance.CloseView();
            if (resp.code != 0)
            {
                ErrorCodeManager.ShowError(resp.code);
            }
            else
            {
            }
        }
        #endregion

        #region 38_4
        public void SendUpQuality(byte location, uint uid)
        {
            MemoryStream ms = new MemoryStream();
            Module_38.write_38_4(ms, location, uid);
            com.game.AppNet.gameNet.send(ms, 38, 4);
        }

        private void ReceiveUpQuality(INetData data)
        {
            TrumpImproveQualityMsg_38_4 resp = new TrumpImproveQualityMsg_38_4();
            resp.read(data.GetMemoryStream());
            WaitingView.Instance.CloseView();
            if (resp.code != 0)
            {
                ErrorCodeManager.ShowError(resp.code);
            }
            else
            {
                //更新人物身上的外观
                TrumpVo trumpVo = com.game.AppMap.Instance.me.GetMeVoByType<PlayerVo>().GetLingBaoVO(resp.id);
                // GetLingBaoVO looks up the upgraded trump by resp.id on the local player's
                // PlayerVo; if the player holds no trump with that id, no reset happens.
                if (trumpVo != null)
                {
                    com.game.AppMap.Instance.me.ResetPet(trumpVo, null);
                }
            }
        }
        #endregion

        #region 38_5
        public void SendUpSkill(byte location, uint id, byte index)
        {
            MemoryStream ms = new MemoryStream();
            Module_38.write_38_5(ms, location, id, index);
            com.game.AppNet.gameNet.send(ms, 38, 5);
        }

        private void ReceiveUpSkill(INetData data)
        {
            TrumpUpgradeSkillMsg_38_5 resp = new TrumpUpgradeSkillMsg_38_5();
            resp.read(data.GetMemoryStream());
            WaitingView.Instance.CloseView();
            if (resp.code != 0)
            {
                ErrorCodeManager.ShowError(resp.code);
            }
            else
            {
            }
        }
        #endregion

        #region 38_6
        public void SendEmbedItem(byte location, uint uid, byte pos)
        {
            MemoryStream ms = new MemoryStream();
            // This method always passes false as the fifth argument of write_38_6.
            Module_38.write_38_6(ms, location, uid, pos, false);
            com.game.AppNet.gameNet.send(ms, 38, 6);
        }

        private void receiveEmbedItem(INetData data)
        {
            TrumpEmbedItemMsg_38_6 resp = new TrumpEmbedItemMsg_38_6();
            resp.read(data.GetMemoryStream());
            WaitingView.Instance.CloseView();
            if (resp.code != 0)
            {
                ErrorCodeManager.ShowError(resp.code);
            }
        }
        #endregion

        #region 38_8
        private void ReceiveTrumpListUpdate(INetData data)
        {
            TrumpUpdateMsg_38_8 update = new TrumpUpdateMsg_38_8();
            update.read(data.GetMemoryStream());
            // Only updateList is passed on here; whole-list replacement happens in
            // ReceiveTrumpList.
            TrumpMode.Instance.updateTrunpList(update.updateList);
        }
        #endregion

        #region 38_9
        /// <summary>
        /// 请求技能点更新
        /// </summary>
        public void SendRequestTrumpPoint()
        {
            MemoryStream ms = new MemoryStream();
            Module_38.write_38_9(ms);
            com.game.AppNet.gameNet.send(ms, 38, 9);
        }

        private void ReceiveTrumpPointUpdate(INetData data)
        {
            TrumpTrumpPointMsg_38_9 update = new TrumpTrumpPointMsg_38_9();
            update.read(data.GetMemoryStream());
            // The whole message object, not single fields, is handed to TrumpMode.
            TrumpMode.Instance.SetSkillPointInfo(update);
        }
        #endregion

        #region 38_10
        /// <summary>
        /// 元神增加技能点
        /// </summary>
        public void SendAddSkillPoint()
        {
            MemoryStream ms = new MemoryStream();
            Module_38.write_38_10(ms);
            com.game.AppNet.gameNet.send(ms, 38, 10);
        }

        private void ReceiveTrumpPointAdd(INetData data)
        {
            TrumpAddTrumpPointMsg_38_10 update = new TrumpAddTrumpPointMsg_38_10();
            update.read(data.GetMemoryStream());
        }
        #endregion

        #region 38_11
        /// <summary>
        /// 增加灵宝经验
        /// </summary>
        public void SendUseTrumpExpItem(byte location, uint id, uint goodsId, ushort count)
        {
            MemoryStream ms = new MemoryStream();
            Module_38.write_38_11(ms, location, id, goodsId, count);
            com.game.AppNet.gameNet.send(ms, 38, 11);
        }

        private void Fun_38_11(INetData data)
        {
            TrumpAddExpMsg_38_11 update = new TrumpAddExpMsg_38_11();
            update.read(data.GetMemoryStream());
            // Unlike most handlers here, this one does not close WaitingView.
            if (update.code != 0)
            {
                ErrorCodeManager.ShowError(update.code);
            }
        }
        #endregion

        #region 38_12
        public void SendBuySkillPoint()
        {
            MemoryStream ms = new MemoryStream();
            Module_38.write_38_12(ms);
            com.game.AppNet.gameNet.send(ms, 38, 12);
        }

        private void ReceiveBuySkillPoint(INetData data)
        {
            TrumpBuyPointMsg_38_12 resp = new TrumpBuyPointMsg_38_12();
            resp.read(data.GetMemoryStream());
            WaitingView.Instance.CloseView();
            if (resp.code != 0)
            {
                ErrorCodeManager.ShowError(resp.code);
            }
        }
        #endregion

        #region 21_8
        /// <summary>
        /// 激活一次跟随宠
        /// </summary>
        public void ActiveAPet(uint petId)
        {
            MemoryStream ms = new MemoryStream();
            // petId is narrowed to ushort, keeping only its low 16 bits; for example 70000 would
            // go out as 4464.
            Module_21.write_21_8(ms, (ushort)petId);
            com.game.AppNet.gameNet.send(ms, 21, 8);
        }

        private void ReceiveActiveAPet(INetData data)
        {
            PetActivateMsg_21_8 update = new PetActivateMsg_21_8();
            update.read(data.GetMemoryStream());
            if (update.code != 0)
            {
                ErrorCodeManager.ShowError(update.code);
            }
            else
            {
            }
        }
        #endregion

        #region 38_21
        public void SendShowToChat(byte chatType, uint trumpId)
        {
            prevSendTime = UnityEngine.Time.time;
            // Precondition: trumpId must name a trump held in TrumpMode, because SysTrump is read
            // from the result directly.
            TrumpVo trump = TrumpMode.Instance.GetTrumpById(trumpId);
            SysTrumpVo vo = trump.SysTrump;
            // A local notice is shown at once, before any server reply; its wording switches
            // between two language keys on vo.control.
            MessageManager.Show(string.Format(LanguageManager.GetWord("TrumpControl_100"), vo.control ? LanguageManager.GetWord("TrumpControl_200") : LanguageManager.GetWord("TrumpControl_300")), MessageManager.ShowType.NORMAL);
            MemoryStream ms = new MemoryStream();
            Module_38.write_38_21(ms, trumpId, chatType);
            com.game.AppNet.gameNet.send(ms, 38, 21);
        }

        private void Fun_38_21(INetData data)
        {
            TrumpShowMsg_38_21 update = new TrumpShowMsg_38_21();
            update.read(data.GetMemoryStream());
            string showMsg = string.Empty;
            if (update.code == 0)
            {
                // Config is looked up by update.trumpId, while update.id is a separate field that
                // goes into the message text.
                SysTrumpVo sysTrump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(update.trumpId);
                // The string returned by GetTrumpToChatColor is itself used as the format pattern,
                // and update.star fills any {0} in it.
                string trumpName = string.Format(TrumpLogic.GetTrumpToChatColor(update.quality, sysTrump.name), update.star);
                showMsg = string.Format(LanguageManager.GetWord("TrumpControl_400"), update.roleId, update.id, trumpName, sysTrump.control ? LanguageManager.GetWord("TrumpControl_500") : LanguageManager.GetWord("TrumpControl_600"));
                // The line is added through AddTeamMsg with the sender's role id, name, sex, job,
                // level and vip, plus the chatType from the reply.
                ChatMode.Instance.AddTeamMsg(update.roleId, update.name, update.sex, update.job, update.lvl, update.vip, showMsg, update.chatType);
            }
            else
            {
                ErrorCodeManager.ShowError(update.code);
            }
        }
        #endregion

        #region 38_22
        public void SendGetTrumpShow(ulong roleId, uint id)
        {
            MemoryStream ms = new MemoryStream();
            Module_38.write_38_22(ms, roleId, id);
            com.game.AppNet.gameNet.send(ms, 38, 22);
        }

        public void Fun_38_22(INetData data)
        {
            TrumpGetShowMsg_38_22 update = new TrumpGetShowMsg_38_22();
            update.read(data.GetMemoryStream());
            if (update.code == 0)
            {
                // The received trumpInfo is passed to TrumpMode before TrumpChatShowView is
                // opened.
                TrumpMode.Instance.GetPTrump(update.trumpInfo);
                TrumpChatShowView.Instance.OpenView();
            }
            else
            {
                ErrorCodeManager.ShowError(update.code);
            }
        }
        #endregion
    }
}
