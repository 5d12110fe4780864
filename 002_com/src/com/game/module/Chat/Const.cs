/*
 * Shared constants and callback shapes for the game modules, grouped by namespace so each module's
 * enums, delegates, small structs and interfaces sit together. Nothing here runs logic; other code
 * switches on these enums, stores these structs and invokes or implements these delegates and
 * interfaces. Many enums pin explicit numbers and leave gaps or aliases, so code that converts
 * integers to these enums must use the listed values, not declaration order.
 */
namespace Com.Game.Module.Chat
{
	public enum ChatInputType
	{
		NONE,
		INPUT_TYPE_TEXT,
		INPUT_TYPE_SOUND,
		INPUT_TYPE_LABA
	}

	public enum ChatSmallViewType : byte
	{
		mainView,
		guildWar
	}

	/// <summary>
	/// Values run World 1, TeamSiLiao 2, Guild 3, Team 4, LaBa 5, SiLiao 7, System 8. No name has
	/// 6, and default(ChatType) is 0, which is also unnamed.
	/// </summary>
	public enum ChatType : byte
	{
		World = 1,
		TeamSiLiao,
		Guild,
		Team,
		/// <summary>
		/// SiLiao is declared before LaBa but holds the larger value, so sorting by value gives a
		/// different order than the source shows.
		/// </summary>
		SiLiao = 7,
		LaBa = 5,
		System = 8,
	}

	public enum ReceiveState
	{
		DEFAULT,
		RECEIVE,
		REJECT,
	}
}

namespace Com.Game.Module.ClimbTower
{
	/// <summary>
	/// Closed is 1 and Opened is 2, so a zero-initialised field matches neither state.
	/// </summary>
	public enum BoxOpenState : int
	{
		Closed = 1,
		Opened
	}
}

namespace Com.Game.Module.Copy
{
	/// <summary>
	/// As a struct it is copied on assignment; its default value has PanelId 0 and PanelData null.
	/// </summary>
	public struct AfterExitCopyOpenPanel
	{
		public int PanelId;
		public object PanelData;
	}

	public enum CopyBoxAwardStatus
	{
		NotEnough,
		Enough,
		Get
	}

	public enum CopyFailReason
	{
		TIME_OVER = 1,
		DEATH
	}

	public enum CopyType : byte
	{
		Common,
		Elite,
		/// <summary>
		/// Aliases share numbers: RoadCopy and normalCopy equal Common (0), moneyCopy equals Elite
		/// (1), diffCopy equals Hard (2). A switch cannot list an alias and its target as separate
		/// cases, and ToString on 0 may return any of the three names.
		/// </summary>
		Hard, Exp, Gold, Principle, guard, TEAM_COPY_MAP, RoadCopy = Common, normalCopy = Common, moneyCopy = Elite, diffCopy = Hard
	}
}

namespace Com.Game.Module.Friend
{
	public enum FriendViewType
	{
		MyFriend,
		FriendRecommend,
		FriendApply
	}

}
namespace Com.Game.Module.GoldBox
{
	public delegate void CloseCallBack();
	/// <summary>
	/// Values are 1, 2 and 5, so 3 and 4 have no name, and Enum.IsDefined returns false for them.
	/// </summary>
	public enum GoldGetType
	{
		Normal = 1,
		SmallCrit = 2,
		LargeCrit = 5
	}
}
namespace Com.Game.Module.GoldSilverIsland
{
	public enum AssistReply
	{
		Accept,
		Deny
	}
	public delegate void CloseCallback();
	public enum RobResult
	{
		Success,
		Failed
	}
}

namespace Com.Game.Module.Guild
{
	/// <summary>
	/// Declaration order differs from value order: President 1, VicePresident 2, NormalMember 3,
	/// Defend1 through Defend5 10 to 14, Master 20. Range checks such as "value between 10 and 14"
	/// pick out only the Defend entries.
	/// </summary>
	public enum GuildPosition
	{
		President = 1,
		VicePresident,
		NormalMember,
		Master = 20,
		Defend1 = 10,
		Defend2,
		Defend3,
		Defend4,
		Defend5 = 14
	}

	public enum MobaiType
	{
		TypeFree = 1,
		TypeGold,
		TypeDiam,
	}


	public enum SelectFromMode
	{
		AllRentViewMode,
		RentSelectVieMode
	}

}

namespace Com.Game.Module.Lottery
{
	public enum RewardType
	{
		RewardPreview,
		GetReward,
	}
}
namespace Com.Game.Module.LuckDraw
{
	public struct GoodsEffectParam
	{
		public UnityEngine.Color EffectColor;
		public UnityEngine.Vector3 EffectPos;
		public string EffectId;
	}

	/// <summary>
	/// Two blocks: GoldFree 0, GoldOnce 1, GoldTen 2, then DiamFree 10, DiamOnce 11, DiamTen 12,
	/// HunXia 13. Values 3 to 9 are unnamed.
	/// </summary>
	public enum LuckDrawTypeEnum
	{
		GoldFree = 0,
		GoldOnce,
		GoldTen,
		DiamFree = 10,
		DiamOnce,
		DiamTen,
		HunXia
	}
}
namespace Com.Game.Module.Manager
{
	public delegate void LoadCallBack(UIAtlas atlas);

	public delegate void LoadFinished();
}
namespace Com.Game.Module.Role
{
	/// <summary>
	/// Stored as a byte from 1 to 22; ATTR_ID_LUCK is 20, so the explicit 21 on ATTR_ID_ATT_MIN
	/// matches what implicit numbering would give. Zero has no name.
	/// </summary>
	public enum AttrType : byte
	{
		ATTR_ID_STR = 1,
		ATTR_ID_AGI,
		ATTR_ID_PHY,
		ATTR_ID_WIT,
		ATTR_ID_HP,
		ATTR_ID_MP,
		ATTR_ID_ATT_P_MIN,
		ATTR_ID_ATT_P_MAX,
		ATTR_ID_ATT_M_MIN,
		ATTR_ID_ATT_M_MAX,
		ATTR_ID_ATT_DEF_P,
		ATTR_ID_ATT_DEF_M,
		ATTR_ID_HIT,
		ATTR_ID_DODGE,
		ATTR_ID_CRIT,
		ATTR_ID_CRIT_RATIO,
		ATTR_ID_FLEX,
		ATTR_ID_HURT_RE,
		ATTR_ID_SPEED,
		ATTR_ID_LUCK,
		ATTR_ID_ATT_MIN = 21,
		ATTR_ID_ATT_MAX,
	}

	public enum ClosetViewType
	{
		Fashion,
		LightWeapon
	}

	public delegate void EquipViewHandle(UnityEngine.GameObject equipView);
	public enum FashionStatus
	{
		Equiped = 1,
		Unequipped,
		CanActive,
		UnOwn
	}
	public delegate void ModelControl(UnityEngine.GameObject go);
    public enum ModelType
    {
        Pet,
        Role,
        Monster,
        Npc,
        Trap,
        Teleport,
		Load
    }
	public delegate void ResetPositionDelegate();
	public enum SkillState
	{
		Learn,
		Upgrade,
		Change,
		Max
	}

	/// <summary>
	/// Monster 1, Player 2, Pet 3, FOLLOW 7; values 4 to 6 are unnamed.
	/// </summary>
	public enum SkillSynType
	{
		Monster = 1,
		Player,
		Pet,
		FOLLOW = 7
	}
}
namespace Com.Game.Module.Role.Equip
{
	public delegate void AlchemyEquipNotification(ItemContainer itemContainer);
}
namespace Com.Game.Module.Story
{
	public delegate void Callback();

	public delegate void ClosedCallback();

	public interface IParseNode
	{
		void ParseNode(XMLNode node);
	}

	public delegate void LoadActionData();
}
namespace Com.Game.Module.SummonBoss
{
	public enum BossStateType : int
	{
		Guessing = 1,
		Killing,
		Over
	}
	public enum GuessResultType : int
	{
		NOBet = 0,
		Win = 1,
		Fail = 2
	}

	/// <summary>
	/// Shares its name with Lottery's RewardType, so a file importing both namespaces must qualify
	/// the name. Win is 1 and Fail is 2.
	/// </summary>
	public enum RewardType : int
	{ 
		Win = 1,
		Fail 
	}
}

namespace Com.Game.Module.Tips
{
	public enum IdType : byte
	{
		GOODSID,
		UNIQUEID
	}

	public enum TipsRepos
	{
		GOODS,
		EQUIP
	}
}

namespace Com.Game.Module.TopList
{
	public enum TopListViewType
	{
		rank,
		weekRank
	}
}

namespace Com.Game.Module.Trump
{
	public enum LingBaoViewType
	{
		ALL = 1,
		RENT
	}
	/// <summary>
	/// Byte values run from None 0 to OnTeamCopy 17 with no gaps; OnGuildBoss1 to OnGuildBoss5 are
	/// 9 to 13, so a guild boss index n maps to 8 + n.
	/// </summary>
	public enum TrumpChoiceType : byte
	{
		None,
		OnCopy,
		OnArena,
		OnAdvance,
		OnArenaDef,
		OnClimbTower,
		OnExploration,
		OnBoss,
		OnGuard,
		OnGuildBoss1,
		OnGuildBoss2,
		OnGuildBoss3,
		OnGuildBoss4,
		OnGuildBoss5,
		OnSummonBoss,
		OnFiveRefine,
		OnPvpDuel,
		OnTeamCopy
	}
	public enum TrumpColor
	{
		white,
		green,
		blue,
		purple,
		orange
	}
	/// <summary>
	/// Has no access modifier, so it is internal and cannot appear in public signatures outside
	/// this assembly.
	/// </summary>
	enum TrumpExpViewOpenType
	{
		NONE,
		BY_GOODSID,
		BY_TRUMPID,
		BY_LINGBAO,
	}

	public enum TrumpListViewNav : byte
	{
		pet,
		trump,
		group
	}

	public enum TrumpUpType
	{
		upStar,
		upQuality
	}
}

namespace FastDynamicMemberAccessor
{
	public interface IMemberAccessor
	{
		object Get(object target);
		void Set(object target, object value);
	}
}

namespace Holoville.HOTween
{
	/// <summary>
	/// Flags start at 2, so bit value 1 is unused. Axes combine by OR, for example X | Z is 10, and
	/// None (0) means no axis is set.
	/// </summary>
	[System.FlagsAttribute]
	public enum Axis
	{
		None = 0,
		X = 2,
		Y = 4,
		Z = 8,
		W = 16
	}

	public enum CallbackType
	{
		OnStart,
		OnUpdate,
		OnStepComplete,
		OnComplete,
		OnPause,
		OnPlay,
		OnRewinded,
		OnPluginOverwritten
	}

	public enum LoopType
	{
		Restart,
		Yoyo,
		YoyoInverse,
		Incremental
	}

	public enum PathType
	{
		Linear,
		Curved
	}

	public enum TweenType
	{
		To,
		From,
	}

	public enum UpdateType
	{
		Update,
		LateUpdate,
		FixedUpdate,
		TimeScaleIndependentUpdate
	}

	public enum WarningLevel
	{
		None,
		Important,
		Verbose
	}

}
namespace com.game.Public.Confirm
{
	/// <summary>
	/// This and the other ClosedCallback types in other namespaces are distinct delegate types
	/// despite the same signature; one cannot be assigned to another without wrapping it.
	/// </summary>
	public delegate void ClickCallback();

	public delegate void ClosedCallback();
}
namespace com.game.Public.Hud
{
	public enum HeadInfoItemType
	{
		TypeNormal,
		TypeCrit,
		TypeDodge,
		TypeAddHp,
		TypeAddMp,
		TypePetTalentHp,
		TypePetTalentMp,
		TypePetTalentUnbeatable,
		TypeBuffAddAtk
	}
}

namespace com.game.Public.Rules
{
	public delegate void ClosedCallback();
}
namespace com.game.Public.core
{
	public delegate void CDHandler(CDAction cdAction);
}
namespace com.game.consts
{
	public enum ItemType
	{
		BaseGoods,
		Equip,
		Trump,
		PowerGoods,
		Monster
	}
}
namespace com.game.dialog
{
	public delegate void CloseCallback(UnityEngine.GameObject go);
}

namespace com.game.manager
{
	public delegate void BatchLoadCallback();

	/// <summary>
	/// Explicit values 0 to 6 fix each state's number, so a stored or compared integer keeps its
	/// meaning if members are reordered.
	/// </summary>
	public enum DownLoadState : int
	{
		Init = 0,
		Loading = 1,
		Loaded = 2,
		Stored = 3,
		LoadFailure = 4,
		StoreFailure = 5,
		Cached = 6
	}

	public delegate void LoadAssetBundleFinish(AssetBundleLoader obj);

	/// <summary>
	/// The constraint limits T to Unity objects, so callbacks receive assets such as textures or
	/// prefabs, not plain data types.
	/// </summary>
	public delegate void LoadAssetFinish<T>(T obj) where T : UnityEngine.Object;

	public delegate void LoadAssetsFinish<T>(System.Collections.Generic.List<T> objList) where T : UnityEngine.Object;

	public delegate void LoadSceneCallBack(string param);

}
namespace com.game.module.ChangeName
{
	public delegate void ChangeNameCallBack(string name);
}
namespace com.game.module.GameSetting
{
	public delegate void ChangePhaseSceneCallback();
}
namespace com.game.module.GuardSprite
{	
	public enum GuardState
	{
		None,
		No_Active,
		Prev_No_Active,
		Can_Active,
		Active,
		Equipt
	}
}
namespace com.game.module.Guide
{
	public enum FunctionOpenType
	{
		Born = 0,
		DownLow = 1,
		DownHight,
		Up,
		Normal,
		BottomRight
	}
	public enum GuideShowType
	{
		UpRight = 1,
		DownRight,
		UpLeft,
		DownLeft,
	}
}
namespace com.game.module.Guide.GuideLogic
{
	public delegate void MainKongzhiButtonClickCallBack();
}
namespace com.game.module.Mail
{
	public enum MailType
	{		
		mail = 1,
		flower = 2,
		guild = 3,
	}
}
namespace com.game.module.Mall
{
	public delegate void OpenShopViewCallBack();
}
namespace com.game.module.PVPLd
{
	public enum CDType
	{
		Normal,
		DIE,
		QUIT,
		ActOver
	}
}
namespace com.game.module.PowerStar
{
	public enum PowerStarTipsType
	{
		STAR,
		ORDER
	}
}
namespace com.game.module.PrimordialSpirit
{
	public enum PracticeViewType
	{
		PrimordialSpirit,
		Medicine,
		TianGong,
		Power
	}
}
namespace com.game.module.StateLevel
{
	public enum ViewTypeMenu
	{
		StateLevelView,
		GuardView
	}
}
namespace com.game.module.Task
{
	public enum TaskGuilSubType
	{
		zs = 1,
		sd,
		gm,
		hd,
		npc,
		pfb,
		jfb,
		kfb,
		cj,
		sh,
		tb,
	}
	public enum TaskStatu
	{
		StatuUnAccept = 1,
		StatuAccepted,
		StatuFinished
	}
}
namespace com.game.module.copy
{
	public enum CopyClearDataType
	{
		TYPE_KILL_MONSTER,
		TYPE_CONTINUE_CUT,
		TYPE_COLLECT_ITEM,
		TYPE_LIVE_TIME
	}
}
namespace com.game.module.effect
{
	public enum BulletType
	{
		Normal = 1,
		Push,
		Penetration,
		Penetration_OneDamage,
		Auto,
		Auto_Warning,
		Use_Warning,
		Trace,
		SinPath,
		FollowOwner,
		AutoWidth,
		Link,
		Rotation,
		Random_Warning
	}
}
namespace com.game.module.main
{
	public enum NoticeType 
	{
		Notice = 1,
		Rumor
	}
}
namespace com.game.module.map
{
	/// <summary>
	/// 怪物出生类型
	/// </summary>
	public enum MonsterBornType
	{
		/// <summary>
		/// 怪物从地底出生
		/// </summary>
		BornFromUnderground = 1,
		/// <summary>
		/// 怪物从天上出生
		/// </summary>
		BornFromSky = 2,
		/// <summary>
		/// 怪物传送进来
		/// </summary>
		BornFromTeleport = 3,
		/// <summary>
		/// boss 从天上出生
		/// </summary>
		BornFromSkyBoss = 4
	}
}
namespace com.game.module.test
{
	public delegate void DataUpateHandler(object sender, int code);

	public delegate void DataUpateHandlerWithParam(object sender, int code, object param);

	public delegate void OpenViewGuideDelegate();

	public enum ViewLayer
	{ 
		/// <summary>
		///  底层
		/// </summary>
		BaseLayer = 0,
		/// <summary>
		/// 低层
		/// </summary>
		LowLayer = 1,
		/// <summary>
		/// 中层
		/// </summary>
		MiddleLayer = 2,
		/// <summary>
		///  高层
		/// </summary>
		HighLayer = 3,
		/// <summary>
		/// 顶层 
		/// </summary>
		TopLayer = 4,
		/// <summary>
		/// ui的顶层
		/// </summary>
		TopUILabyer = 5,
		/// <summary>
		/// 无层
		/// </summary>
		NoneLayer = 6
	}

	/// <summary>
	/// NormalView 0, BattleView 1, CityView 3; value 2 has no name.
	/// </summary>
	public enum ViewType : int
	{
		/// <summary>
		/// 普通面板类型
		/// </summary>
		NormalView = 0,
		/// <summary>
		/// 战斗相关面板类型
		/// </summary>
		BattleView = 1,
		/// <summary>
		/// 进入地图后具有的面板类型，如主界面面板
		/// </summary>
		CityView = 3
	}
}
namespace com.game.module.tiangong.view
{
	public delegate void UseGoods(TianGongGoodsView goodsView, int useNum);
	public delegate void UseGoodsProess(TianGongGoodsView goodsView, int useNum);
}
namespace com.game.preloader
{
	public interface IPreloader
	{
		/// <summary>
		/// Returns an IEnumerator, so an implementation can be run as a Unity coroutine that yields
		/// while loading.
		/// </summary>
		System.Collections.IEnumerator PreloadResource(com.game.manager.AssetBundleLoader loader);

		bool HasResource(string url);
	}

}
namespace com.game.vo
{
	/// <summary>
	/// Same signature as the delegate of this name in com.game.module.test, but a separate type;
	/// handlers are not interchangeable between the two.
	/// </summary>
	public delegate void DataUpateHandlerWithParam(object sender, int code, object param);

	public delegate void MeDataUpateHandler(object sender, int code);

}
namespace com.net
{
	public delegate void NetMsgCallback(com.net.interfaces.INetData receiveData);

	public delegate void NetStatusCallback(string status);

}
namespace com.net.interfaces
{
	/// <summary>
	/// Gives a received message's command string and its payload as a MemoryStream; NetMsgCallback
	/// hands such an object to listeners.
	/// </summary>
	public interface INetData
	{
		string GetCMD();

		System.IO.MemoryStream GetMemoryStream();
	}

}
namespace com.u3d.bases.controller
{
	public delegate void DropCallBack(com.u3d.bases.display.BaseDisplay display);
	public delegate void FloatEndCallback(float param);
}
namespace com.u3d.bases.display
{
	public enum WeaponParentPos
	{
		AutoJudgeByMap = 0,
		onHand = 1,
		OnBack = 2
	}
}
namespace com.u3d.bases.display.controler
{
	public delegate void MoveEndCallback(BaseControler controler);
	public delegate void PlayEndCallback(BaseControler controler);
}
namespace com.u3d.bases.interfaces
{
	public interface IPoolable
	{
		void getBefore();
		void Dispose();
	}
}
namespace com.u3d.bases.map
{
	/// <summary>
	/// 地图加载完成后回调API
	/// </summary>
	public delegate void MapCallback(uint mapId);
}
namespace com.u3d.bases.task
{
	public delegate void TaskCallback(com.game.module.Task.TaskVo task);
}
