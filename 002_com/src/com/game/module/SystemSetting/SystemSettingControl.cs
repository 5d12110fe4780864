/*
 * Handles the two map line replies. The list reply stores the current line and the full list in
 * SystemSettingMode and refreshes an open settings view. The switch reply either shows the server
 * error or stores the new line and tells the view.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.SystemSetting
{
    /// <summary>
    /// 分线消息：4_32 当前分线与列表，4_33 换线结果。
    /// </summary>
    public class SystemSettingControl : BaseControl<SystemSettingControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("1056", Fun_4_32);
            AppNet.main.addCMD("1057", Fun_4_33);
        }

        private void Fun_4_32(INetData data)
        {
            MapInstanceInfoMsg_4_32 msg = new MapInstanceInfoMsg_4_32();
            msg.read(data.GetMemoryStream());
            Singleton<SystemSettingMode>.Instance.My_instance = msg.myInstance;
            // Cleared before filling, so lines the server no longer lists do not linger.
            Singleton<SystemSettingMode>.Instance.MyMap_instance.Clear();
            Singleton<SystemSettingMode>.Instance.MyMap_instance.AddRange(msg.instanceList);
            if (Singleton<SystemSettingView>.Instance.IsOpened)
            {
                Singleton<SystemSettingView>.Instance.UpdateMyInstance();
            }
        }

        private void Fun_4_33(INetData data)
        {
            MapSwitchInstanceMsg_4_33 msg = new MapSwitchInstanceMsg_4_33();
            msg.read(data.GetMemoryStream());
            // A non-zero code shows the error and leaves the stored line unchanged.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<SystemSettingMode>.Instance.My_instance = msg.instance;
            Singleton<SystemSettingView>.Instance.UpdateInstanceOk(msg.instance);
        }
    }
}
