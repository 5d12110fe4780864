/*
 * Static statistics helpers for login, custom events, level-ups, order submission and role
 * creation. Each method converts its numeric inputs to strings and hands them, with a fixed API
 * name, to the private _callStatisticAPI. That dispatcher is the only shared path, and no state is
 * kept between calls.
 */
using UnityEngine;

namespace Assets.Plugins.TalkDataAPI
{
	/// <summary>
	/// TalkingData 对外api 通过api实现数据统计
	/// </summary>
	public class TalkingDataAPI : MonoBehaviour {
	    /// <summary>
	    /// 初始化Init TalkData Sdk
	    /// </summary>
	    /// <param name="gamekey">游戏key</param>
	    /// <param name="channelID">渠道名称</param>
	    /// <param name="serverUrl">统计服务器地址，传入域名以/</param>
	    /// <param name="singeplayer">单机还是网游 true：单机</param>
	    public static void tkInitTalkDataSDK(string gamekey, string channelID, string platform, string serverUrl,string singeplayer)
	    {
	        _callStatisticAPI("init", gamekey, channelID, platform, serverUrl, singeplayer);
	    }

	    /// <summary>
	    /// 玩家登录
	    ///【说明】玩家登录后，调用此方法，以供统计用户的用户信息。
	    /// </summary>
	    /// <param name="user">用户唯一标识</param>
	    /// <param name="usertype">用户类型 0：注册会员  1：游客  2：匿名</param>
	    /// <param name="serverno">服务器唯一标识</param>
	    public static void tkLogin(string user,int usertype,string serverno)
	    {
	        // usertype is sent as text, so 1 becomes "1"; the arguments keep the parameter order.
	        _callStatisticAPI("doUserLogin", user, usertype.ToString(), serverno);
	    }

	   

	    /// <summary>
	    /// 事件统计
	    /// </summary>
	    /// <param name="name">事件名称 eg:test</param>
	    public static void tkUserEvent(string name)
	    {
	        _callStatisticAPI("doGameClick", name);
	    }

	    /// <summary>
	    /// 角色升级统计
	    /// </summary>
	    /// <param name="level"></param>
	    public static void tkLevelUp(int level,string user,string serverno,string rolemark)
	    {
	        // level moves from the first parameter to the last argument and is sent as text:
	        // tkLevelUp(5, u, s, r) forwards (u, s, r, "5").
	        _callStatisticAPI("doUserUpgrade", user,serverno,rolemark,level.ToString());
	    }


	    /// <summary>
	    /// 下单统计
	    /// </summary>
	    /// <param name="payname">支付渠道名称</param>
	    /// <param name="amount">订单金额</param>
	    /// <param name="user">用户uid</param>
	    /// <param name="serverno">服务器key</param>
	    /// <param name="ordernumber">订单ID</param>
	    /// <param name="level">角色等级</param>
	    /// <param name="productdesc">商品描述，此处传商品SKU</param>
	    /// <param name="rolemark">角色唯一标识</param>
	    public static void tkSubmitOrder(string payname,string amount, string user, string serverno,string ordernumber, string level,string productdesc,string rolemark)
	    {
	        // serverno is forwarded before user, the reverse of the parameter order, and rolemark
	        // moves ahead of ordernumber; amount is already a string.
	        _callStatisticAPI("doPostOrder",payname,amount,serverno, user,rolemark,ordernumber,level,productdesc);
	    }


	    /// <summary>
	    /// 角色创建统计
	    /// </summary>
	    /// <param name="user">用户名</param>
	    /// <param name="serverno">服务器key</param>
	    /// <param name="rolemark">角色唯一标识</param>
	    public static void tkCreateRole(string user,string serverno, string rolemark)
	    {
	        // Forwards the three strings in parameter order.
	        _callStatisticAPI("doCreateRole", user,serverno,rolemark);
	    }
	    /// <summary>
	    /// Takes a variable number of arguments after the API name; every caller passes strings
	    /// only.
	    /// </summary>
	    private static void _callStatisticAPI(string apiName, params object[] args)
	    {
	    }

	}
}
