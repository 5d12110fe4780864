/*
 * Holds the string keys under which settings are saved through LocalVarManager. Each value is the
 * literal PlayerPrefs key, after any player-id prefix that LocalVarManager adds. Changing a value
 * means data saved under the old text is no longer found.
 */
using UnityEngine;

namespace com.game.Public.LocalVar
{
    public class LocalVarConst
    {
        public const string COPY_WORLD_ID = "Copy_WorldId";//玩家关闭世界传送界面的世界id

        public const string CHAT_REC_ZH_CHANNEL = "Chat_RecieveZongHeChannel";//聊天接收综合频道

        public const string CHAT_REC_ZY_CHANNEL = "Chat_RecieveZhenYingChannel";//聊天接收阵营频道

        public const string CHAT_REC_SL_CHANNEL = "Chat_RecieveSiLiaoChannel";//聊天接收私聊频道

        public const string CHAT_REC_DW_CHANNEL = "Chat_RecieveTeamChannel";//聊天接收队伍频道

        public const string GUIDE_SKILL_OPEN = "Guide_SkillOpen";//技能引导开启

        public const string LOGIN_SERVER = "Login_Server";//登录服务器

        public const string LOGIN_NUMONDATE = "LoginNumOnDate";//一天内的登录服务器次数

        public const string GUILD_VIEW_HAS_OPEN = "Guild_View_Has_Open";//公会界面打开过

        public const string DAILY_GO_HAS_GUIDE = "Daily_Go_Has_Guide";//今日规划界面引导过

        public const string NEED_LEVEL_UP_PANEL_OPEN = "NEED_LEVEL_UP_PANEL_OPEN";//需提升界面打开过

        /// <summary>
        /// Used as a prefix: ResetData appends a step number, so if a step's value were 5 the key
        /// would be "Newbie_Step_Send5" before the player prefix.
        /// </summary>
        public const string NEWBIE_STEP_SEND = "Newbie_Step_Send"; //新手步骤 

        public const string PET_WAKEUP_FLY_FLAG = "Pet_Wakeup_Fly_Flag";//宠物飞行头顶标识（用来区分是从升级还是从觉醒中小时的）

        public const string GUIDE_FLAG = "Guide_Flag"; //引导标识，当引导打开的时候不切换镜头

        public const string IS_TEST_UPDATE_MODE = "Is_Test_Update_Mode"; //是否测试模式

        public const string TENCENT_PAY_NEED_CONFIRM = "Tencent_Pay_Need_Confirm"; //腾讯支付是否需要确认

        public const string TENCENT_PAY_ORDER_LIST = "Tencent_Pay_Order_List"; //腾讯支付订单

        public const string TENCENT_PAY_MONEY_LIST = "Tencent_Pay_Money_List"; //腾讯支付金额

        public const string FACEBOOK_INVITE_USER_LIST = "facebook_invite_user_list"; //facebook邀请好友列表

        public const string FACEBOOK_HAS_INVITE_USER_LIST = "facebook_has_invite_user_list"; //facebook已经邀请好友列表

        public const string FACEBOOK_SHARE_LAST_DAY = "facebook_share_last_day";//上一次分享的时间
    }
}
