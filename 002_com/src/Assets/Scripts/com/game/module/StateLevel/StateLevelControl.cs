/*
 * Sends module 43 requests and routes their replies into StateLevelModel. NetListener registers
 * four reply handlers with AppNet.main under string command keys. Each request method writes its
 * payload with Module_43 and sends it on AppNet.gameNet with module 43 and a sub-id. Reward and
 * map replies pass a nonzero code to ErrorCodeManager. Info replies and pushed updates hand their
 * type info to the model.
 */
using System.IO;
using com.net;
using com.net.interfaces;
using Proto;
using com.game.module.test;
using com.game;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.StateLevel
{
    public class StateLevelControl:BaseControl<StateLevelControl>
    {
        #region net

        protected override void NetListener()
        {
            AppNet.main.addCMD("11009", Fun_43_1);
            AppNet.main.addCMD("11010", Fun_43_2);
            AppNet.main.addCMD("11011", Fun_43_3);
            AppNet.main.addCMD("11013", Fun_43_5);
        }

        /// <summary>
        /// Sends sub-id 5 with the map id. The reply goes to Fun_43_5, which only reports a nonzero
        /// code and changes no model state.
        /// </summary>
        public void request43_5(uint mapId)
        {
            MemoryStream ms = new MemoryStream();
            Module_43.write_43_5(ms, mapId);
            AppNet.gameNet.send(ms, 43, 5);
        }

        private void Fun_43_5(INetData data)
        {
            LevelBlessMsg_43_5 msg = new LevelBlessMsg_43_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// 请求境界信息
        /// </summary>
        public void requestLevelInfo()
        {
            MemoryStream ms = new MemoryStream();
            Module_43.write_43_1(ms);
            AppNet.gameNet.send(ms, 43, 1);
        }
        /// <summary>
        /// 请求领取境界奖励
        /// </summary>
        public void requestGetReward(byte type)
        {
            MemoryStream ms = new MemoryStream();
            Module_43.write_43_3(ms, type);
            AppNet.gameNet.send(ms, 43, 3);
        }
        /// <summary>
        /// 接受境界信息
        /// </summary>
        private void Fun_43_1(INetData data)
        {
            LevelInfoMsg_43_1 msg = new LevelInfoMsg_43_1();
            msg.read(data.GetMemoryStream());
            // The full info reply passes an id cast to uint together with the type info. The
            // pushed update in Fun_43_2 passes only the type info, through a different overload.
            Singleton<StateLevelModel>.Instance.updateLevelInfo((uint)msg.id, msg.typeInfo);
        }
        /// <summary>
        /// 境界信息变化推送
        /// </summary>
        private void Fun_43_2(INetData data)
        {
            LevelInfoUpdateMsg_43_2 msg = new LevelInfoUpdateMsg_43_2();
            msg.read(data.GetMemoryStream());
            Singleton<StateLevelModel>.Instance.updateLevelInfo(msg.typeInfo);
        }
        /// <summary>
        /// 领取境界奖励回复
        /// </summary>
        private void Fun_43_3(INetData data)
        {
            LevelGetRewardMsg_43_3 msg = new LevelGetRewardMsg_43_3();
            msg.read(data.GetMemoryStream());
            // Only a zero code applies the returned state and type to the model. Any other code
            // leaves the model unchanged and shows the error instead.
            if (msg.code == 0)
            {
                Singleton<StateLevelModel>.Instance.updateLevelReward(msg.state, msg.type);
            }else{
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Sends sub-id 4 with the map id. This class registers no handler that reads a reply to
        /// sub-id 4.
        /// </summary>
        public void requestDujieSucced(uint mapId)
        {
            MemoryStream ms = new MemoryStream();
            Module_43.write_43_4(ms, mapId);
            AppNet.gameNet.send(ms, 43, 4);
        }

        #endregion net
    }
}
