/*
 * Defines the channel code table and the base manager that every channel bridge derives from.
 * SDKManager is a MonoBehaviour whose virtual methods cover the full set of channel operations.
 * Almost all default to doing nothing, so a subclass overrides only what its channel supports and
 * the game can call any of them on any build. The default SDKInit invokes its callback at once, so
 * a build without a channel SDK moves straight past init. SDKType holds one code from
 * SDKChannelConstants, and subclasses compare it by string equality to choose how replies are
 * parsed.
 */
using UnityEngine;

namespace Assets.Plugins.SDKManager
{
    /// <summary>
    /// 游戏所用到的SDK常量
    /// </summary>
    public class SDKChannelConstants
    {
        /// <summary>
        /// Codes are six-digit strings compared by value; the const ones are compile-time constants
        /// and can serve as switch case labels.
        /// </summary>
        public const string SDK_IOS_APPSTORE = "200002";
        public const string SDK_IOS_APPSTORE_NEW = "200003";
        public const string SDK_DIZUN_DUFU = "020009";
        public const string SDK_YINGYONGBAO_XMZJ = "020001";
        #region 应用宝分包
        public const string SDK_YINGYONGBAO_DZGL = "020002";
        public const string SDK_YINGYONGBAO_STDZ = "020003";
        public const string SDK_YINGYONGBAO_SY = "020004";
        public const string SDK_YINGYONGBAO_XYQY = "020005";
        public const string SDK_YINGYONGBAO_SMD = "020006";
        public const string SDK_YINGYONGBAO_XDDZ = "020007";
        public const string SDK_YINGYONGBAO_XTDZ = "020008";
        /// <summary>
        /// Holds the same value as SDK_DIZUN_DUFU, so an SDKType of "020009" equals both names;
        /// AndroidSDKManager's JSON login list matches it through this name.
        /// </summary>
        public const string SDK_YINGYONGBAO_JHYY = "020009";
        #endregion
        /// <summary>
        /// These three codes and SDK_FANTASY_IOS_TW are in AndroidSDKManager's JSON login list.
        /// </summary>
        public const string SDK_GOOGLE_TW = "000601";
        public const string SDK_GASH_TW = "000602";
        public const string SDK_QOOAPP_TW = "000603";
        #region 手机版繁体
        public const string SDK_FANTASY_IOS_TW = "290601";
        #endregion


        /// <summary>
        /// Unlike the consts above, these are ordinary static fields: they cannot be switch labels,
        /// and code could reassign them at run time. AndroidSDKManager parses SDK_YINGYONGBAO
        /// logins as JSON. It reads SDK_360, SDK_UCWEB, SDK_MUZHIWAN, SDK_HUAWEI and SDK_KUPAI
        /// logins as a bare user id, and SDK_JALREVIK and SDK_JALREVIK_TEST init replies as an
        /// integer. The rest on this line take the default userId_token split.
        /// </summary>
        public static string SDK_360 = "000011"; public static string SDK_WANDOUJIA = "000012"; public static string SDK_BAIDU = "000013"; public static string SDK_XIAOMI = "000014"; public static string SDK_UCWEB = "000015"; public static string SDK_PPS = "000016"; public static string SDK_OPPO = "000017"; public static string SDK_DANGLE = "000018"; public static string SDK_MUZHIWAN = "000019"; public static string SDK_ANDROIDMARKET = "000020"; public static string SDK_VIVO = "000021"; public static string SDK_SOUGOU = "000022"; public static string SDK_LIANXIANG = "000023"; public static string SDK_YINGYONGHUI = "000024"; public static string SDK_3GMENHU = "000025"; public static string SDK_3GMENHU2 = "000107"; public static string SDK_HUAWEI = "000026"; public static string SDK_SANXIN = "000027"; public static string SDK_YINGYONGBAO = "000028"; public static string SDK_JINSAN = "000029"; public static string SDK_ALI = "000030"; public static string SDK_JIYOU = "000031"; public static string SDK_MUMAYI = "000032"; public static string SDK_JINGLI = "000033"; public static string SDK_KUPAI = "000034"; public static string SDK_PIPAWANG = "000035"; public static string SDK_NDUO = "000036"; public static string SDK_SUONI = "000037"; public static string SDK_ZHILE = "000038"; public static string SDK_XINLANG = "000039"; public static string SDK_YOUYI = "000040"; public static string SDK_BASHI = "000041"; public static string SDK_PAOJIAO = "000042"; public static string SDK_JIFENG = "000043"; public static string SDK_4399GZ = "000044"; public static string SDK_4399BJ = "000103"; public static string SDK_8849 = "000045"; public static string SDK_XUNLEI = "000047"; public static string SDK_YOUKU = "000048"; public static string SDK_WANPU = "000049"; public static string SDK_XNEO = "000050"; public static string SDK_37WAN = "000051"; public static string SDK_37WAN2 = "000105"; public static string SDK_37WAN3 = "000106"; public static string SDK_MEIZU = "000052"; public static string SDK_QINGTING = "000053"; public static string SDK_ANDROIDSCJ = "000055"; public static string SDK_YIQI = "000056"; public static string SDK_TIANYU = "000057"; public static string SDK_YIZHI = "000058"; public static string SDK_PKPK = "000059"; public static string SDK_1188 = "000060"; public static string SDK_ANYOU = "000061"; public static string SDK_DINGKAI = "000062"; public static string SDK_MOQI = "000063"; public static string SDK_JALREVIK = "000064"; public static string SDK_JALREVIKZHAIZHU = "000108"; public static string SDK_JALREVIK_TEST = "009999"; public static string SDK_TTGAME = "000065"; public static string SDK_TTGAME2 = "000100"; public static string SDK_TTGAME3 = "000101"; public static string SDK_TTGAME4 = "000102"; public static string SDK_TIANYIDA = "000066"; public static string SDK_KAIFU = "000067"; public static string SDK_KAOPU = "000068"; public static string SDK_ZHANGYOU = "000069"; public static string SDK_BOYA = "000070"; public static string SDK_LEHE = "000071"; public static string SDK_SHIZIMAO = "000072"; public static string SDK_SAIZONG = "000073"; public static string SDK_YIGUO = "000074"; public static string SDK_BAORUAN = "000075"; public static string SDK_ANWO = "000076"; public static string SDK_HTC = "000077"; public static string SDK_OUPENG = "000078"; public static string SDK_SHOUYOUZHIJIA = "000079"; public static string SDK_YOULONG = "000080"; public static string SDK_YOUYOU = "000081"; public static string SDK_SHENMIQUDAO = "000082"; public static string SDK_SHOUYOUTIANXIA = "000083"; public static string SDK_HANGXUN = "000084"; public static string SDK_QIANCHI = "000085"; public static string SDK_PINGAN = "000086"; public static string SDK_37937 = "000087"; public static string SDK_RUANYOU = "000088"; public static string SDK_TIANJI = "000089"; public static string SDK_APK8 = "000090"; public static string SDK_TANGGUO = "000091"; public static string SDK_YOUXIBAO = "000092"; public static string SDK_7JIAZI = "000093"; public static string SDK_7JIAZI2 = "000094"; public static string SDK_7JIAZI3 = "000095"; public static string SDK_7JIAZI4 = "000096"; public static string SDK_7JIAZI5 = "000097"; public static string SDK_7JIAZI6 = "000098"; public static string SDK_7JIAZI7 = "000099"; public static string SDK_CHACHAANDROID = "000104"; public static string SDK_KANSHU1 = "000109"; public static string SDK_KANSHU2 = "000113"; public static string SDK_KANSHU3 = "000114";

        /// <summary>
        /// Codes from here down take AndroidSDKManager's default userId_token login parse unless
        /// its lists name them or their value.
        /// </summary>
        public static string SDK_YMOW1 = "000110";
        public static string SDK_YMOW2 = "000111";
        public static string SDK_YMOW3 = "000112";
        public static string SDK_BDTB = "000115";
        public static string SDK_WXRD = "000116";
        public static string SDK_SGLLQCPS = "000117";
        public static string SDK_HQFY = "000118";

        public static string SDK_49Y = "000119";
        public static string SDK_ANFENG = "000120";
        public static string SDK_KUGOU = "000121";//酷狗等客户端公用的enter_from=3签
        public static string SDK_BSJ = "000145";//贝塞塔斯
        public static string SDK_LESHI = "000146";//乐视

        public static string SDK_OFFICIAL_ENGLISH_AD = "001001";//英文的广告通用
        public static string SDK_OFFICIAL_ENGLISH = "001003";//官方
        public static string SDK_ENGLISH_MOB = "001002";//英文的发短信通用，以万一科技发短信为支付方式，由于其他客户端也有用词渠道入口。所以单独区分开一个渠道。

        /// <summary>
        /// This value is not among the literal codes AndroidSDKManager parses as JSON, so this
        /// channel's login takes the default underscore split.
        /// </summary>
        public static string SDK_TAI_XINWO = "002001";//前系泰国新沃渠道，目前已经吞并000050的渠道

        public static string SDK_YUE_GP = "003001";

        /// <summary>
        /// 越南官方渠道标识
        /// </summary>
        public static string SDK_YUE_OTHER = "003002";

        public static string SDK_YUE_IOS = "293001";

        #region 版署
        public static string SDK_PP = "100007";
        public static string SDK_KUAIYONG = "100008";
        public static string SDK_TONGBUTUI = "100009";
        public static string SDK_ITOOLS = "100010";
        public static string SDK_BAIDUYUEYU = "100011";
        public static string SDK_XX = "100015";
        public static string SDK_PINGGUOYUAN = "100012";
        public static string SDK_AISI = "100013";
        public static string SDK_XYPINGGUO = "100014";
        public static string SDK_IXNEO = "100016";
        public static string SDK_HAIMA = "100017";
        public static string SDK_IJALREVIK = "100018";
        public static string SDK_8000001 = "100019";
        public static string SDK_8000002 = "100020";
        public static string SDK_IOS_JALREVIK = "100021";
        public static string SDK_IPINGGUO = "100022";
        #endregion

        public static string SDK_IOS_XNEO = "200000";
        public static string SDK_OFFICIAL_IOS_TW = "290003";
        public static string SDK_IOS_ENGLISH = "291001";
        /// <summary>
        /// SDK_NOSDK and SDK_NOSDK_SIMPLE share one value, so string comparison cannot tell them
        /// apart.
        /// </summary>
        public static string SDK_NOSDK = "900000";
        public static string SDK_NOSDK_SIMPLE = "900000";
        public static string SDK_NOSDK_FANTI = "900001";
        public static string SDK_NOSDK_ENGLISH = "900002";
    }
    /// <summary>
    /// SDK抽象管理器类
    /// </summary>
    public class SDKManager : MonoBehaviour
    {
        /// <summary>
        /// InitSDKComponent overwrites this on each call, so it always refers to the most recently
        /// added manager.
        /// </summary>
        public static SDKManager instance;
        /// <summary>
        /// AndroidSDKManager invokes it for TAG_PAY replies, and FantiAndroidSDKManager hands it to
        /// PlatformInterface at each SDKPay, so it must be assigned before paying.
        /// </summary>
        public SDK_PayCallback payCallback;
        /// <summary>
        /// Subclasses write the integer payload of an init reply here for the two JALREVIK codes;
        /// otherwise it keeps its default 0.
        /// </summary>
        public int initResult;
        //SDK类型
        public string SDKType = string.Empty;
        /// <summary>
        /// 设置SDK类型.
        /// </summary>
        /// <param name="value">SDK类型</param>
        public virtual void SetSDKType(string value)
        {
            // Virtual so a subclass can react to a channel change; the base only logs and stores
            // the code.
            Debug.Log("Set SDK type:" + value);
            SDKType = value;
        }
        /// <summary>
        /// 添加组件并初始化SDK管理器
        /// </summary>
        /// <returns>The SDKM anager component.</returns>
        /// <param name="parent">Parent.</param>
        public static SDKManager InitSDKComponent(GameObject parent)
        {
            // Adds the base SDKManager type itself, not a subclass, so the returned component has
            // only the default behaviour. Each call adds another component to parent and replaces
            // instance; parent must be non-null.
            instance = parent.AddComponent<SDKManager>();		//应该将整个sdk部分作为一个子物体，管理切换物体
            // The channel code is read from AppStart.SDKType at this moment, so a later change
            // there is not picked up unless SetSDKType is called again.
            instance.SetSDKType(com.game.start.AppStart.SDKType);
            return instance;
        }
        /// <summary>
        /// SDK初始化
        /// </summary>
        /// <param name="initData">初始化数据</param>
        /// <param name="callback">回调事件</param>
        public virtual void SDKInit(SDKInitData initData, SDK_InitCallback callback) { callback(); }
        /// <summary>
        /// 登录验证
        /// </summary>
        /// <param name="loginData">数据</param>
        /// <param name="callback">回调</param>
        public virtual void SDKLogin(SDKLoginData loginData, SDK_LoginCallback callback) { }
        /// <summary>
        /// 验证登录信息
        /// </summary>
        /// <param name="plat">平台信息</param>
        public virtual void SDKAuth(string plat) { }
        /// <summary>
        /// 支付
        /// </summary>
        /// <param name="payData">支付数据</param>
        public virtual void SDKPay(SDKPayData payData) { }
        /// <summary>
        /// 销毁
        /// </summary>
        public virtual void SDKDestroy() { }
        /// <summary>
        /// 注册
        /// </summary>
        public virtual void SDKRegister() { }
        /// <summary>
        /// 用户中心
        /// </summary>
        public virtual void SDKUserCenter() { }
        /// <summary>
        /// 退出游戏
        /// </summary>
        public virtual void SDKExitGame() { }
        /// <summary>
        /// 登出
        /// </summary>
        public virtual void SDKLogout() { }
        /// <summary>
        /// 获取用户信息
        /// </summary>
        public virtual void SDKGetUserInfo() { }
        /// <summary>
        /// 订单信息
        /// </summary>
        /// <param name="orderId">订单ID</param>
        public virtual void SDKOrderInfo(string orderId) { }
        /// <summary>
        /// Defaults to nothing; AndroidSDKManager maps it to the Java setContext method with no
        /// arguments.
        /// </summary>
        public virtual void SDKSetContext() { }
        /// <summary>
        /// 切换账号
        /// </summary>
        /// <param name="callback">回调</param>
        public virtual void SDKSwitchAccount(SDK_SwitchAccountCallback callback) { }
        /// <summary>
        /// 渠道释放事件
        /// </summary>
        public virtual void SDKRecycle() { }
        /// <summary>
        /// 提交排名信息
        /// </summary>
        /// <param name="topnid">排名ID</param>
        /// <param name="score">分数</param>
        public virtual void SDKUploadScore(string topnid, string score) { }
        /// <summary>
        /// 实名注册
        /// </summary>
        public virtual void SDKRealNameRegister() { }
        /// <summary>
        /// 设置用户ID
        /// </summary>
        /// <param name="Uid">UID</param>
        public virtual void SDKSetUId(string Uid) { }
        /// <summary>
        /// AnySDK回调
        /// </summary>
        /// <param name="sResponse">SDK返回JSON数据</param>
        public virtual void AnySDKCallBack(string sResponse)
        {
            // The base reply handler only logs, so on a manager without an override, native
            // replies reach no callback.
            Debug.Log("AnySDKCallback Content : " + sResponse);
        }
        /// <summary>
        /// 进入场景(TD数据统计)
        /// </summary>
        /// <param name="data">传入数据</param>
        public virtual void SDKEnterScene(string data) { }
        /// <summary>
        /// 角色创建(TD数据统计)
        /// </summary>
        /// <param name="data">数据</param>
        public virtual void SDKRoleCreate(string data) { }
        /// <summary>
        /// 其他支付方式(提供给特殊渠道)
        /// </summary>
        public virtual void OtherPay() { }

        /// <summary>
        ///角色升级(TD数据统计)
        /// </summary>
        public virtual void SDKRoleUpgrade(string data) { }
        /// <summary>
        /// 游戏登录(TD数据统计)
        /// </summary>
        public virtual void SDKLoginStastic(string data) { }
        /// <summary>
        /// 分享 Facebook
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="url">分享URL</param>
        /// <param name="content">描述</param>
        public virtual void FacebookShare(string title, string url, string content) { }
        /// <summary>
        /// 设置支付ID(支付SDK，游戏SDK支付ID不同，需要分开传)
        /// </summary>
        /// <param name="data">数据</param>
        public virtual void SetGoodsCode(string data) { }
        /// <summary>
        /// 支付反馈(部分渠道需要支付反馈)
        /// </summary>
        /// <param name="data">数据</param>
        public virtual void PayFeedback(string data) { }

        /// <summary>
        /// 对SDK外接方法的扩展
        /// </summary>
        public virtual void extFunc(string type, string data = "") { }
    }
}
