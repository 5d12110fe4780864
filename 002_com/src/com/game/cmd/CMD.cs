/*
 * Holds a flat table of string constants whose names carry two numbers, a group and an index, and
 * whose text is the decimal form of group × 256 + index; CMD_3_1, for instance, is 3 × 256 + 1 =
 * 769. Nothing here runs or keeps state: every member is a compile-time constant, read as
 * CMD.CMD_g_i wherever a code is written or matched. Because the values are strings, callers match
 * them by exact text, so only the plain decimal form will equal them. Each index must stay between
 * 0 and 255 so a code never lands in the next group's range.
 */
namespace com.game.cmd
{
	/// <summary>
	/// All members are const, so they belong to the type rather than to an instance and are read
	/// through the class name. The C# compiler copies each const value into every place that uses
	/// it, so code built against an older value keeps that value until it is rebuilt.
	/// </summary>
	public class CMD
	{
		/// <summary>
		/// The constructor sets nothing, because the class has no instance fields; an object made
		/// with it offers no code that the class name does not already give.
		/// </summary>
		public CMD()
		{
		}

		/// 游戏登录服务器命令 
		public const string CMD_1_0 = "256"; 
		/// <summary>
		/// Index 1 of group 1 gives 1 × 256 + 1 = 257. Read back with int.Parse, 257 / 256 = 1
		/// recovers the group and 257 % 256 = 1 the index, which is one way to check a name against
		/// its value.
		/// </summary>
		public const string CMD_1_1 = "257"; 
		public const string CMD_1_2 = "258"; 
		public const string CMD_1_3 = "259"; 
		public const string CMD_1_4 = "260"; 
		public const string CMD_1_5 = "261"; 
		public const string CMD_1_6 = "262"; 
		public const string CMD_1_7 = "263"; 
		public const string CMD_1_8 = "264"; 
		public const string CMD_1_9 = "265"; 
		/// <summary>
		/// Index 10 stays in group 1: 256 + 10 = 266, and the run from 257 to 266 rises by one per
		/// index with no wrap.
		/// </summary>
		public const string CMD_1_10 = "266"; 
		// 缓存命令 
		public const string CMD_1_11 = "267"; 
		/// 检查游戏服务器 
		public const string CMD_1_20 = "276"; 
		/// 从游戏服务器获取服务器列表 
		public const string CMD_1_21 = "277"; 
		/// 创建账号 
		public const string CMD_1_30 = "286"; 
		/// 游戏命令 
		public const string CMD_3_1 = "769"; 
		/// <summary>
		/// Group 3 starts at 3 × 256 = 768, so this index 2 is 770. A new index added here must
		/// keep that sum, or the name and the text will disagree.
		/// </summary>
		public const string CMD_3_2 = "770"; 
		public const string CMD_3_3 = "771"; 
		public const string CMD_3_4 = "772"; 
		public const string CMD_3_5 = "773"; 
		public const string CMD_3_6 = "774"; 
		public const string CMD_3_7 = "775"; 
		public const string CMD_3_8 = "776"; 
		public const string CMD_3_10 = "778"; 
		public const string CMD_3_11 = "779"; 
		public const string CMD_3_20 = "788"; 
		/// <summary>
		/// Index 30 is 768 + 30 = 798. Indexes need not be contiguous, only below 256, so that 3 ×
		/// 256 + index never reaches 1024, where group 4 begins.
		/// </summary>
		public const string CMD_3_30 = "798"; 
		// 广播 
		public const string CMD_3_38 = "806"; 
		/// <summary>
		/// CMD_3_38 above is 768 + 38 = 806 and this index 39 is 807, so adjacent indexes give
		/// adjacent values.
		/// </summary>
		public const string CMD_3_39 = "807"; 
		public const string CMD_3_40 = "808"; 
		public const string CMD_3_41 = "809"; 
		public const string CMD_3_42 = "810"; 
		public const string CMD_3_43 = "811"; 
		// 领取系统补偿 
		public const string CMD_3_50 = "818"; 
		/// <summary>
		/// CMD_3_50 above is 768 + 50 = 818; this index 51 gives 819.
		/// </summary>
		public const string CMD_3_51 = "819"; 
		public const string CMD_3_52 = "820"; 
		public const string CMD_3_53 = "821"; 
		public const string CMD_3_54 = "822"; 
		public const string CMD_3_55 = "823"; 
		/// 好友及百战百胜主界面 
		public const string CMD_4_1 = "1025"; 
		/// <summary>
		/// Group 4 begins at 4 × 256 = 1024, so this index 2 is 1026. No two constants may share a
		/// text: a switch using both as case labels would not compile, and a lookup keyed by text
		/// could not tell them apart.
		/// </summary>
		public const string CMD_4_2 = "1026"; 
		public const string CMD_4_3 = "1027"; 
		public const string CMD_4_4 = "1028"; 
		public const string CMD_4_5 = "1029"; 
		public const string CMD_4_6 = "1030"; 
		public const string CMD_4_7 = "1031"; 
		public const string CMD_4_8 = "1032"; 
		public const string CMD_4_9 = "1033"; 
		public const string CMD_4_10 = "1034"; 
		// 好友列表 
		public const string CMD_4_11 = "1035"; 
		public const string CMD_4_12 = "1036"; 
		public const string CMD_4_13 = "1037"; 
		// 侦查 
		public const string CMD_4_15 = "1039"; 
		// 挑战 
		public const string CMD_4_16 = "1040"; 
		// 挑战结果 
		public const string CMD_4_17 = "1041"; 
		/// <summary>
		/// CMD_4_17 above is 1024 + 17 = 1041 and this index 18 gives 1042, still inside group 4,
		/// whose highest possible value is 1024 + 255 = 1279.
		/// </summary>
		public const string CMD_4_18 = "1042"; 
		public const string CMD_4_19 = "1043"; 
		// 百战百胜 
		public const string CMD_4_20 = "1044"; 
		public const string CMD_4_21 = "1045"; 
		public const string CMD_4_22 = "1046"; 
		public const string CMD_4_23 = "1047"; 
		public const string CMD_4_24 = "1048"; 
		public const string CMD_4_25 = "1049"; 
		public const string CMD_4_26 = "1050"; 
		public const string CMD_4_27 = "1051"; 
		public const string CMD_4_28 = "1052"; 
		// 助阵 
		public const string CMD_4_30 = "1054"; 
		// 友情点商店 
		public const string CMD_4_31 = "1055"; 
		public const string CMD_4_32 = "1056"; 
		public const string CMD_4_33 = "1057"; 
		// 侦查结果 
		public const string CMD_4_36 = "1060"; 
		// 推荐好友 
		public const string CMD_4_37 = "1061"; 
		// 推荐结果 
		public const string CMD_4_38 = "1062"; 
		/// 商店及背包系统 
		public const string CMD_5_1 = "1281"; 
		/// <summary>
		/// Group 5 starts at 5 × 256 = 1280, so this index 2 is 1282. Matching is by exact text, so
		/// a comparison against "01282" or " 1282" never succeeds.
		/// </summary>
		public const string CMD_5_2 = "1282"; 
		public const string CMD_5_3 = "1283"; 
		public const string CMD_5_4 = "1284"; 
		public const string CMD_5_5 = "1285"; 
		public const string CMD_5_6 = "1286"; 
		public const string CMD_5_7 = "1287"; 
		public const string CMD_5_8 = "1288"; 
		// 使用道具乐玉出售 
		public const string CMD_5_9 = "1289"; 
		public const string CMD_5_10 = "1290"; 
		public const string CMD_5_11 = "1291"; 
		// 使用京元出售 
		public const string CMD_5_12 = "1292"; 
		public const string CMD_5_13 = "1293"; 
		public const string CMD_5_14 = "1294"; 
		public const string CMD_5_15 = "1295"; 
		/// <summary>
		/// Index 21 gives 1280 + 21 = 1301; all of group 5 lies between 1280 and 1535.
		/// </summary>
		public const string CMD_5_21 = "1301"; 
		/// 武将系统 
		public const string CMD_6_1 = "1537"; 
		/// <summary>
		/// Group 6 begins at 6 × 256 = 1536, so this index 2 is 1538.
		/// </summary>
		public const string CMD_6_2 = "1538"; 
		// 武将培养 
		public const string CMD_6_3 = "1539"; 
		public const string CMD_6_4 = "1540"; 
		// 武将招贤 
		public const string CMD_6_5 = "1541"; 
		public const string CMD_6_6 = "1542"; 
		public const string CMD_6_7 = "1543"; 
		// 武将升级 
		public const string CMD_6_8 = "1544"; 
		public const string CMD_6_9 = "1545"; 
		// 武将强化 
		public const string CMD_6_10 = "1546"; 
		public const string CMD_6_11 = "1547"; 
		public const string CMD_6_12 = "1548"; 
		// 武将进阶 
		public const string CMD_6_13 = "1549"; 
		public const string CMD_6_14 = "1550"; 
		public const string CMD_6_15 = "1551"; 
		// 祭魂 
		public const string CMD_6_16 = "1552"; 
		/// <summary>
		/// Index 17 gives 1536 + 17 = 1553, the last group 6 value declared.
		/// </summary>
		public const string CMD_6_17 = "1553"; 
		/// 军团系统 
		public const string CMD_7_1 = "1793"; 
		/// <summary>
		/// Group 7 begins at 7 × 256 = 1792, so this index 2 is 1794.
		/// </summary>
		public const string CMD_7_2 = "1794"; 
		/// 军团简介 
		public const string CMD_7_3 = "1795"; 
		public const string CMD_7_4 = "1796"; 
		public const string CMD_7_5 = "1797"; 
		/// 军团成员 
		public const string CMD_7_6 = "1798"; 
		// 军团商店   
		public const string CMD_7_7 = "1799"; 
		public const string CMD_7_8 = "1800"; 
		public const string CMD_7_9 = "1801"; 
		public const string CMD_7_10 = "1802"; 
		// 军团日志 
		public const string CMD_7_11 = "1803"; 
		public const string CMD_7_12 = "1804"; 
		// 军团贡献排行 
		public const string CMD_7_13 = "1805"; 
		public const string CMD_7_14 = "1806"; 
		// 军团申请列表 
		public const string CMD_7_16 = "1808"; 
		// 申请加入军团 
		public const string CMD_7_17 = "1809"; 
		// 批准加入军团 
		public const string CMD_7_18 = "1810"; 
		// 创建军团 
		public const string CMD_7_19 = "1811"; 
		// 踢出军团 
		public const string CMD_7_20 = "1812"; 
		// 推荐军团 
		public const string CMD_7_21 = "1813"; 
		/// 军团战 
		public const string CMD_8_1 = "2049"; 
		/// <summary>
		/// Group 8 begins at 8 × 256 = 2048, so this index 2 is 2050.
		/// </summary>
		public const string CMD_8_2 = "2050"; 
		public const string CMD_8_3 = "2051"; 
		// 出征 
		public const string CMD_8_4 = "2052"; 
		public const string CMD_8_5 = "2053"; 
		public const string CMD_8_6 = "2054"; 
		// 查看战报 
		public const string CMD_8_7 = "2055"; 
		public const string CMD_8_8 = "2056"; 
		public const string CMD_8_9 = "2057"; 
		// 领取首杀奖励 
		public const string CMD_8_10 = "2058"; 
		public const string CMD_8_11 = "2059"; 
		// 领取阶段奖励 
		public const string CMD_8_12 = "2060"; 
		// 侦查城池 
		public const string CMD_8_14 = "2062"; 
		/// <summary>
		/// CMD_8_14 above is 2048 + 14 = 2062 and this index 15 is 2063.
		/// </summary>
		public const string CMD_8_15 = "2063"; 
		public const string CMD_8_16 = "2064"; 
		// 查看敌军 
		public const string CMD_8_17 = "2065"; 
		public const string CMD_8_18 = "2066"; 
		// 协防 
		public const string CMD_8_19 = "2067"; 
		// 城战战报 
		public const string CMD_8_20 = "2068"; 
		// 查看奇遇 
		public const string CMD_8_21 = "2069"; 
		// 发起攻城邀请 
		public const string CMD_8_22 = "2070"; 
		// 攻城分配武将 
		public const string CMD_8_23 = "2071"; 
		// 更新出征武将 
		public const string CMD_8_24 = "2072"; 
		/// <summary>
		/// CMD_8_24 above is 2072; this index 25 is 2048 + 25 = 2073.
		/// </summary>
		public const string CMD_8_25 = "2073"; 
		// 点将 
		public const string CMD_8_26 = "2074"; 
		// 士兵面板 
		public const string CMD_8_27 = "2075"; 
		// 提升士气 
		public const string CMD_8_28 = "2076"; 
		// MVP战报 
		public const string CMD_8_30 = "2078"; 
		/// <summary>
		/// CMD_8_30 above is 2048 + 30 = 2078 and this index 31 is 2079. Group 8 goes on to
		/// CMD_8_43 = 2091, well short of 2304, where group 9 starts.
		/// </summary>
		public const string CMD_8_31 = "2079"; 
		// 发起加油鼓舞 
		public const string CMD_8_32 = "2080"; 
		// 领取鼓舞奖励 
		public const string CMD_8_33 = "2081"; 
		// 军团战状态 
		public const string CMD_8_34 = "2082"; 
		// 军团武将状态 
		public const string CMD_8_35 = "2083"; 
		// 军团战送鲜花 
		public const string CMD_8_36 = "2084"; 
		// 军团战城池信息 
		public const string CMD_8_40 = "2088"; 
		// 军团士兵面板 
		public const string CMD_8_41 = "2089"; 
		// 前十名进度显示 
		public const string CMD_8_42 = "2090"; 
		// 将领皮肤下架开始时间 
		public const string CMD_8_43 = "2091"; 
		/// 关卡命令 
		public const string CMD_9_1 = "2305"; 
		/// <summary>
		/// Group 9 begins at 9 × 256 = 2304, so this index 2 is 2306.
		/// </summary>
		public const string CMD_9_2 = "2306"; 
		// 扫荡 
		public const string CMD_9_3 = "2307"; 
		public const string CMD_9_4 = "2308"; 
		/// 邮件系统 
		public const string CMD_10_1 = "2561"; 
		/// <summary>
		/// Group 10 begins at 10 × 256 = 2560, so this index 2 is 2562.
		/// </summary>
		public const string CMD_10_2 = "2562"; 
		public const string CMD_10_3 = "2563"; 
		public const string CMD_10_4 = "2564"; 
		public const string CMD_10_5 = "2565"; 
		// 关注好友 
		public const string CMD_10_6 = "2566"; 
		// 推荐好友列表命令  
		public const string CMD_10_7 = "2567"; 
		// 好友添加结果命令 
		public const string CMD_10_8 = "2568"; 
		public const string CMD_10_9 = "2569"; 
		public const string CMD_10_10 = "2570"; 
		// 好友删除 
		public const string CMD_10_11 = "2571"; 
		// 屏蔽列表 
		public const string CMD_10_20 = "2580"; 
		// 黑名单添加 
		public const string CMD_10_21 = "2581"; 
		// 黑名单删除 
		public const string CMD_10_22 = "2582"; 
		// 查看可屏蔽玩家战力 
		public const string CMD_10_23 = "2583"; 
		/// <summary>
		/// Index 31 gives 2560 + 31 = 2591.
		/// </summary>
		public const string CMD_10_31 = "2591"; 
		// 邮件阅读 
		public const string CMD_10_35 = "2595"; 
		public const string CMD_10_36 = "2596"; 
		// 删除战报邮件 
		public const string CMD_10_37 = "2597"; 
		/// 天降宝箱 
		public const string CMD_11_1 = "2817"; 
		/// <summary>
		/// Group 11 begins at 11 × 256 = 2816, so this index 2 is 2818.
		/// </summary>
		public const string CMD_11_2 = "2818"; 
		public const string CMD_11_3 = "2819"; 
		/// 日常活动系统 
		// 签到系统 
		public const string CMD_12_1 = "3073"; 
		/// <summary>
		/// Group 12 begins at 12 × 256 = 3072; CMD_12_1 above is 3073 and this index 2 is 3074.
		/// </summary>
		public const string CMD_12_2 = "3074"; 
		public const string CMD_12_3 = "3075"; 
		public const string CMD_12_4 = "3076"; 
		// 系统邮件 
		public const string CMD_12_6 = "3078"; 
		public const string CMD_12_7 = "3079"; 
		public const string CMD_12_8 = "3080"; 
		/// 活动系统 
		// 每日活动 
		public const string CMD_13_0 = "3328"; 
		/// <summary>
		/// CMD_13_0 above is exactly 13 × 256 = 3328, since index 0 adds nothing; this index 1 is
		/// 3329.
		/// </summary>
		public const string CMD_13_1 = "3329"; 
		public const string CMD_13_2 = "3330"; 
		public const string CMD_13_3 = "3331"; 
		public const string CMD_13_4 = "3332"; 
		public const string CMD_13_5 = "3333"; 
		// 礼包兑换 
		public const string CMD_13_6 = "3334"; 
		public const string CMD_13_7 = "3335"; 
		public const string CMD_13_8 = "3336"; 
		// 充值 
		public const string CMD_13_9 = "3337"; 
		// 充值返还 
		public const string CMD_13_10 = "3338"; 
		/// <summary>
		/// CMD_13_10 above is 3328 + 10 = 3338 and this index 11 is 3339.
		/// </summary>
		public const string CMD_13_11 = "3339"; 
		// 领奖 
		public const string CMD_13_12 = "3340"; 
		public const string CMD_13_13 = "3341"; 
		public const string CMD_13_14 = "3342"; 
		public const string CMD_13_15 = "3343"; 
		// 乱天下 
		public const string CMD_13_16 = "3344"; 
		/// <summary>
		/// CMD_13_16 above is 3328 + 16 = 3344; this index 17 is 3345.
		/// </summary>
		public const string CMD_13_17 = "3345"; 
		public const string CMD_13_18 = "3346"; 
		// vip商店 
		public const string CMD_13_19 = "3347"; 
		// 分享 
		public const string CMD_13_25 = "3353"; 
		/// <summary>
		/// CMD_13_25 above is 3328 + 25 = 3353; this index 26 is 3354.
		/// </summary>
		public const string CMD_13_26 = "3354"; 
		public const string CMD_13_27 = "3355"; 
		// 转转转 
		public const string CMD_14_1 = "3585"; 
		public const string CMD_14_2 = "3586"; 
		public const string CMD_14_3 = "3587"; 
		/// <summary>
		/// Declaration order carries no meaning. This index 35 sits between indexes 3 and 4, yet
		/// its value is 14 × 256 + 35 = 3584 + 35 = 3619, above every other group 14 value.
		/// </summary>
		public const string CMD_14_35 = "3619"; 
		/// <summary>
		/// Back in order, index 4 gives 3584 + 4 = 3588, directly after CMD_14_3 = 3587.
		/// </summary>
		public const string CMD_14_4 = "3588"; 
		public const string CMD_14_5 = "3589"; 
		public const string CMD_14_6 = "3590"; 
		public const string CMD_14_7 = "3591"; 
		public const string CMD_14_8 = "3592"; 
		public const string CMD_14_9 = "3593"; 
		public const string CMD_14_10 = "3594"; 
		public const string CMD_14_11 = "3595"; 
		public const string CMD_14_12 = "3596"; 
		public const string CMD_14_13 = "3597"; 
		public const string CMD_14_14 = "3598"; 
		public const string CMD_14_15 = "3599"; 
		public const string CMD_14_16 = "3600"; 
		public const string CMD_14_17 = "3601"; 
		/// <summary>
		/// Index 18 gives 3584 + 18 = 3602, so sorting group 14 by value puts CMD_14_35, declared
		/// earlier, after this one.
		/// </summary>
		public const string CMD_14_18 = "3602"; 
		// 服务期活动 
		public const string CMD_14_21 = "3605"; 
		public const string CMD_14_22 = "3606"; 
		public const string CMD_14_23 = "3607"; 
		public const string CMD_14_24 = "3608"; 
		/// <summary>
		/// Index 30 gives 3584 + 30 = 3614.
		/// </summary>
		public const string CMD_14_30 = "3614"; 
		/// 游戏配置命令 
		public const string CMD_15_1 = "3841"; 
		/// <summary>
		/// Group 15 begins at 15 × 256 = 3840, so this index 2 is 3842.
		/// </summary>
		public const string CMD_15_2 = "3842"; 
		/// 常规任务(暂未使用) 
		public const string CMD_16_1 = "4097"; 
		/// <summary>
		/// Group 16 begins at 16 × 256 = 4096, so this index 2 is 4098.
		/// </summary>
		public const string CMD_16_2 = "4098"; 
		/// 新手七天乐(暂未使用) 
		public const string CMD_19_0 = "4864"; 
		/// <summary>
		/// CMD_19_0 above is exactly 19 × 256 = 4864; this index 1 is 4865.
		/// </summary>
		public const string CMD_19_1 = "4865"; 
		public const string CMD_19_2 = "4866"; 
		public const string CMD_19_3 = "4867"; 
		public const string CMD_19_4 = "4868"; 
		public const string CMD_19_5 = "4869"; 
		public const string CMD_19_6 = "4870"; 
		public const string CMD_19_7 = "4871"; 
		public const string CMD_19_8 = "4872"; 
		public const string CMD_19_9 = "4873"; 
		// 开通成长基金 
		public const string CMD_19_10 = "4874"; 
		// 领取成长基金 
		public const string CMD_19_11 = "4875"; 
		// 购买礼包 
		public const string CMD_19_12 = "4876"; 
		/// 图鉴系统 
		public const string CMD_20_1 = "5121"; 
		/// <summary>
		/// Group 20 begins at 20 × 256 = 5120, so this index 2 is 5122.
		/// </summary>
		public const string CMD_20_2 = "5122"; 
		/// 宠物系统 
		public const string CMD_21_1 = "5377"; 
		/// <summary>
		/// Group 21 begins at 21 × 256 = 5376, so this index 2 is 5378.
		/// </summary>
		public const string CMD_21_2 = "5378"; 
		public const string CMD_21_3 = "5379"; 
		public const string CMD_21_4 = "5380"; 
		public const string CMD_21_5 = "5381"; 
		public const string CMD_21_6 = "5382"; 
		public const string CMD_21_7 = "5383"; 
		public const string CMD_21_8 = "5384"; 
		public const string CMD_21_9 = "5385"; 
		public const string CMD_21_10 = "5386"; 
		/// 称号系统 
		public const string CMD_22_1 = "5633"; 
		/// <summary>
		/// Group 22 begins at 22 × 256 = 5632, so this index 2 is 5634.
		/// </summary>
		public const string CMD_22_2 = "5634"; 
		public const string CMD_22_3 = "5635"; 
		public const string CMD_22_4 = "5636"; 
		public const string CMD_22_5 = "5637"; 
		public const string CMD_22_6 = "5638"; 
		public const string CMD_22_7 = "5639"; 
		/// 求援系统 
		public const string CMD_24_1 = "6145"; 
		/// <summary>
		/// Group 24 begins at 24 × 256 = 6144, so this index 2 is 6146.
		/// </summary>
		public const string CMD_24_2 = "6146"; 
		/// 聊天系统 
		public const string CMD_25_0 = "6400"; 
		/// <summary>
		/// CMD_25_0 above is exactly 25 × 256 = 6400; this index 1 is 6401.
		/// </summary>
		public const string CMD_25_1 = "6401"; 
		public const string CMD_25_2 = "6402"; 
		public const string CMD_25_3 = "6403"; 
		public const string CMD_25_4 = "6404"; 
		/// 宝物系统 
		public const string CMD_26_0 = "6656"; 
		// 命令字 
		public const string CMD_26_1 = "6657"; 
		/// <summary>
		/// CMD_26_0 is 26 × 256 = 6656 and CMD_26_1 is 6657; this index 2 is 6658.
		/// </summary>
		public const string CMD_26_2 = "6658"; 
		public const string CMD_26_3 = "6659"; 
		public const string CMD_26_4 = "6660"; 
		public const string CMD_26_5 = "6661"; 
		public const string CMD_26_6 = "6662"; 
		public const string CMD_26_7 = "6663"; 
		public const string CMD_26_8 = "6664"; 
		public const string CMD_26_9 = "6665"; 
		public const string CMD_26_10 = "6666"; 
		public const string CMD_26_11 = "6667"; 
		public const string CMD_26_12 = "6668"; 
		// 升级数据回复命令字 
		public const string CMD_26_13 = "6669"; 
		/// <summary>
		/// CMD_26_13 above is 6656 + 13 = 6669; this index 14 is 6670.
		/// </summary>
		public const string CMD_26_14 = "6670"; 
		public const string CMD_26_15 = "6671"; 
		public const string CMD_26_16 = "6672"; 
		/// <summary>
		/// Index 18 gives 6656 + 18 = 6674.
		/// </summary>
		public const string CMD_26_18 = "6674"; 
		public const string CMD_26_19 = "6675"; 
		public const string CMD_26_20 = "6676"; 
		public const string CMD_26_21 = "6677"; 
		public const string CMD_26_22 = "6678"; 
		public const string CMD_26_23 = "6679"; 
		public const string CMD_26_24 = "6680"; 
		/// <summary>
		/// Index 25 gives 6656 + 25 = 6681.
		/// </summary>
		public const string CMD_26_25 = "6681"; 
		// 幸运转盘修改用到的 
		public const string CMD_26_26 = "6682"; 
		/// 竞技场 
		public const string CMD_27_0 = "6912"; 
		/// <summary>
		/// CMD_27_0 above is exactly 27 × 256 = 6912; this index 1 is 6913.
		/// </summary>
		public const string CMD_27_1 = "6913"; 
		public const string CMD_27_2 = "6914"; 
		/// 在线奖励 
		public const string CMD_28_1 = "7169"; 
		/// <summary>
		/// Group 28 begins at 28 × 256 = 7168, so this index 2 is 7170.
		/// </summary>
		public const string CMD_28_2 = "7170"; 
		/// 降福降厄 
		public const string CMD_29_0 = "7424"; 
		/// <summary>
		/// CMD_29_0 above is exactly 29 × 256 = 7424; this index 1 is 7425.
		/// </summary>
		public const string CMD_29_1 = "7425"; 
		public const string CMD_29_2 = "7426"; 
		public const string CMD_29_3 = "7427"; 
		public const string CMD_29_4 = "7428"; 
		public const string CMD_29_5 = "7429"; 
		public const string CMD_29_6 = "7430"; 
		public const string CMD_29_7 = "7431"; 
		public const string CMD_29_8 = "7432"; 
		public const string CMD_29_9 = "7433"; 
		public const string CMD_29_10 = "7434"; 
		public const string CMD_29_11 = "7435"; 
		public const string CMD_29_12 = "7436"; 
		public const string CMD_29_13 = "7437"; 
		public const string CMD_29_14 = "7438"; 
		public const string CMD_29_15 = "7439"; 
		public const string CMD_29_16 = "7440"; 
		public const string CMD_29_17 = "7441"; 
		/// <summary>
		/// Index 20 gives 7424 + 20 = 7444.
		/// </summary>
		public const string CMD_29_20 = "7444"; 
		/// <summary>
		/// Index 30 gives 7424 + 30 = 7454.
		/// </summary>
		public const string CMD_29_30 = "7454"; 
		public const string CMD_29_31 = "7455"; 
		public const string CMD_29_32 = "7456"; 
		public const string CMD_29_33 = "7457"; 
		public const string CMD_29_34 = "7458"; 
		public const string CMD_29_35 = "7459"; 
		public const string CMD_29_36 = "7460"; 
		public const string CMD_29_37 = "7461"; 
		public const string CMD_29_38 = "7462"; 
		public const string CMD_29_39 = "7463"; 
		public const string CMD_29_40 = "7464"; 
		public const string CMD_29_41 = "7465"; 
		public const string CMD_29_42 = "7466"; 
		// echo 查看英雄时 
		public const string CMD_29_43 = "7467"; 
		/// <summary>
		/// CMD_29_43 above is 7424 + 43 = 7467; this index 44 is 7468.
		/// </summary>
		public const string CMD_29_44 = "7468"; 
		// 军团状态 
		public const string CMD_29_45 = "7469"; 
		// 查看其他玩家的信息 
		public const string CMD_29_46 = "7470"; 
		// 求助回复 
		public const string CMD_29_47 = "7471"; 
		/// <summary>
		/// Index 51, the highest index in the table, gives 7424 + 51 = 7475. It is still far below
		/// 255; past that limit a code would reach group 30, which starts at 7680.
		/// </summary>
		public const string CMD_29_51 = "7475"; 
		/// 新手 and 购买卡 
		public const string CMD_31_1 = "7937"; 
		/// <summary>
		/// Group 31 begins at 31 × 256 = 7936, so this index 2 is 7938.
		/// </summary>
		public const string CMD_31_2 = "7938"; 
		public const string CMD_31_3 = "7939"; 
		public const string CMD_31_4 = "7940"; 
		public const string CMD_31_5 = "7941"; 
		public const string CMD_31_6 = "7942"; 
		public const string CMD_31_7 = "7943"; 
		public const string CMD_31_8 = "7944"; 
		public const string CMD_31_9 = "7945"; 
		public const string CMD_31_10 = "7946"; 
		public const string CMD_31_11 = "7947"; 
		public const string CMD_31_12 = "7948"; 
		public const string CMD_31_13 = "7949"; 
		public const string CMD_31_14 = "7950"; 
		public const string CMD_31_15 = "7951"; 
		public const string CMD_31_16 = "7952"; 
		public const string CMD_31_17 = "7953"; 
		/// <summary>
		/// Index 20 gives 7936 + 20 = 7956.
		/// </summary>
		public const string CMD_31_20 = "7956"; 
		public const string CMD_31_21 = "7957"; 
		public const string CMD_31_22 = "7958"; 
		public const string CMD_31_23 = "7959"; 
		public const string CMD_31_24 = "7960"; 
		public const string CMD_31_25 = "7961"; 
		public const string CMD_31_26 = "7962"; 
		public const string CMD_31_27 = "7963"; 
		public const string CMD_31_28 = "7964"; 
		public const string CMD_31_29 = "7965"; 
		public const string CMD_31_30 = "7966"; 
		public const string CMD_31_31 = "7967"; 
		public const string CMD_31_32 = "7968"; 
		public const string CMD_31_33 = "7969"; 
		public const string CMD_31_34 = "7970"; 
		public const string CMD_31_35 = "7971"; 
		public const string CMD_31_36 = "7972"; 
		public const string CMD_31_37 = "7973"; 
		public const string CMD_31_38 = "7974"; 
		public const string CMD_31_39 = "7975"; 
		public const string CMD_31_40 = "7976"; 
		public const string CMD_31_41 = "7977"; 
		public const string CMD_31_42 = "7978"; 
		public const string CMD_31_43 = "7979"; 
		public const string CMD_31_44 = "7980"; 
		public const string CMD_31_45 = "7981"; 
		// 月卡领取信息 
		public const string CMD_31_46 = "7982"; 
		public const string CMD_31_47 = "7983"; 
		/// <summary>
		/// Index 48 gives 7936 + 48 = 7984.
		/// </summary>
		public const string CMD_31_48 = "7984"; 
		/// 运营活动状态 
		public const string CMD_32_1 = "8193"; 
		/// <summary>
		/// Group 32 begins at 32 × 256 = 8192, so this index 2 is 8194.
		/// </summary>
		public const string CMD_32_2 = "8194"; 
		/// 新福利 
		public const string CMD_33_1 = "8449"; 
		/// <summary>
		/// Group 33 begins at 33 × 256 = 8448, so this index 2 is 8450.
		/// </summary>
		public const string CMD_33_2 = "8450"; 
		public const string CMD_33_3 = "8451"; 
		public const string CMD_33_4 = "8452"; 
		public const string CMD_33_5 = "8453"; 
		/// 閉包
		public const string CMD_34_1 = "8705"; 
		// 閉包请求命令 
		public const string CMD_34_2 = "8706";  	// 閉包回复命令 
		/// 新平台 
		public const string CMD_35_1 = "8961"; 
		/// <summary>
		/// Group 35 begins at 35 × 256 = 8960, so this index 2 is 8962.
		/// </summary>
		public const string CMD_35_2 = "8962"; 
		// 推广购买 
		public const string CMD_35_4 = "8964"; 
		// 推广领取 
		public const string CMD_35_5 = "8965"; 
		/// <summary>
		/// Index 6 gives 8960 + 6 = 8966.
		/// </summary>
		public const string CMD_35_6 = "8966"; 
		// 补偿激活码 
		public const string CMD_35_7 = "8967"; 
		/// 聚宝盆和乐玉兑换 
		public const string CMD_36_1 = "9217"; 
		/// <summary>
		/// Group 36 begins at 36 × 256 = 9216, so this index 2 is 9218.
		/// </summary>
		public const string CMD_36_2 = "9218"; 
		public const string CMD_36_4 = "9220"; 
		public const string CMD_36_5 = "9221"; 
		public const string CMD_36_6 = "9222"; 
		public const string CMD_36_7 = "9223"; 
		/// <summary>
		/// Index 9 gives 9216 + 9 = 9225.
		/// </summary>
		public const string CMD_36_9 = "9225"; 
		public const string CMD_36_10 = "9226"; 
		public const string CMD_36_11 = "9227"; 
		public const string CMD_36_12 = "9228"; 
		// 每日登陆支付主界面 
		public const string CMD_36_13 = "9229"; 
		/// 登陆画面子活动 
		public const string CMD_37_1 = "9473"; 
		/// <summary>
		/// Group 37 begins at 37 × 256 = 9472, so this index 2 is 9474.
		/// </summary>
		public const string CMD_37_2 = "9474"; 
		public const string CMD_37_3 = "9475"; 
		/// 江湖除名和回归 
		public const string CMD_38_1 = "9729"; 
		/// <summary>
		/// Group 38 begins at 38 × 256 = 9728, so this index 2 is 9730.
		/// </summary>
		public const string CMD_38_2 = "9730"; 
		public const string CMD_38_3 = "9731"; 
		public const string CMD_38_4 = "9732"; 
		public const string CMD_38_5 = "9733"; 
		public const string CMD_38_6 = "9734"; 
		public const string CMD_38_8 = "9736"; 
		public const string CMD_38_9 = "9737"; 
		public const string CMD_38_10 = "9738"; 
		public const string CMD_38_11 = "9739"; 
		public const string CMD_38_12 = "9740"; 
		public const string CMD_38_13 = "9741"; 
		public const string CMD_38_14 = "9742"; 
		// VIP相关命令 
		public const string CMD_38_15 = "9743"; 
		// 月卡通知 
		public const string CMD_38_17 = "9745"; 
		// 月卡续费 
		public const string CMD_38_18 = "9746"; 
		/// <summary>
		/// CMD_38_18 above is 9728 + 18 = 9746; this index 19 is 9747.
		/// </summary>
		public const string CMD_38_19 = "9747"; 
		public const string CMD_38_20 = "9748"; 
		// 玩家提升vip 
		public const string CMD_38_21 = "9749"; 
		public const string CMD_38_22 = "9750"; 
		public const string CMD_38_23 = "9751"; 
		public const string CMD_38_24 = "9752"; 
		// 聊天V4.1 
		public const string CMD_38_25 = "9753"; 
		/// <summary>
		/// CMD_38_25 above is 9728 + 25 = 9753; this index 26 is 9754.
		/// </summary>
		public const string CMD_38_26 = "9754"; 
		// vip专属活动 
		public const string CMD_38_27 = "9755"; 
		// 刻印相关 
		public const string CMD_38_28 = "9756"; 
		// 蓝返 
		public const string CMD_38_29 = "9757"; 
		// 赠礼活动 
		public const string CMD_38_30 = "9758"; 
		// 支付活动 
		public const string CMD_38_31 = "9759"; 
		// 通用购买
		public const string CMD_38_32 = "9760"; 
		// 增值卡
		public const string CMD_38_33 = "9761"; 
		/// 宝物扩展
		public const string CMD_39_1 = "9985"; 
		/// <summary>
		/// Group 39 begins at 39 × 256 = 9984, so this index 2 is 9986.
		/// </summary>
		public const string CMD_39_2 = "9986"; 
		public const string CMD_39_3 = "9987"; 
		/// 王城战命令 
		public const string CMD_40_1 = "10241"; 
		/// <summary>
		/// Group 40 begins at 40 × 256 = 10240, so this index 2 is 10242.
		/// </summary>
		public const string CMD_40_2 = "10242"; 
		public const string CMD_40_3 = "10243"; 
		public const string CMD_40_4 = "10244"; 
		public const string CMD_40_5 = "10245"; 
		/// 军营系统 
		// 武将训练和名将培养 
		public const string CMD_41_1 = "10497"; 
		/// <summary>
		/// Group 41 begins at 41 × 256 = 10496, so this index 2 is 10498.
		/// </summary>
		public const string CMD_41_2 = "10498"; 
		public const string CMD_41_3 = "10499"; 
		/// 传国玉玺系统 
		public const string CMD_42_1 = "10753"; 
		/// <summary>
		/// Group 42 begins at 42 × 256 = 10752, so this index 2 is 10754.
		/// </summary>
		public const string CMD_42_2 = "10754"; 
		/// 玩家粉丝 
		// 绑定福利 
		public const string CMD_43_1 = "11009"; 
		/// <summary>
		/// Group 43 begins at 43 × 256 = 11008, so this index 2 is 11010.
		/// </summary>
		public const string CMD_43_2 = "11010"; 
		// 领取礼包 
		public const string CMD_43_3 = "11011"; 
		public const string CMD_43_4 = "11012"; 
		public const string CMD_43_5 = "11013"; 
		/// 首次充值命令 
		public const string CMD_44_1 = "11265"; 
		/// <summary>
		/// Group 44 begins at 44 × 256 = 11264, so this index 2 is 11266.
		/// </summary>
		public const string CMD_44_2 = "11266"; 
		public const string CMD_44_3 = "11267"; 
		public const string CMD_44_4 = "11268"; 
		public const string CMD_44_5 = "11269"; 
		/// 官位体系命令 
		public const string CMD_45_1 = "11521"; 
		/// <summary>
		/// Group 45 begins at 45 × 256 = 11520, so this index 2 is 11522. CMD_45_50 below reaches
		/// 11520 + 50 = 11570.
		/// </summary>
		public const string CMD_45_2 = "11522"; 
		public const string CMD_45_3 = "11523"; 
		public const string CMD_45_4 = "11524"; 
		public const string CMD_45_5 = "11525"; 
		public const string CMD_45_6 = "11526"; 
		public const string CMD_45_7 = "11527"; 
		// 升级服务器 
		public const string CMD_45_30 = "11550"; 
		// 登陆后检查升级 
		public const string CMD_45_31 = "11551"; 
		// 调整官位等阶 
		public const string CMD_45_32 = "11552"; 
		// 想角色发送消息 
		public const string CMD_45_50 = "11570"; 
		/// 军魂命令 
		public const string CMD_46_1 = "11777"; 
		/// <summary>
		/// Group 46 begins at 46 × 256 = 11776, so this index 2 is 11778.
		/// </summary>
		public const string CMD_46_2 = "11778"; 
		public const string CMD_46_3 = "11779"; 
		/// <summary>
		/// Index 10 gives 11776 + 10 = 11786.
		/// </summary>
		public const string CMD_46_10 = "11786"; 
		public const string CMD_46_11 = "11787"; 
		public const string CMD_46_12 = "11788"; 
		/// PK系统 
		public const string CMD_47_1 = "12033"; 
		/// <summary>
		/// Group 47 begins at 47 × 256 = 12032, so this index 2 is 12034.
		/// </summary>
		public const string CMD_47_2 = "12034"; 
		public const string CMD_47_3 = "12035"; 
		public const string CMD_47_4 = "12036"; 
		public const string CMD_47_5 = "12037"; 
		public const string CMD_47_6 = "12038"; 
		public const string CMD_47_7 = "12039"; 
		/// 称帝宴 
		public const string CMD_48_1 = "12289"; 
		/// <summary>
		/// Group 48 begins at 48 × 256 = 12288, so this index 2 is 12290.
		/// </summary>
		public const string CMD_48_2 = "12290"; 
		public const string CMD_48_3 = "12291"; 
		/// 完美旋风系统 
		public const string CMD_49_1 = "12545"; 
		/// <summary>
		/// Group 49 begins at 49 × 256 = 12544, so this index 2 is 12546.
		/// </summary>
		public const string CMD_49_2 = "12546"; 
		public const string CMD_49_3 = "12547"; 
		public const string CMD_49_4 = "12548"; 
		public const string CMD_49_5 = "12549"; 
		public const string CMD_49_6 = "12550"; 
		public const string CMD_49_7 = "12551"; 
		public const string CMD_49_8 = "12552"; 
		public const string CMD_49_9 = "12553"; 
		public const string CMD_49_10 = "12554"; 
		// 加速游戏 
		public const string CMD_49_11 = "12555"; 
		// 我来试玩 
		public const string CMD_49_12 = "12556"; 
		// 扫荡关卡 
		public const string CMD_49_13 = "12557"; 
		/// <summary>
		/// CMD_49_13 above is 12544 + 13 = 12557; this index 14 is 12558.
		/// </summary>
		public const string CMD_49_14 = "12558"; 
		public const string CMD_49_15 = "12559"; 
		public const string CMD_49_16 = "12560"; 
		public const string CMD_49_17 = "12561"; 
		/// 宠物战法系统 
		public const string CMD_50_1 = "12801"; 
		/// <summary>
		/// Group 50 begins at 50 × 256 = 12800, so this index 2 is 12802.
		/// </summary>
		public const string CMD_50_2 = "12802"; 
		public const string CMD_50_3 = "12803"; 
		public const string CMD_50_4 = "12804"; 
		public const string CMD_50_5 = "12805"; 
		/// 工资系统 
		public const string CMD_51_1 = "13057"; 
		/// <summary>
		/// Group 51 begins at 51 × 256 = 13056, so this index 2 is 13058.
		/// </summary>
		public const string CMD_51_2 = "13058"; 
		public const string CMD_51_3 = "13059"; 
		// 立即领取 
		public const string CMD_51_4 = "13060"; 
		public const string CMD_51_5 = "13061"; 
		public const string CMD_51_6 = "13062"; 
		public const string CMD_51_7 = "13063"; 
		/// 王城战临时活动
		public const string CMD_52_1 = "13313";
		/// <summary>
		/// Group 52 begins at 52 × 256 = 13312, so this index 2 is 13314.
		/// </summary>
		public const string CMD_52_2 = "13314";
		public const string CMD_52_3 = "13315";
		public const string CMD_52_4 = "13316";
		public const string CMD_52_5 = "13317";
		public const string CMD_52_6 = "13318";
		public const string CMD_52_7 = "13319";
		public const string CMD_52_8 = "13320";
		public const string CMD_52_9 = "13321";
		public const string CMD_52_10 = "13322";
		/// <summary>
		/// Index 11 gives 13312 + 11 = 13323.
		/// </summary>
		public const string CMD_52_11 = "13323";
		// 预约点赞 
		public const string CMD_52_13 = "13325"; 
		/// 勇者征程系统命令 
		public const string CMD_53_0 = "13568"; 
		 //请求界面
		public const string CMD_53_1 = "13569"; 
		 //请求匹配
		public const string CMD_53_2 = "13570"; 
		 //匹配成功
		public const string CMD_53_3 = "13571"; 
		/// 聚划算命令字
		public const string CMD_54_0 = "13824"; 
		/// <summary>
		/// CMD_54_0 above is exactly 54 × 256 = 13824; this index 1 is 13825.
		/// </summary>
		public const string CMD_54_1 = "13825"; 
		public const string CMD_54_2 = "13826"; 
		public const string CMD_54_3 = "13827"; 
		public const string CMD_54_4 = "13828"; 
		public const string CMD_54_5 = "13829"; 
		public const string CMD_54_6 = "13830"; 
		public const string CMD_54_7 = "13831"; 
		public const string CMD_54_8 = "13832"; 
		public const string CMD_54_9 = "13833"; 
		public const string CMD_54_10 = "13834"; 
		/// 藏宝海湾 
		public const string CMD_55_1 = "14081"; 
		/// <summary>
		/// Group 55 begins at 55 × 256 = 14080, so this index 2 is 14082.
		/// </summary>
		public const string CMD_55_2 = "14082"; 
		public const string CMD_55_3 = "14083"; 
		public const string CMD_55_4 = "14084"; 
		public const string CMD_55_5 = "14085"; 
		public const string CMD_55_6 = "14086"; 
		public const string CMD_55_7 = "14087"; 
		public const string CMD_55_8 = "14088"; 
		public const string CMD_55_9 = "14089"; 
		public const string CMD_55_10 = "14090"; 
		public const string CMD_55_11 = "14091"; 
		public const string CMD_55_12 = "14092"; 
		public const string CMD_55_13 = "14093"; 
		// 走完事件之后 
		public const string CMD_55_14 = "14094"; 
		/// <summary>
		/// CMD_55_14 above is 14080 + 14 = 14094; this index 15 is 14095.
		/// </summary>
		public const string CMD_55_15 = "14095"; 
		public const string CMD_55_16 = "14096"; 
		public const string CMD_55_17 = "14097"; 
		public const string CMD_55_18 = "14098"; 
		public const string CMD_55_19 = "14099"; 
		public const string CMD_55_20 = "14100"; 
		public const string CMD_55_21 = "14101"; 
		public const string CMD_55_22 = "14102"; 
		public const string CMD_55_23 = "14103"; 
		public const string CMD_55_24 = "14104"; 
		public const string CMD_55_25 = "14105"; 
		/// 直升礼包命令字 
		public const string CMD_56_1 = "14337"; 
		/// <summary>
		/// Group 56 begins at 56 × 256 = 14336, so this index 2 is 14338.
		/// </summary>
		public const string CMD_56_2 = "14338"; 
		public const string CMD_56_3 = "14339"; 
		public const string CMD_56_4 = "14340"; 
		public const string CMD_56_5 = "14341"; 
		public const string CMD_56_6 = "14342"; 
		public const string CMD_56_7 = "14343"; 
		/// 一骑当千
		public const string CMD_57_1 = "14593"; 
		/// <summary>
		/// Group 57 begins at 57 × 256 = 14592, so this index 2 is 14594.
		/// </summary>
		public const string CMD_57_2 = "14594"; 
		public const string CMD_57_3 = "14595"; 
		// 查看排行榜 
		public const string CMD_57_4 = "14596"; 
		/// 角色属性
		public const string CMD_58_1 = "14849"; 
		/// <summary>
		/// Group 58 begins at 58 × 256 = 14848, so this index 2 is 14850.
		/// </summary>
		public const string CMD_58_2 = "14850"; 
		// 进阶 
		public const string CMD_58_3 = "14851"; 
		public const string CMD_58_4 = "14852"; 
		public const string CMD_58_5 = "14853"; 
		/// 圣坛系统
		public const string CMD_59_1 = "15105"; 
		/// <summary>
		/// Group 59 begins at 59 × 256 = 15104, so this index 2 is 15106.
		/// </summary>
		public const string CMD_59_2 = "15106"; 
		public const string CMD_59_3 = "15107"; 
		public const string CMD_59_4 = "15108"; 
		public const string CMD_59_5 = "15109"; 
		public const string CMD_59_6 = "15110"; 
		/// <summary>
		/// Index 10 gives 15104 + 10 = 15114.
		/// </summary>
		public const string CMD_59_10 = "15114"; 
		public const string CMD_59_11 = "15115"; 
		public const string CMD_59_12 = "15116"; 
		/// 辎重系统 
		public const string CMD_60_1 = "15361"; 
		/// <summary>
		/// Group 60 begins at 60 × 256 = 15360, so this index 2 is 15362.
		/// </summary>
		public const string CMD_60_2 = "15362"; 
		public const string CMD_60_3 = "15363"; 
		public const string CMD_60_4 = "15364"; 
		public const string CMD_60_5 = "15365"; 
		public const string CMD_60_6 = "15366"; 
		public const string CMD_60_7 = "15367"; 
		public const string CMD_60_8 = "15368"; 
		public const string CMD_60_9 = "15369"; 
		public const string CMD_60_10 = "15370"; 
		public const string CMD_60_11 = "15371"; 
		public const string CMD_60_12 = "15372"; 
		public const string CMD_60_13 = "15373"; 
		public const string CMD_60_14 = "15374"; 
		/// 军团藏宝图
		public const string CMD_61_1 = "15617"; 
		/// <summary>
		/// Group 61 begins at 61 × 256 = 15616, so this index 2 is 15618.
		/// </summary>
		public const string CMD_61_2 = "15618"; 
		public const string CMD_61_3 = "15619"; 
		public const string CMD_61_4 = "15620"; 
		public const string CMD_61_5 = "15621"; 
		public const string CMD_61_6 = "15622"; 
		public const string CMD_61_7 = "15623"; 
		public const string CMD_61_8 = "15624"; 
		public const string CMD_61_9 = "15625"; 
		public const string CMD_61_10 = "15626"; 
		public const string CMD_61_11 = "15627"; 
		public const string CMD_61_12 = "15628"; 
		public const string CMD_61_13 = "15629"; 
		public const string CMD_61_14 = "15630"; 
		public const string CMD_61_15 = "15631"; 
		/// <summary>
		/// Index 17 gives 15616 + 17 = 15633.
		/// </summary>
		public const string CMD_61_17 = "15633"; 
		public const string CMD_61_18 = "15634"; 
		public const string CMD_61_19 = "15635"; 
		public const string CMD_61_20 = "15636"; 
		public const string CMD_61_21 = "15637"; 
		/// <summary>
		/// Index 29 gives 15616 + 29 = 15645.
		/// </summary>
		public const string CMD_61_29 = "15645"; 
		public const string CMD_61_30 = "15646"; 
		public const string CMD_61_31 = "15647"; 
		public const string CMD_61_32 = "15648"; 
		public const string CMD_61_33 = "15649"; 
		public const string CMD_61_34 = "15650"; 
		public const string CMD_61_35 = "15651"; 
		public const string CMD_61_36 = "15652"; 
		public const string CMD_61_37 = "15653"; 
		public const string CMD_61_38 = "15654"; 
		public const string CMD_61_39 = "15655"; 
		/// 跨服城战 
		public const string CMD_62_1 = "15873"; 
		/// <summary>
		/// Group 62 begins at 62 × 256 = 15872, so this index 2 is 15874.
		/// </summary>
		public const string CMD_62_2 = "15874"; 
		public const string CMD_62_3 = "15875"; 
		/// 神器系统 
		public const string CMD_63_1 = "16129"; 
		/// <summary>
		/// Group 63 begins at 63 × 256 = 16128, so this index 2 is 16130.
		/// </summary>
		public const string CMD_63_2 = "16130"; 
		public const string CMD_63_3 = "16131"; 
		/// 天下第一
		public const string CMD_64_1 = "16385"; 
		/// <summary>
		/// Group 64 begins at 64 × 256 = 16384, so this index 2 is 16386.
		/// </summary>
		public const string CMD_64_2 = "16386"; 
		public const string CMD_64_3 = "16387"; 
		public const string CMD_64_4 = "16388"; 
		/// 天下第一助手
		public const string CMD_65_1 = "16641"; 
		/// <summary>
		/// Group 65 begins at 65 × 256 = 16640, so this index 2 is 16642.
		/// </summary>
		public const string CMD_65_2 = "16642"; 
		public const string CMD_65_3 = "16643"; 
		public const string CMD_65_4 = "16644"; 
		public const string CMD_65_5 = "16645"; 
		public const string CMD_65_6 = "16646"; 
		public const string CMD_65_7 = "16647"; 
		/// <summary>
		/// Index 9 gives 16640 + 9 = 16649.
		/// </summary>
		public const string CMD_65_9 = "16649"; 
		public const string CMD_65_10 = "16650"; 
		public const string CMD_65_11 = "16651"; 
		public const string CMD_65_12 = "16652"; 
		public const string CMD_65_13 = "16653"; 
		public const string CMD_65_14 = "16654"; 
		public const string CMD_65_15 = "16655"; 
		public const string CMD_65_16 = "16656"; 
		public const string CMD_65_17 = "16657"; 
		public const string CMD_65_18 = "16658"; 
		public const string CMD_65_19 = "16659"; 
		public const string CMD_65_20 = "16660"; 
		public const string CMD_65_21 = "16661"; 
		/// 真假军团 
		public const string CMD_66_1 = "16897"; 
		/// <summary>
		/// Group 66 begins at 66 × 256 = 16896, so this index 2 is 16898.
		/// </summary>
		public const string CMD_66_2 = "16898"; 
		public const string CMD_66_3 = "16899"; 
		public const string CMD_66_4 = "16900"; 
		public const string CMD_66_5 = "16901"; 
		public const string CMD_66_6 = "16902"; 
		public const string CMD_66_7 = "16903"; 
		public const string CMD_66_8 = "16904"; 
		/// 日常引导
		public const string CMD_67_1 = "17153"; 
		/// <summary>
		/// Group 67 begins at 67 × 256 = 17152, so this index 2 is 17154.
		/// </summary>
		public const string CMD_67_2 = "17154"; 
		public const string CMD_67_3 = "17155"; 
		public const string CMD_67_4 = "17156"; 
		/// 月卡
		public const string CMD_74_1 = "18945"; 
		/// <summary>
		/// Group 74 begins at 74 × 256 = 18944, so this index 2 is 18946.
		/// </summary>
		public const string CMD_74_2 = "18946"; 
		public const string CMD_74_3 = "18947"; 
		public const string CMD_74_4 = "18948"; 
		public const string CMD_74_5 = "18949"; 
		public const string CMD_74_6 = "18950"; 
		public const string CMD_74_7 = "18951"; 
		public const string CMD_74_8 = "18952"; 
		/// 英雄3v3
		public const string CMD_80_1 = "20481"; 
		/// <summary>
		/// Group 80 begins at 80 × 256 = 20480, so this index 2 is 20482.
		/// </summary>
		public const string CMD_80_2 = "20482"; 
		public const string CMD_80_3 = "20483"; 
		/// 绝世天神 
		public const string CMD_89_1 = "22785"; 
		/// <summary>
		/// Group 89 begins at 89 × 256 = 22784, so this index 2 is 22786.
		/// </summary>
		public const string CMD_89_2 = "22786"; 
		public const string CMD_89_3 = "22787"; 
		/// <summary>
		/// Index 4 gives 22784 + 4 = 22788, the largest value declared. Any group below 256 keeps
		/// group × 256 + index under 65536.
		/// </summary>
		public const string CMD_89_4 = "22788"; 

   }
}
