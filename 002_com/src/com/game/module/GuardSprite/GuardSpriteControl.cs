/*
 * Sends and receives the guard sprite network messages: one fetches guard info, one activates a
 * guard and one equips a guard. Each request writes its message with Module_63 and sends it under
 * module 63 with sub-ids 1, 2 and 3. NetListener routes the replies to Func_63_1..3. The info
 * reply replaces GuardSpriteMode.guardInfo and raises UPDATE_GUARD_INFO; the equip reply only
 * updates the cached equipped id.
 */
using System.IO;
using com.net;
using com.net.interfaces;
using Proto;
using PCustomDataType;
using com.game.module.test;
using com.game.Public.Message;

namespace com.game.module.GuardSprite
{
    public class GuardSpriteControl : BaseControl<GuardSpriteControl>
    {
        protected override void NetListener()
        {
            // 守护精灵信息
            AppNet.main.addCMD("16129", Func_63_1);

            // 激活守护精灵
            AppNet.main.addCMD("16130", Func_63_2);

            // 穿戴守护精灵
            AppNet.main.addCMD("16131", Func_63_3);
        }

        /// <summary>
        /// 响应：返回守护精灵信息
        /// </summary>
        /// <param name="data"></param>
		private void Func_63_1(INetData data)
		{
            GuardInfoMsg_63_1 msg = new GuardInfoMsg_63_1();
            msg.read(data.GetMemoryStream());

            // The whole cached message is replaced, so readers such as GuardSpriteView see the new
            // activeList and equippedId.
            Singleton<GuardSpriteMode>.Instance.guardInfo = msg;

            Singleton<GuardSpriteMode>.Instance.DataUpdateWithParam((int)GuardSpriteMode.UPDATE_GUARD_INFO, msg);
		}

        /// <summary>
        /// 请求：请求守护精灵
        /// </summary>
        public void ReqGuardInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_63.write_63_1(stream);
            AppNet.gameNet.send(stream, 63, 1);
        }

        /// <summary>
        /// 请求：激活守护精灵
        /// </summary>
        public void ReqActiveGuard(byte id)
        {
            MemoryStream stream = new MemoryStream();
            Module_63.write_63_2(stream, id);
            AppNet.gameNet.send(stream, 63, 2);
        }

        /// <summary>
        /// 响应：激活守护精灵
        /// </summary>
        /// <param name="data"></param>
        private void Func_63_2(INetData data)
        {
            GuardActiveMsg_63_2 msg = new GuardActiveMsg_63_2();
            msg.read(data.GetMemoryStream());

            // A non-zero code shows the matching error and stops; a success reply needs no further
            // work in this handler.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        /// <summary>
        /// 请求：穿戴守护精灵
        /// </summary>
        public void ReqEquiptGuard(byte id)
        {
            MemoryStream stream = new MemoryStream();
            Module_63.write_63_3(stream, id);
            AppNet.gameNet.send(stream, 63, 3);
        }

        /// <summary>
        /// 响应：穿戴守护精灵
        /// </summary>
        /// <param name="data"></param>
        private void Func_63_3(INetData data)
        {
            GuardEquipMsg_63_3 msg = new GuardEquipMsg_63_3();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Only the cached equipped id changes on success; other fields of guardInfo are left
            // as they were.
            Singleton<GuardSpriteMode>.Instance.guardInfo.equippedId = msg.guardId;
        }
    }
}
