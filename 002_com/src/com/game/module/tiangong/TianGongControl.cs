/*
 * Connects the tiangong feature to the game server. Each public method writes a request with
 * Proto.Module_50 into a MemoryStream and sends it as module 50 with a sub-id; NetListener maps
 * the reply commands to the private handlers. The level-up, inlay and removal handlers close the
 * waiting view and stop on a nonzero code. Otherwise they patch the PTiangong behind an item in
 * TianGongView.tiangongItemDic, reload that item VO, recompute totals in TianGongMode and
 * broadcast TIANGONG_VO_UPDATE. Because they index that dictionary by id, the view must have built
 * its items before these replies arrive.
 */
using com.game.module.test;
using com.net;
using com.net.interfaces;
using System.IO;

namespace com.game.module.tiangong
{
    public class TianGongControl : BaseControl<TianGongControl>
    {
        private TianGongView view = Singleton<TianGongView>.Instance;

        public TianGongControl()
        {
        }

        /// <summary>
        /// Command strings "12801" to "12805" are bound to Fun_50_1 to Fun_50_5 in order; an
        /// incoming reply reaches a handler only through this string.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("12801", new NetMsgCallback(Fun_50_1));
            AppNet.main.addCMD("12802", new NetMsgCallback(Fun_50_2));
            AppNet.main.addCMD("12803", new NetMsgCallback(Fun_50_3));
            AppNet.main.addCMD("12804", new NetMsgCallback(Fun_50_4));
            AppNet.main.addCMD("12805", new NetMsgCallback(Fun_50_5));
        }

        /// <summary>
        /// The request carries no arguments; the answer arrives in Fun_50_1.
        /// </summary>
        public void GetTiangongInfoList()
        {
            MemoryStream data = new MemoryStream();
            Proto.Module_50.write_50_1(data);
            AppNet.gameNet.send(data, 50, 1);
        }

        private void Fun_50_1(INetData receiveData)
        {
            Proto.TiangongInfoMsg_50_1 msg_50_ = new Proto.TiangongInfoMsg_50_1();
            msg_50_.read(receiveData.GetMemoryStream());
            // The list reference is replaced before updateAllFightPoint runs, because that method
            // sums over tiangongList.
            Singleton<TianGongMode>.Instance.tiangongList = msg_50_.info;
            Singleton<TianGongMode>.Instance.updateAllFightPoint();
            Singleton<TianGongMode>.Instance.DataUpdate(TianGongMode.GET_TIANGONG_LIST);
        }

        /// <summary>
        /// Opens the waiting view, which Fun_50_2 closes on both success and error.
        /// </summary>
        public void TiangongLevelUpReq(byte id, uint goodsId, uint num)
        {
            MemoryStream data = new MemoryStream();
            Proto.Module_50.write_50_2(data, id, goodsId, num);
            AppNet.gameNet.send(data, 50, 2);
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
        }

        private void Fun_50_2(INetData receiveData)
        {
            Proto.TiangongLvlUpMsg_50_2 msg_50_ = new Proto.TiangongLvlUpMsg_50_2();
            msg_50_.read(receiveData.GetMemoryStream());
            // Closing comes before the code check, so a failed reply still dismisses the waiting
            // view.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            if (msg_50_.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg_50_.code);
                return;
            }
            // The fields are changed in place on pvo. They count toward TianGongMode totals only
            // when pvo is the same object stored in tiangongList, which holds when updateItemList
            // got it from getPTiangongVO. A placeholder built there for an id missing from the
            // list is not summed.
            TianGongItemVO tiangongItemVO = Singleton<TianGongView>.Instance.tiangongItemDic[msg_50_.id].itemVO;
            tiangongItemVO.pvo.exp = msg_50_.exp;
            tiangongItemVO.pvo.lvl = msg_50_.lvl;
            tiangongItemVO.pvo.fightPoint = msg_50_.fightPoint;
            // update reloads the grow-up rows for the new lvl before the broadcast, so listeners
            // read the current and next thresholds.
            tiangongItemVO.update();
            Singleton<TianGongMode>.Instance.updateAllFightPoint();
            Singleton<TianGongMode>.Instance.DataUpdateWithParam(TianGongMode.TIANGONG_VO_UPDATE, tiangongItemVO);
        }

        /// <summary>
        /// The reply goes to Fun_50_3, which closes both the waiting view and the trump selection
        /// view.
        /// </summary>
        public void TiangongInlayTrump(byte id, uint trumpId)
        {
            MemoryStream data = new MemoryStream();
            Proto.Module_50.write_50_3(data, id, trumpId);
            AppNet.gameNet.send(data, 50, 3);
        }

        private void Fun_50_3(INetData receiveData)
        {
            Proto.TiangongInlayTrumpMsg_50_3 msg_50_ = new Proto.TiangongInlayTrumpMsg_50_3();
            msg_50_.read(receiveData.GetMemoryStream());
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            Singleton<com.game.module.tiangong.view.TianGongSelectTrumpView>.Instance.CloseView();
            if (msg_50_.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg_50_.code);
                return;
            }
            TianGongItemVO tiangongItemVO = Singleton<TianGongView>.Instance.tiangongItemDic[msg_50_.id].itemVO;
            // A changed trumpId makes update() look the trump up again, because its cached
            // trumpVO.Id no longer matches.
            tiangongItemVO.pvo.trumpId = msg_50_.trumpId;
            tiangongItemVO.pvo.fightPoint = msg_50_.fightPoint;
            tiangongItemVO.update();
            // The suit count is recomputed here too, because a suit's activation depends on which
            // trumps are inlaid.
            Singleton<TianGongMode>.Instance.updateAllFightPoint();
            Singleton<TianGongMode>.Instance.DataUpdateWithParam(TianGongMode.TIANGONG_VO_UPDATE, tiangongItemVO);
        }

        public void TiangongRemoveTrump(byte id)
        {
            MemoryStream data = new MemoryStream();
            Proto.Module_50.write_50_4(data, id);
            AppNet.gameNet.send(data, 50, 4);
        }

        private void Fun_50_4(INetData receiveData)
        {
            Proto.TiangongRemoveTrumpMsg_50_4 msg_50_ = new Proto.TiangongRemoveTrumpMsg_50_4();
            msg_50_.read(receiveData.GetMemoryStream());
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            Singleton<com.game.module.tiangong.view.TianGongSelectTrumpView>.Instance.CloseView();
            if (msg_50_.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg_50_.code);
                return;
            }
            TianGongItemVO tiangongItemVO = Singleton<TianGongView>.Instance.tiangongItemDic[msg_50_.id].itemVO;
            // The reply carries no trump id, so 0 is written as the empty value, the same default
            // updateItemList gives placeholders.
            tiangongItemVO.pvo.trumpId = 0u;
            tiangongItemVO.pvo.fightPoint = msg_50_.fightPoint;
            tiangongItemVO.update();
            Singleton<TianGongMode>.Instance.updateAllFightPoint();
            Singleton<TianGongMode>.Instance.DataUpdateWithParam(TianGongMode.TIANGONG_VO_UPDATE, tiangongItemVO);
        }

        /// <summary>
        /// Handles a reply that no request in this class sends. It only changes one entry's
        /// fightPoint and the total. It does not reload the item VO or send TIANGONG_VO_UPDATE.
        /// </summary>
        private void Fun_50_5(INetData receiveData)
        {
            Proto.TiangongFightPointUpdateMsg_50_5 msg_50_ = new Proto.TiangongFightPointUpdateMsg_50_5();
            msg_50_.read(receiveData.GetMemoryStream());
            PCustomDataType.PTiangong tiangongVO = Singleton<TianGongMode>.Instance.getPTiangongVO(msg_50_.id);
            // An id that is not in tiangongList is ignored.
            if(tiangongVO != null)
            {
                tiangongVO.fightPoint = msg_50_.fightPoint;
                Singleton<TianGongMode>.Instance.updateAllFightPoint();
            }
        }
    }
}
