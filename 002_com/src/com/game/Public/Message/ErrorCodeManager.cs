/*
 * Turns a server error code into a message for the player. The vigour-shortage code gets a confirm
 * dialog that can open the vigour view. Every other code is looked up in the error table and shown
 * through MessageManager, with fallback text when the code is not defined.
 */
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.consts;

namespace com.game.Public.Message
{
    public class ErrorCodeManager
    {
        public static void ShowError(ushort errorCode)
        {
            if (errorCode == (int)ErrorCode.ROLE_CANT_VIGOUR)
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("ErrorCodeManager_100"), "BUY_VIGOUR",
                    () => {
                        // All views are closed first so the vigour view opens on its own.
                        com.game.module.test.ViewManager.CloseAllView();
                        Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(Assets.Scripts.com.game.consts.UIGuideConst.UI_GUIDE_BUY_ENERGY,null);
                    }, 
                    LanguageManager.GetWord("ErrorCodeManager_200"),null,LanguageManager.GetWord("ErrorCodeManager_300"));
                return;
            }
            // The ushort is turned into invariant digits and parsed as uint, so 1203 becomes
            // "1203" and then 1203.
            SysErrorCodeVo vo = BaseDataMgr.instance.GetErrorCodeVo(uint.Parse(errorCode.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            string desrStr = string.Empty;
			if (vo == null) {
				desrStr = string.Format("Errorcode {0} is not defined", errorCode);
			} else {
				desrStr = vo.desc;
			}
			MessageManager.ShowError(desrStr);
        }

        public static string GetErrorDesc(ushort errorCode)
        {
            SysErrorCodeVo vo = BaseDataMgr.instance.GetErrorCodeVo(uint.Parse(errorCode.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            // Unlike ShowError, an unknown code returns an empty string here rather than fallback
            // text.
            if(vo==null)
                return string.Empty;
            return vo.desc;
        }
    }
}
