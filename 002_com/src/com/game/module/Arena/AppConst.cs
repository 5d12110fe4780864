/*
 * Declares the game's shared enumerations across several namespaces: view and mode selectors,
 * payment modes, reward and event states, stat and status codes, and UI depths. Most members carry
 * explicit numbers, and several byte-based enums start at 1, so zero stays unnamed. The using
 * directives at the top import namespaces that this same file declares further down.
 */
using System;
using UnityEngine;
using com.game.module;
using Assets.Scripts.com.game.module.Tips;
using Assets.Scripts.com.game.module.KingWar;
using Com.Game.Module.Arena;
using Assets.Scripts.com.game.consts;
using Com.Game.Consts;

/// <summary>
/// Members take the implicit values 0, 1 and 2 in declaration order, so inserting one shifts every
/// member after it.
/// </summary>
public enum ExperienceViewType
{
    DAILY_ACTIVE,
    WILD_BOSS,
    SHCHEDULE,
}


/// <summary>
/// Explicit values 0 to 3 keep each comparison kind's number fixed even if the members are
/// reordered.
/// </summary>
[Serializable]
public enum EqualsType
{
    Equals = 0,
    NotEqual = 1,
    Greater = 2,
    Less = 3
}


/// <summary>
/// Starts at 1, so the default value 0 has no named member.
/// </summary>
public enum FacebookShareType
{
    LEVEL_UP = 1,
    TRUMP = 2
}




/// <summary>
/// NORMAL is 0 and is therefore the default of any uninitialized field of this type.
/// </summary>
public enum FUNCTION_MODE
{
    NORMAL = 0,
    TW_CHECK = 1,
}

public enum BindAcountAwardType
{
    //绑定奖励
    None = 0,
    Not = 1,
    Get = 2,
}

public enum CollectType
{
    Trap = 1,
    Monster = 2,
}

/// <summary>
/// The byte base limits values to 0 through 255, and canNotGet, being 0, is the default.
/// </summary>
public enum StatusReward : byte
{
    canNotGet = 0,
    Get = 1,
    hadGet = 2,
}


/// <summary>
/// Temp is 0 and the default, and the other groups run from 1 to 6.
/// </summary>
public enum TRUMP_GROUP_TYPE
{
    NULL = -1,
    Temp = 0,
    //    平常
    NORMAL = 1,
    FENG_YUN_BANG = 2,
    DOU_ZHAN_FA_CHANG = 3,
    DianFengDuiJue = 4,
    ZiFuDefense = 5,
    ZiFuAttack = 6,
}

/// <summary>
/// Numbers are explicit and not in declaration order; GooglePay at 1000 falls between IOS_APPSTORE
/// at 1 and IOS_TW at 1100, so sorting by value differs from the order in the source.
/// </summary>
public enum MONEY_PAY_MODE
{
    NORMAL = 0,
    IOS_APPSTORE = 1,
    IOS_TW = 1100,
    IOS_EN = 2100,
    MOB_EN = 2200,
    DORSANO_TW = 1400,
    Thai = 3100,
    IOS_Thai = 3200,
    /// <summary>
    /// GooglePay
    /// </summary>
    GooglePay = 1000,
    Other = 1200
}

/// <summary>
/// Begins at 1, so zero is an unnamed value.
/// </summary>
public enum GOOGLE_PAY_MODE
{
    NORMAL = 1,
    Contain_Other = 2,
    ONLY_OTHER = 3,
}

public enum FightMode
{
    NORMAL = 0,
    GUILD = 1
}

namespace Com.Game.Module.Arena
{
    /// <summary>
    /// Success is 0, so default(ChallengeResult) is Success.
    /// </summary>
    public enum ChallengeResult : byte
    {
        Success = 0,
        Fail = 1,
    }
}

namespace Assets.Scripts.com.game.module.KingWar
{
    /// <summary>
    /// 战场状态.
    /// </summary>
    public enum KingWarState : byte
    {
        /// <summary>
        /// 无效状态
        /// </summary>
        none = 1,
        /// <summary>
        /// 争霸赛资格赛阶段.
        /// </summary>
        ranking = 2,
        /// <summary>
        /// 争霸赛资格赛结束后再次开始的状态. 
        /// </summary>
        rankingEnd = 3,
        /// <summary>
        /// 争霸赛八强赛阶段.
        /// </summary>
        finals = 4,
        /// <summary>
        /// 争霸赛八强赛结束后再次开始的状态.
        /// </summary>
        finalsEnd = 5,
    }

    public enum KingWarTop3Type
    {
        rank = 0,
        finals = 1,
    }
    /// <summary>
    /// DIE, QUIT and ActOver take the implicit values 1, 2 and 3 after Normal's explicit 0.
    /// </summary>
    public enum CDType
    {
        Normal = 0,
        DIE,
        QUIT,
        ActOver,
    }
}

namespace Assets.Scripts.com.game.consts
{
    /// <summary>
    /// Two numbered blocks: attribute codes 1 to 31 and state codes 100 to 111, with nothing
    /// assigned between 32 and 99.
    /// </summary>
    public enum PropertyConst
    {
        /** 体力 */
        hp = 1,
        /** 灵力 */
        mp = 2,
        /** 物理攻击 */
        att = 3,
        /** 物理防御 */
        def = 4,
        /** 命中 */
        hit = 5,
        /** 闪避 */
        dodge = 6,
        /** 暴击 */
        crit = 7,
        /** 抗暴 */
        flex = 8,
        /// <summary>
        /// Giving a new member a number already in use would make the two names aliases of one
        /// value.
        /// </summary>
        hurt_re = 9,
        def_re = 10,
        hurt = 11,
        att_gold = 12,
        att_wood = 13,
        att_water = 14,
        att_fire = 15,
        att_earth = 16,
        def_gold = 17,
        def_wood = 18,
        def_water = 19,
        def_fire = 20,
        def_earth = 21,
        speed = 22,
        att_speed = 23,
        hp_cur = 24,
        mp_cur = 25,
        hurt_ratio_gold = 26,
        hurt_ratio_wood = 27,
        hurt_ratio_water = 28,
        hurt_ratio_fire = 29,
        hurt_ratio_earth = 30,
        element_def = 31,

        dizzy = 100,
        silence = 101,
        sleep = 102,
        petrifact = 103,
        /** 伤害反射 */
        hurt_reflect = 104,
        hidden = 105,
        god = 106,
        bondage = 107,
        /// <summary>
        /// 被动护盾
        /// </summary>
        pasv_shield = 108,
        /// <summary>
        /// 自动护盾
        /// </summary>
        auto_shield = 109,
        charm = 110,
        noCri = 111,
    }
}

namespace Assets.Scripts.com.game.module.ZiFu
{
    /// <summary>
    /// The states have fixed values 0, 1 and 2, and free is the default.
    /// </summary>
    public enum ZiFuState
    {
        /// <summary>
        /// 空闲，等待申请中
        /// </summary>
        free = 0,
        /// <summary>
        /// 任务正在进行
        /// </summary>
        working = 1,
        /// <summary>
        /// 假任务
        /// </summary>
        finished = 2
    }

    /// <summary>
    /// Only none is explicit; attack, defenseLog and attackLog follow as 1, 2 and 3.
    /// </summary>
    public enum ZifuRoleItemType
    {
        none = 0,
        attack,
        defenseLog,
        attackLog
    }


    /// <summary>
    /// 0:无职业,1:防守,2:攻击
    /// </summary>
    public enum ZiFuLogType : byte
    {
        /// <summary>
        /// No member is 0, so default(ZiFuLogType) matches neither defense nor attack.
        /// </summary>
        defense = 1,
        attack = 2
    }
}

namespace Assets.Scripts.com.game.module.Power
{
    public enum PowerBagPos : byte
    {
        /// <summary>
        /// 包
        /// </summary>
        bag = 1,
        /// <summary>
        /// 血魔抽奖
        /// </summary>
        blood = 2
    }
}

namespace Assets.Scripts.com.game.module.Tips
{
    public enum PowerTipsType
    {
        //详细
        Power = 0,
        //简单
        Simple = 1,
    }
}

namespace Assets.Scripts.com.game.module.copy
{
    /// <summary>
    /// 园梦(数据表)难度计价系数范围
    /// </summary>
    public enum CopyDamageRateEnum
    {
        /// <summary>
        /// B, A and S follow C as 2, 3 and 4, so the grade letters rise with their numbers.
        /// </summary>
        C = 1,
        B,
        A,
        S
    }
}

namespace Assets.Scripts.com.game.module.Alchemy
{
    public enum EquipmentUpType
    {
        Upgrade,
        UpColor,
    }
}

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    /// <summary>
    /// MinFlag is 0 and MaxFlag is 16, bracketing the fifteen subtypes numbered 1 to 15; adding a
    /// subtype before MaxFlag raises MaxFlag by one.
    /// </summary>
    public enum RuneSubType : byte
    {
        MinFlag,
        gold_atack,
        wood_atack,
        water_atack,
        fire_atack,
        earth_atack,
        gold_def,
        wood_def,
        water_def,
        fire_def,
        earth_def,
        gold_effect,
        wood_effect,
        water_effect,
        fire_effect,
        earth_effect,
        MaxFlag,
    }
}

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    // 羽翼界面类型
    public enum WingViewType
    {
        Advanced, //羽翼进化
        Awaken,   //羽翼觉醒
        Change,   //羽翼转化
    };
}

namespace Assets.Scripts.com.game.module.Flower
{
    /// <summary>
    /// Shares its name with UnityEngine.LogType, so a file importing both namespaces must qualify
    /// the name; the values run from 1 to 4.
    /// </summary>
    public enum LogType : byte
    {
        flower9 = 1,
        flower99,
        flower999,
        giveFlower
    }

    public enum FlowerType : byte
    {
        one = 1,
        two = 2,
        three = 3,
    }
}

namespace Assets.Scripts.com.game.module.RedPacket
{
    /// <summary>
    /// The values run from 1 to 4 in declaration order, and zero is unnamed.
    /// </summary>
    public enum RedPacketStatus : byte
    {
        CanGet = 1,
        HadGet,
        NoLeft,
        DateOut,
    }

    public enum RedPacketSubViewType : byte
    {
        world = 1,
        guild,
        record
    }

    public enum RedPacketType : byte
    {
        //世界
        World = 1,
        //公会
        Guild,
    }
}

namespace Assets.Scripts.com.game.module.Wabao
{
    /// <summary>
    /// With no access modifier, this enum is internal and visible only inside its own assembly.
    /// </summary>
    enum DiggerType:byte
    {
        //道具
        Item = 1,
        //BOSS中间
        BossMin,
        //BOSS最大
        BossMax,
        //金树
        GoldTree
    }
}

namespace Com.Game.Consts
{
    /// <summary>
    /// UI面板深度
    /// </summary>
    public enum AtlasDepth : int
    {
        Common = 0,    // 通用
        Font = 500,        // 字库
    }


    public enum PanelDepth : int
    {
        /// <summary>
        /// Declared out of numeric order: LoadingView at 400 is higher than RoleView at 200.
        /// </summary>
        LoadingView = 400,
        RoleView = 200, // 角色面板
    }

}
