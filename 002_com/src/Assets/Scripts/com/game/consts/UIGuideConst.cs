/*
 * Declares the integer ids of UI guide targets, and in openByUIGuideID turns one such id into the
 * UI action that shows that feature. Every action goes through a Singleton<T>.Instance, so the
 * guide works on the same shared view, control and mode objects that the rest of the game reaches
 * through Singleton<T>. Several cases first assign a tab or selection on a singleton and then open
 * a view, so the assignment has to come before the open call. The optional otherData argument is
 * read only by the copy cases, where it carries a specific copy id.
 */
using System;
using com.game.module.map;
using com.game.module.test;
using Com.Game.Module.Arena;
using com.game.module.PrimordialSpirit;
using Com.Game.Module.Boss;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using Com.Game.Module.SummonBoss;
using Com.Game.Module.TeamCopy;
using Assets.Scripts.com.game.module.VIP;
using com.game.module.Mail;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.GuardShengZong;
using Assets.Scripts.com.game.module.Alchemy.Medicine;
using Com.Game.Module.FiveRefine;
using Com.Game.Module.LuckDraw;
using Com.Game.Module.Guild;
using Com.Game.Module.Guild.GuildBoss;
using Com.Game.Module.Activity;
using Com.Game.Module.SystemSetting;
using Com.Game.Module.Exploration;
using Com.Game.Module.Trump;
using com.game.module.InvestPlan;
using com.game.module.ShenMoDian;
using com.game.consts;
using com.game.module.Mall;
using com.game.module.DailyGoal;
using Com.Game.Module.PvpDuel;
using Assets.Scripts.com.game.module.Alchemy;
using com.game.module.main;
using com.game.module.LoginAward;
using com.game.module.Store;
using Com.Game.Module.Exchange;
using com.game.module.GuildBattle;
using Com.Game.Module.Adventure;
using Com.Game.Module.Guild;
using Com.Game.Module.SummonBoss;
using com.game.module.PVPLd;
using Com.Game.Module.TopList;
using com.game.vo;
using com.game.module.ChangeName;
using Com.Game.Module.GoldBox;
using com.game.module.marry;
using Assets.Scripts.com.game.module.ZiFu;
using com.game.module.PowerStar;
using Assets.Scripts.com.game.module.RedPacket;
using Assets.Scripts.com.game.module.KingWar;
using Assets.Scripts.com.game.module.ResourceFight;
using Assets.Scripts.com.game.module.RecycleShop;

namespace Assets.Scripts.com.game.consts
{
    /// <summary>
    /// The ids are plain int constants rather than an enum, so openByUIGuideID accepts any integer.
    /// An id with no case there, such as UI_GUIDE_QUIZ or UI_SHOW_PROPERTY, runs no action at all.
    /// </summary>
    public class UIGuideConst
    {
        /// <summary>
        /// Ids used as case labels in openByUIGuideID must keep distinct values, because C# rejects
        /// two case labels with the same constant value at compile time.
        /// </summary>
        public const int UI_GUIDE_GOODS = 1; //背包
        /// <summary>
        /// openByUIGuideID handles this id by opening AlchemyView on its NAV_ALCHEMY tab, not a
        /// view of its own.
        /// </summary>
        public const int UI_GUIDE_EQUIP = 2; //装备 这个要主动弹出
        /// <summary>
        /// Opens the Medicine page of PracticeMainView without calling setSelectedType, so
        /// MedicineView keeps whatever sub-type it already had selected. UI_GUIDE_MEDICINE_1 to _7
        /// choose a sub-type first.
        /// </summary>
        public const int UI_GUIDE_MEDICINE = 3; //炼丹
        public const int UI_GUIDE_TRUMP_MAIN = 4; //法宝界面
        public const int UI_GUIDE_LEVEL_INFO = 5; //闯天关
        public const int UI_GUIDE_SPIRIT = 6; //元神
        public const int UI_GUIDE_GUILD = 7; //公会
        /// <summary>
        /// Handled through RoleView.OpenSkill, so it opens a part of RoleView rather than a
        /// separate view.
        /// </summary>
        public const int UI_GUIDE_SKILL = 8; //技能

        public const int UI_GUIDE_SETTING = 9; //系统设置
        public const int UI_GUIDE_VIP = 10; //VIP
        public const int UI_GUIDE_SHOP = 11; //商城
        /// <summary>
        /// With no otherData this opens copies by CopyType.normalCopy. With otherData, the value is
        /// converted to a uint and opened as one specific copy.
        /// </summary>
        public const int UI_GUIDE_NORMAL_COPY = 12; //普通副本
        public const int UI_GUIDE_ELITE_COPY = 13; //精英副本
        public const int UI_GUIDE_RANK = 14; //英雄榜
        public const int UI_GUIDE_LOGIN_AWARD = 15; //每日登录

        public const int UI_GUIDE_SIGN = 16; //签到
        public const int UI_GUIDE_MAIL = 17; //邮件
        public const int UI_GUIDE_ARENA = 18; //竞技场
        public const int UI_GUIDE_CLIMB_TOWER = 19; //通天塔
        public const int UI_GUIDE_ADVENTURE = 20; //小头奇遇
        public const int UI_GUIDE_GOLD_BOX = 21; //元宝宝箱
        public const int UI_GUIDE_FABAO_EXP = 22; //法宝祭练
        /// <summary>
        /// Declared among the 20s but valued 30, between UI_GUIDE_FABAO_EXP = 22 and
        /// UI_GUIDE_WELFARE_MORE = 23. No id from 27 to 29 is declared in this class.
        /// </summary>
        public const int UI_GUIDE_DIFFICULT_COPY = 30; //困难副本

        public const int UI_GUIDE_WELFARE_MORE = 23; //福利页签
        public const int UI_GUIDE_DAILY_WELFARE = 24; //福利页签-每日福利
        /// <summary>
        /// Handled by running MainTopRightView's ActivityOnClick handler with a null argument, not
        /// by opening a view here.
        /// </summary>
        public const int UI_GUIDE_DIALY_ACTIVITY = 25; //福利页签-日常活动
        /// <summary>
        /// Handled by running MainTopLeftView's AddVigourBtnClick handler with a null argument.
        /// </summary>
        public const int UI_GUIDE_BUY_ENERGY = 26; //主城购买精力
        /// <summary>
        /// UI_GUIDE_MEDICINE_1 to _7 are the consecutive values 31 to 37, and each case passes its
        /// value minus 31 to MedicineView.setSelectedType; for example, 33 gives index 2. Keep
        /// values and indexes in step when a sub-type is added.
        /// </summary>
        public const int UI_GUIDE_MEDICINE_1 = 31; //炼丹术
        public const int UI_GUIDE_MEDICINE_2 = 32; //炼金术
        public const int UI_GUIDE_MEDICINE_3 = 33; //驯兽术
        public const int UI_GUIDE_MEDICINE_4 = 34; //驯兽术
        public const int UI_GUIDE_MEDICINE_5 = 35; //蛊毒术
        public const int UI_GUIDE_MEDICINE_6 = 36; //占卜术
        public const int UI_GUIDE_MEDICINE_7 = 37; //幻灵术

        /// <summary>
        /// Opened through ExplorationControl rather than through a view singleton.
        /// </summary>
        public const int UI_GUIDE_EXPLORATION = 40; //远征
        /// <summary>
        /// Shares MallMainView with UI_GUIDE_SHOUCHONG. The two differ only in the OpenType passed
        /// (Pay here, FirstPay there).
        /// </summary>
        public const int UI_GUIDE_CHONZHI = 41; //主城内-充值弹窗
        /// <summary>
        /// UI_GUIDE_SHANGCHENG_ITEM, UI_GUIDE_SHANGCHENG_LIMIT and UI_GUIDE_SHOP_CONVERSION all
        /// open MallShopView, each with its own OpenType value.
        /// </summary>
        public const int UI_GUIDE_SHANGCHENG_ITEM = 42; //主城内-限时道具
        public const int UI_GUIDE_SHOUCHONG = 43; //主城内-首充界面
        public const int UI_GUIDE_TOUZIJIHUA = 44; //主城内-投资计划
        public const int UI_GUIDE_WORLDBOSS = 45; //皇陵boss
        public const int UI_GUIDE_SHANGCHENG_LIMIT = 46; //主城内-限时商品
        public const int UI_GUIDE_GUARD_SHENGZONG = 47; //守卫圣宗 


        /// <summary>
        /// Pairs with UI_GUIDE_TRUMP_MAIN. Both open TrumpView, but this one preselects the trump
        /// tab of TrumpListView instead of the pet tab.
        /// </summary>
        public const int UI_GUIDE_TRUMP_SUB = 48; //宠物切页
        /// <summary>
        /// No case in openByUIGuideID handles this id, nor UI_GUIDE_FUWEN_HECHENG, UI_GUIDE_TITLE
        /// or UI_GUIDE_STRONGER, so opening any of them by id does nothing.
        /// </summary>
        public const int UI_GUIDE_QUIZ = 49; //问答
        public const int UI_GUIDE_FASHION = 50; //时装
        public const int UI_GUIDE_LIGHTWEAPON = 51; //光武
        /// <summary>
        /// Opens AlchemyView on NAV_FUWEN, the same view as UI_GUIDE_EQUIP with a different tab.
        /// </summary>
        public const int UI_GUIDE_FUWEN = 52; //符文
        public const int UI_GUIDE_WUXINGSHILIAN = 53; //五行炼石
        /// <summary>
        /// Opens AlchemyView on NAV_POLISH.
        /// </summary>
        public const int UI_GUIDE_POLISH = 54; //打磨
        public const int UI_GUIDE_FUWEN_HECHENG = 55; //符文合成


        public const int UI_GUIDE_SUMMON_WEAPON_BOSS = 56; //法宝召唤
        public const int UI_GUIDE_SUMMON_FASHION_BOSS = 57; //神装召唤

        /// <summary>
        /// Opens DailyGoalView on NAV_GROW_GOAL, the same view UI_GUIDE_DAILY_WELFARE opens on
        /// NAV_DAILY_GOAL.
        /// </summary>
        public const int UI_GUIDE_GROW_TASK = 58; //成长目标

        /// <summary>
        /// ExperienceView is also the target of UI_GUIDE_WILDBOSS, which opens it with
        /// ExperienceViewType.WILD_BOSS instead of the parameterless OpenView used here.
        /// </summary>
        public const int UI_GUIDE_EXPERIENCE = 60; //历练
        public const int UI_GUIDE_PVPDUEL = 61; //斗法
        public const int UI_GUIDE_TEAMCOPY = 62; //多人副本副本
        /// <summary>
        /// Opens PracticeMainView on its TianGong page, the same view used by the medicine, spirit
        /// and power ids.
        /// </summary>
        public const int UI_GUIDE_TianGong = 63; //天宫
        public const int UI_GUIDE_GUILD_BOSS = 64; //公会Boss
        public const int UI_GUIDE_WING = 65; //翅膀
        public const int UI_GUIDE_TITLE = 66; //称号

        /// <summary>
        /// Needs otherData. openByUIGuideID converts it with Convert.ToUInt32 and opens that copy's
        /// details, and does nothing when otherData is null.
        /// </summary>
        public const int UI_GUIDE_COPY_DETAILS = 67; //副本详情

        /// <summary>
        /// Opens the Power page of PracticeMainView. This is a different target from
        /// UI_GUIDE_POWER_STAR, which opens PowerStarView.
        /// </summary>
        public const int UI_GUIDE_POWER = 69; //战力
        public const int UI_GUIDE_TRUMP_RENT = 70; //妖界争霸
        public const int UI_GUIDE_GUILD_SKILL = 71; //公会技能
        public const int UI_GUIDE_SHOP_CONVERSION = 72; //商店兑换    

        public const int UI_GUIDE_RANK_WEEK = 73;//周排行榜
        public const int UI_GUIDE_BOSSRANDOM = 74;//随机BOSS
        public const int UI_GUIDE_GUILD_BATTLE = 75;//宗门之战

        public const int UI_GUIDE_POWER_STAR = 76;//红点引导独立界面._____战力之星

        /// <summary>
        /// UI_GUIDE_POWER_1 to _7 have no case in openByUIGuideID. Only UI_GUIDE_POWER_STAR in this
        /// group opens a view.
        /// </summary>
        public const int UI_GUIDE_POWER_1 = 77;//红点引导独立界面._____战力之星1即是“神器进阶”
        public const int UI_GUIDE_POWER_2 = 78;//红点引导独立界面._____战力之星2即是“神兽进阶”
        public const int UI_GUIDE_POWER_3 = 79;//红点引导独立界面._____战力之星3即是“神兽技能升阶”
        public const int UI_GUIDE_POWER_4 = 80;//红点引导独立界面._____战力之星4即是“	装备高级洗练”
        public const int UI_GUIDE_POWER_5 = 81;//红点引导独立界面._____战力之星5即是“		公会技能升级”
        public const int UI_GUIDE_POWER_6 = 82;//红点引导独立界面._____战力之星6即是“	元神修炼”
        public const int UI_GUIDE_POWER_7 = 83;//红点引导独立界面._____战力之星7即是“	炼丹术”

        public const int UI_GUIDE_REDPACKET = 84;//红包

        public const int UI_GUIDE_NPCSHOP = 85;//npc商店

        public const int UI_GUIDE_CHAT_LABA = 86;//聊天界面 && 发送小喇叭

        /// <summary>
        /// UI_GUIDE_STRONGHOLD has no case in openByUIGuideID.
        /// </summary>
        public const int UI_GUIDE_STRONGHOLD = 87;//伏魔塔
        public const int UI_GUIDE_CHANGENAME = 88;//更改角色名字

        /// <summary>
        /// Of the 90 to 96 group, only this id is handled, by opening AlchemyView on NAV_MARK.
        /// UI_GUIDE_MARK_1 to _6 have no case.
        /// </summary>
        public const int UI_GUIDE_MARK = 90; //月卡
        public const int UI_GUIDE_MARK_1 = 91; //月卡1
        public const int UI_GUIDE_MARK_2 = 92; //月卡2
        public const int UI_GUIDE_MARK_3 = 93; //月卡3
        public const int UI_GUIDE_MARK_4 = 94; //月卡4
        public const int UI_GUIDE_MARK_5 = 95; //月卡5
        public const int UI_GUIDE_MARK_6 = 96; //月卡6
        public const int UI_GUIDE_ACT_EXCHANGE = 97; //兑换

        /// <summary>
        /// Opens PVPLuanDouView.
        /// </summary>
        public const int UI_GUIDE_DALUANDOU = 99; //离仙跳到玄魂斗


        /// <summary>
        /// UI_GUIDE_TRUMP_MARK to UI_GUIDE_TRUMP_MARK_6 (100 to 106) have no case in
        /// openByUIGuideID.
        /// </summary>
        public const int UI_GUIDE_TRUMP_MARK = 100; //月卡
        public const int UI_GUIDE_TRUMP_MARK_1 = 101; //月卡1
        public const int UI_GUIDE_TRUMP_MARK_2 = 102; //月卡2
        public const int UI_GUIDE_TRUMP_MARK_3 = 103; //月卡3
        public const int UI_GUIDE_TRUMP_MARK_4 = 104; //月卡4
        public const int UI_GUIDE_TRUMP_MARK_5 = 105; //月卡5
        public const int UI_GUIDE_TRUMP_MARK_6 = 106; //月卡6

        //新战力
        public const int UI_GUIDE_STRONGER = 107;//战力表

        //---------守护-------
        public const int UI_GUIDE_ZIFU = 108;//守护
        /// <summary>
        /// Declared next to UI_GUIDE_ZIFU but valued 119 and 120, after UI_GUIDE_RECYCLEGOODS =
        /// 118. This id opens ZiFuView first and then ZiFuAttackView.
        /// </summary>
        public const int UI_GUIDE_ZIFU_ATTACK = 119;//守护攻击
        public const int UI_GUIDE_ZIFU_LOG = 120;//守护日志

        //---------结婚-------
        public const int UI_GUIDE_MARRY_PROPOSE = 110;//求婚界面
        /// <summary>
        /// Only the order-room, ready, show-wedding and propose ids of this group open something.
        /// UI_GUIDE_INTIMATE has no case.
        /// </summary>
        public const int UI_GUIDE_MARRY_ORDERROOM = 111;//宴会厅界面
        public const int UI_GUIDE_MARRY_SHOW_WEDDING = 112;//婚礼广场界面
        public const int UI_GUIDE_INTIMATE = 113;	//亲密度
        /// <summary>
        /// Handled by StateLevelMenuView.OpenViewGuard, the same singleton that UI_GUIDE_LEVEL_INFO
        /// opens through OpenViewStateLevel.
        /// </summary>
        public const int UI_GUIDE_Guard = 114;		//你护送&求救
        /// <summary>
        /// Handled by calling MarryMode.OnMarryWeddingClick on the mode singleton rather than by
        /// opening a view.
        /// </summary>
        public const int UI_GUIDE_MARRY_READY = 115;		//结婚



        /// <summary>
        /// Lacks the UI_GUIDE_ prefix but is matched like the others. It calls
        /// MarryControl.SprinkleCandy instead of opening a view.
        /// </summary>
        public const int UI_SPRINKLECANDY= 116;//喜糖

        public const int UI_GUIDE_WILDBOSS = 117;//野外BOSS

        public const int UI_GUIDE_RECYCLEGOODS = 118;//回收-装备

        //神魔殿
        public const int UI_SHEN_MO_DIAN = 121;//神魔殿

        //王者之战
        public const int UI_KING_WAR = 122;//王者之战

        //元神修炼
        public const int UI_GUIDE_REFINE = 124;//元神淬炼
        /// <summary>
        /// UI_TOP_LEVEL has no case in openByUIGuideID. UI_GUIDE_MOUNT opens MountView.
        /// </summary>
        public const int UI_GUIDE_MOUNT = 125;//坐骑
        public const int UI_TOP_LEVEL = 126;//顶级副本

        /// <summary>
        /// UI_GUIDE_PET_CHANGENAME, UI_GUIDE_GUILD_TASK and UI_GUIDE_VIP_ATTR have no case in
        /// openByUIGuideID.
        /// </summary>
        public const int UI_GUIDE_PET_CHANGENAME = 130;//宠物改名
        public const int UI_GUIDE_GUILD_TASK = 131;//宗门任务

        public const int UI_GUIDE_VIP_ATTR = 132;//VIP属性加成

        /// <summary>
        /// Not a guide id. No case in openByUIGuideID uses it, and its value lies far outside the
        /// range of the guide ids.
        /// </summary>
        public const int UI_GuildTaskNpcId = 100101;//宗门任务NpcId

        //极限星阵
        public const int UI_STAR_MAZE_CHALLENGE = 156;//星阵挑战
        public const int UI_STAR_MAZE_EXCHANGE = 157; //星阵兑换
        /// <summary>
        /// Runs the same StarMazeControl.ReqStarMazeEnter call as UI_STAR_MAZE_CHALLENGE, so the
        /// two ids lead to one action.
        /// </summary>
        public const int UI_STAR_MAZE_CHALLENGE_MMO = 158;//星阵挑战(手游新版)

        //资源野外战
        public const int UI_RESOURCE_FIGHT = 171; //野外战

        /// <summary>
        /// UI_SHOW_PROPERTY and UI_SHOW_FIVEPRO have no case in openByUIGuideID, so passing either
        /// there does nothing.
        /// </summary>
        public const int UI_SHOW_PROPERTY = 998;
        public const int UI_SHOW_FIVEPRO = 999;

        /// <summary>
        /// 需要单独处理的引导
        /// </summary>
        /// <param name="id">引导ID</param>
        public static void openByUIGuideID(int id,object otherData = null)
        {
            // There is no default branch. An unknown id, or a declared id with no case, touches no
            // singleton and opens nothing.
            switch (id)
            {
                //背包
                case UI_GUIDE_GOODS:
                    Singleton<Com.Game.Module.Role.GoodsView>.Instance.OpenView();
                    break;
                //装备 
                case UI_GUIDE_EQUIP:
                    // The tab is stored on the AlchemyView singleton before OpenView, so it is
                    // already in place when the view opens. UI_GUIDE_FUWEN, UI_GUIDE_POLISH,
                    // UI_GUIDE_MARK and UI_GUIDE_REFINE follow the same two-step pattern with
                    // their own tabs.
                    Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_ALCHEMY;
                    Singleton<AlchemyView>.Instance.OpenView();
                    break;
                //炼丹
                case UI_GUIDE_MEDICINE:
                    // No setSelectedType call here, unlike the UI_GUIDE_MEDICINE_1 to _7 cases, so
                    // the previous MedicineView selection stands.
                    Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Medicine);
                    break;

                case UI_GUIDE_FUWEN:
                    Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_FUWEN;
                    Singleton<AlchemyView>.Instance.OpenView();
                    break;

                case UI_GUIDE_POLISH:
                    Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_POLISH;
                    Singleton<AlchemyView>.Instance.OpenView();
                    break;

                case UI_GUIDE_MARK:
                    Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_MARK;
                    Singleton<AlchemyView>.Instance.OpenView();
                    break;

                //法宝界面   或   神兽召唤
                case UI_GUIDE_TRUMP_MAIN:
                    // The tab is set on TrumpListView, a different singleton from the TrumpView
                    // that is opened next.
                    Singleton<TrumpListView>.Instance.SetOpenViewNav(TrumpListViewNav.pet);
                    Singleton<TrumpView>.Instance.OpenView();
                    break;
                //法宝界面   或   法宝召唤
                case UI_GUIDE_TRUMP_SUB:
                    Singleton<TrumpListView>.Instance.SetOpenViewNav(TrumpListViewNav.trump);
                    Singleton<TrumpView>.Instance.OpenView();
                    break;
                //闯天关
                case UI_GUIDE_LEVEL_INFO:
                    // StateLevelMenuView serves two ids: this one through OpenViewStateLevel, and
                    // UI_GUIDE_Guard through OpenViewGuard.
                    Singleton<global::com.game.module.StateLevel.StateLevelMenuView>.Instance.OpenViewStateLevel();
                    break;
                //护送&求救
                case UI_GUIDE_Guard:
                    Singleton<global::com.game.module.StateLevel.StateLevelMenuView>.Instance.OpenViewGuard();
                    break;

                //元神
                case UI_GUIDE_SPIRIT:
                    Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.PrimordialSpirit);
                    break;
                //公会  
                case UI_GUIDE_GUILD:
                    Singleton<GuildView>.Instance.OpenView();
                    break;
                //技能
                case UI_GUIDE_SKILL:
                    Singleton<RoleView>.Instance.OpenSkill();
                    break;
                //系统设置
                case UI_GUIDE_SETTING:
                    Singleton<SystemSettingView>.Instance.OpenView();
                    break;
                //vip
                case UI_GUIDE_VIP:
                    Singleton<VIPView>.Instance.OpenView();
                    break;
                //商城
                case UI_GUIDE_SHOP:
                    Singleton<LuckDrawView>.Instance.OpenView();
                    break;
                //副本
                case UI_GUIDE_NORMAL_COPY:
                    // The flag on MapMode is set before the copy opens, and it is set whether or
                    // not otherData is given. The elite and difficult cases do the same.
                    Singleton<global::com.game.module.map.MapMode>.Instance.NeedGuideMainTask = true;
                    if(otherData == null)
                    {
                        // With no specific copy, the copy is opened by its type.
                        Singleton<CopyControl>.Instance.RunAndOpenCopy(CopyType.normalCopy);
                    }
                    else
                    {
                        // otherData can be any value Convert.ToUInt32 accepts, such as the int
                        // 1203 or the string "1203", both giving 1203. A negative number or a
                        // non-numeric string throws instead, after NeedGuideMainTask has already
                        // been set to true.
                        Singleton<CopyControl>.Instance.RunAndOpenCopy(Convert.ToUInt32(otherData), true);
                    }
                        break;
                case UI_STAR_MAZE_CHALLENGE:
                case UI_STAR_MAZE_CHALLENGE_MMO:
                    // Both star maze challenge ids end here, and the case calls
                    // StarMazeControl.ReqStarMazeEnter rather than opening a view.
                    Singleton<global::com.game.module.StarMaze.StarMazeControl>.Instance.ReqStarMazeEnter();
                    break;
                case UI_STAR_MAZE_EXCHANGE:
                    Singleton<global::com.game.module.StarMaze.StarExchangeView>.Instance.OpenView();
                    break;
                case UI_GUIDE_ELITE_COPY:
                    // Same flow as the normal copy case, with a different CopyType for the
                    // no-otherData path.
                    Singleton<global::com.game.module.map.MapMode>.Instance.NeedGuideMainTask = true;
                    if (otherData == null)
                    {
                        // Elite copies are opened under CopyType.moneyCopy.
                        Singleton<CopyControl>.Instance.RunAndOpenCopy(CopyType.moneyCopy);
                    }
                    else
                    {
                        Singleton<CopyControl>.Instance.RunAndOpenCopy(Convert.ToUInt32(otherData), true);
                    }
                    break;
                case UI_GUIDE_DIFFICULT_COPY:
                    Singleton<global::com.game.module.map.MapMode>.Instance.NeedGuideMainTask = true;
                    if (otherData == null)
                    {
                        // Difficult copies are opened under CopyType.diffCopy.
                        Singleton<CopyControl>.Instance.RunAndOpenCopy(CopyType.diffCopy);
                    }
                    else
                    {
                        Singleton<CopyControl>.Instance.RunAndOpenCopy(Convert.ToUInt32(otherData), true);
                    }
                    break;
                case UI_GUIDE_COPY_DETAILS:
                    // Unlike the three copy cases above, a null otherData skips the call here and
                    // leaves MapMode.NeedGuideMainTask untouched.
                    if (otherData != null)
                    {
                        Singleton<CopyControl>.Instance.OpenCopyDetailsView(Convert.ToUInt32(otherData));
                    }
                    break;
                //排行榜
                case UI_GUIDE_RANK:
                    Singleton<TopListView>.Instance.OpenView();
                    break;
                //周排行
                case UI_GUIDE_RANK_WEEK:
                    // The same TopListView singleton serves UI_GUIDE_RANK through OpenView and the
                    // weekly list through OpenWeekRank.
                    Singleton<TopListView>.Instance.OpenWeekRank();
                    break;
                //玩乐
                case UI_GUIDE_LOGIN_AWARD:
                    Singleton<ActivityView>.Instance.OpenView();
                    break;
                //签到
                case UI_GUIDE_SIGN:
                    Singleton<LoginAwardView>.Instance.OpenView();
                    break;
                //邮件
                case UI_GUIDE_MAIL:
                    Singleton<MailView>.Instance.OpenView();
                    break;
                //竞技场
                case UI_GUIDE_ARENA:
                    // ArenaView is opened through OpenArenaMainView, not OpenView.
                    Singleton<ArenaView>.Instance.OpenArenaMainView();
                    break;
                //伏魔塔
                case UI_GUIDE_CLIMB_TOWER:
                    Singleton<ClimbTowerView>.Instance.OpenView(false);
                    break;
                //奇遇探险
                case UI_GUIDE_ADVENTURE:
                    Singleton<AdventureView>.Instance.OpenView();
                    break;
                //宝藏
                case UI_GUIDE_GOLD_BOX:
                    Singleton<GoldBoxView>.Instance.OpenView();
                    break;
                //法宝祭练
                case UI_GUIDE_FABAO_EXP:
                    Singleton<Com.Game.Module.Trump.TrumpExpView>.Instance.OpenView();
                    break;
                //每日福利 界面
                case UI_GUIDE_WELFARE_MORE:
                    break;
                //每日福利
                case UI_GUIDE_DAILY_WELFARE:
                    // The tab is set before OpenView, as in the AlchemyView cases.
                    // UI_GUIDE_GROW_TASK opens the same DailyGoalView on NAV_GROW_GOAL.
                    Singleton<DailyGoalView>.Instance.currentClickNavID = DailyGoalView.NAVIGATION_TYPE.NAV_DAILY_GOAL;
                    Singleton<DailyGoalView>.Instance.OpenView();
                    break;
                //成长目标
                case UI_GUIDE_GROW_TASK:
                    Singleton<DailyGoalView>.Instance.currentClickNavID = DailyGoalView.NAVIGATION_TYPE.NAV_GROW_GOAL;
                    Singleton<DailyGoalView>.Instance.OpenView();
                    break;
                //日常活动
                case UI_GUIDE_DIALY_ACTIVITY:
                    // Runs MainTopRightView's ActivityOnClick handler directly with a null
                    // argument, so whatever that handler does on a click happens here.
                    Singleton<MainTopRightView>.Instance.ActivityOnClick(null);
                    break;
                //购买精力
                case UI_GUIDE_BUY_ENERGY:
                    // Runs MainTopLeftView's AddVigourBtnClick handler with a null argument
                    // instead of opening a view from this class.
                    Singleton<MainTopLeftView>.Instance.AddVigourBtnClick(null);
                    break;
                //炼丹术
                case UI_GUIDE_MEDICINE_1:
                    // setSelectedType runs before OpenView so MedicineView already holds the
                    // sub-type when the Medicine page shows. The index is the id minus 31, so
                    // UI_GUIDE_MEDICINE_1 (31) gives 0.
                    Singleton<MedicineView>.Instance.setSelectedType(0);
                    Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Medicine);
                    break;
                //炼金术
                case UI_GUIDE_MEDICINE_2:
                    Singleton<MedicineView>.Instance.setSelectedType(1);
                    Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Medicine);
                    break;
                //驯兽术
                case UI_GUIDE_MEDICINE_3:
                    Singleton<MedicineView>.Instance.setSelectedType(2);
                    Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Medicine);
                    break;
                //驯兽术
                case UI_GUIDE_MEDICINE_4:
                    Singleton<MedicineView>.Instance.setSelectedType(3);
                    Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Medicine);
                    break;
                //蛊毒术
                case UI_GUIDE_MEDICINE_5:
                    Singleton<MedicineView>.Instance.setSelectedType(4);
                    Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Medicine);
                    break;
                //占卜术
                case UI_GUIDE_MEDICINE_6:
                    Singleton<MedicineView>.Instance.setSelectedType(5);
                    Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Medicine);
                    break;
                //幻灵术
                case UI_GUIDE_MEDICINE_7:
                    // UI_GUIDE_MEDICINE_7 (37) gives the last index, 6.
                    Singleton<MedicineView>.Instance.setSelectedType(6);
                    Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Medicine);
                    break;
                    //远征
                case  UI_GUIDE_EXPLORATION:
                    // Opened through ExplorationControl.OpenView rather than through a view
                    // singleton.
                    Singleton<ExplorationControl>.Instance.OpenView();
                    break;
                //主城内-充值弹窗
                case UI_GUIDE_CHONZHI:
                    // MallMainView opens on OpenType.Pay. The first-pay case below uses the same
                    // view with OpenType.FirstPay.
                    Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
                    break;
                //主城内-限时道具
                case UI_GUIDE_SHANGCHENG_ITEM:
                    // MallShopView opens on OpenType.Item. The limit and conversion cases pick
                    // other OpenType values of the same view.
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item);
                    break;
                //主城内-限时商品
                case UI_GUIDE_SHANGCHENG_LIMIT:
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Limit);
                    break;
                //守卫圣宗
                case UI_GUIDE_GUARD_SHENGZONG:
                    Singleton<GuardMainView>.Instance.OpenView();
                    break;

                //主城内-首充界面
                case UI_GUIDE_SHOUCHONG:
                    Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.FirstPay);
                    break;
                //主城内-投资计划
                case UI_GUIDE_TOUZIJIHUA:
                    // InvestPlanMainView is opened with OpenType.Investplan.
                    Singleton<InvestPlanMainView>.Instance.OpenView(InvestPlanMainView.OpenType.Investplan);
                    break;

                //皇陵boss
                case UI_GUIDE_WORLDBOSS:
                    Singleton<BossView>.Instance.OpenView();
                    break;
                //法宝召唤
                case UI_GUIDE_SUMMON_WEAPON_BOSS:
                    Singleton<SummonBossWeaponView>.Instance.OpenView();
                    break;
                //时装召唤
                case UI_GUIDE_SUMMON_FASHION_BOSS:
                    Singleton<SummonBossFashionView>.Instance.OpenView();
                    break;

                //五行炼石
                case UI_GUIDE_WUXINGSHILIAN:
                    Singleton<FiveRefineView>.Instance.OpenView();
                    break;
                //历练
                case UI_GUIDE_EXPERIENCE:
                    Singleton<ExperienceView>.Instance.OpenView();
                    break;
                //时装
                case UI_GUIDE_FASHION:
                    // RoleView serves skill, fashion, light weapon and wing through separate open
                    // methods, not OpenView.
                    Singleton<RoleView>.Instance.OpenFashion();
                    break;
                //光武
                case UI_GUIDE_LIGHTWEAPON:
                    Singleton<RoleView>.Instance.OpenGodWeapen();
                    break;
                //翅膀
                case UI_GUIDE_WING:
                    Singleton<RoleView>.Instance.OpenWing();
                    break;
                //斗法
                case UI_GUIDE_PVPDUEL:
                    Singleton<PVPDuelView>.Instance.OpenView();
                    break;
                //多人副本
                case UI_GUIDE_TEAMCOPY:
                    Singleton<TeamCopyView>.Instance.OpenView();
                    break;
                //仙配
                case UI_GUIDE_TianGong:
                    // PracticeMainView is opened on its TianGong page.
                    Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.TianGong);
                    break;
                    //战力之星
                case UI_GUIDE_POWER:
                    // PracticeMainView is opened on its Power page, not on PowerStarView.
                    Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Power);
                    break;
                //主城内-公会Boss界面
                case UI_GUIDE_GUILD_BOSS:
                    Singleton<GuildBossView>.Instance.OpenView();
                    break;

                //妖界争霸
                case UI_GUIDE_TRUMP_RENT:
                    Singleton<TrumpRentView>.Instance.OpenView();
                    break;

                //公会技能
                case UI_GUIDE_GUILD_SKILL:
                    Singleton<GuildSkillView>.Instance.OpenView();
                    break;
                //商店兑换
                case UI_GUIDE_SHOP_CONVERSION:
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Conversion);
                    break;
                //随机BOSS
                case UI_GUIDE_BOSSRANDOM:
                    Singleton<BossRandomView>.Instance.OpenView();
                    break;
                //宗门战
                case UI_GUIDE_GUILD_BATTLE:
                    Singleton<GuildBattlePanel>.Instance.OpenView();
                    break;
                //红包
                case UI_GUIDE_REDPACKET:
                    Singleton<RedPacketView>.Instance.OpenView();
                    break;
                //战力之星
                case UI_GUIDE_POWER_STAR:
                    Singleton<PowerStarView>.Instance.OpenView();
                    break;
                //聊天界面 && 发送小喇叭
                case UI_GUIDE_CHAT_LABA:
                    // Opens the chat through ChatView.OpenLabaChatView, written with its full
                    // namespace.
                    Singleton<Com.Game.Module.Chat.ChatView>.Instance.OpenLabaChatView();
                    break;
                //npc商店
                case UI_GUIDE_NPCSHOP:
                    Singleton<NPCShopView>.Instance.OpenView();
                    break;
                //更改角色名字
                case UI_GUIDE_CHANGENAME:
                    // Handled through ChangeNameControl.OpenChangeMeNameView on the control
                    // singleton.
                    Singleton<ChangeNameControl>.Instance.OpenChangeMeNameView();
                    break;
                //兑换
                case UI_GUIDE_ACT_EXCHANGE:
                    Singleton<Com.Game.Module.Exchange.ActExchangeView>.Instance.OpenView();
                    break;
                //离仙跳到玄魂斗
                case UI_GUIDE_DALUANDOU:
                    Singleton<PVPLuanDouView>.Instance.OpenView();
                    break;



                //------------------------结婚------------------------------------------
                case UI_GUIDE_MARRY_ORDERROOM:
                    Singleton<MarryOrderRoomView>.Instance.OpenView();
                    break;
                case UI_GUIDE_MARRY_READY:
                    // Calls MarryMode.OnMarryWeddingClick, a handler on the mode singleton,
                    // instead of opening a view.
                    Singleton<MarryMode>.Instance.OnMarryWeddingClick();
                    break;
                case UI_GUIDE_MARRY_SHOW_WEDDING:
                    Singleton<MarryWeddingsView>.Instance.OpenView();
                    break;
                //喜糖
                case UI_SPRINKLECANDY:
                    // Calls MarryControl.SprinkleCandy instead of opening a view.
                    Singleton<MarryControl>.Instance.SprinkleCandy();
                    break;
                //求婚界面
                case UI_GUIDE_MARRY_PROPOSE:
                    Singleton<MarryProposeView>.Instance.OpenView(1);
                    break;

                //------------------------守护------------------------------------------
                //结婚守护
                case UI_GUIDE_ZIFU:
                    Singleton<ZiFuView>.Instance.OpenView();
                    break;
                case UI_GUIDE_ZIFU_ATTACK:
                    // ZiFuView is opened before ZiFuAttackView, so this one id opens both views,
                    // in that order.
                    Singleton<ZiFuView>.Instance.OpenView();
                    Singleton<ZiFuAttackView>.Instance.OpenView();
                    break;
                case UI_GUIDE_ZIFU_LOG:
                    // Opens only ZiFuLogView, without opening ZiFuView first.
                    Singleton<ZiFuLogView>.Instance.OpenView();
                    break;

                case UI_GUIDE_RECYCLEGOODS:
                    Singleton<RecycleShopView>.Instance.OpenView();
                    break;
                //王者之战
                case UI_KING_WAR:
                    Singleton<KingWarView>.Instance.OpenView();
                    break;
                //神魔殿
                case UI_SHEN_MO_DIAN:
                    Singleton<global::com.game.module.ShenMoDian.ShenMoDianView>.Instance.OpenView();
                    break;
                case UI_GUIDE_REFINE:
                    // The tab is set before OpenView, as in the other AlchemyView cases.
                    Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_REFINE;
                    Singleton<AlchemyView>.Instance.OpenView();
                    break;
                case UI_GUIDE_WILDBOSS:
                    // Reuses ExperienceView, but passes ExperienceViewType.WILD_BOSS where
                    // UI_GUIDE_EXPERIENCE passes nothing.
                    Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.WILD_BOSS);
                    break;
                    //坐骑
                case UI_GUIDE_MOUNT:
                    Singleton<MountView>.Instance.OpenView();
                    break;
                //资源野外战
                case UI_RESOURCE_FIGHT:
                    // Calls ResourceFightControl.GetInfo instead of opening a view; the control
                    // type is written with its full namespace.
                    Singleton<Assets.Scripts.com.game.module.ResourceFight.ResourceFightControl>.Instance.GetInfo();
                    break;
            }
        }
    }
}
