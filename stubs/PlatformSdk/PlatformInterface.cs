// Stand-in for the channel platform's sign-in and billing SDK (compiled into 001_com): it signs in with the
// account that the player gives on the phone (JavaLayer.Account) and answers every purchase unpaid.
using Assets.Plugins.SDKManager;
using LitJson;
using UnityEngine;

public enum PLATFORM_DEAL_TYPE
{
    PDT_TOTAL_ENTERGAME,
    PDT_WEBTOTAL,
    PDT_TOTAL_CREATEROLE,
    PDT_LEVEL_CHANGE
}

public class PlatformInterface
{
    public static SDK_LoginCallback LoginCallback;
    public static SDK_PayCallback PayCallback;
    public static string accountName = string.Empty;

    public static void Login()
    {
        accountName = JavaLayer.Account;
        JsonData result = new JsonData();
        result["loginUserId"] = accountName;
        if (LoginCallback != null)
        {
            LoginCallback(result);
        }
    }

    public static void Pay(string productId, string productName, string currency, int count, float amount, string orderInfo, string route)
    {
        Debug.Log("platform pay " + productId + " " + amount + ": unpaid");
        JsonData result = new JsonData();
        result["retCode"] = "-1";
        result["saveNum"] = "0";
        result["accessToken"] = string.Empty;
        result["billNo"] = string.Empty;
        if (PayCallback != null)
        {
            PayCallback(result);
        }
    }

    public static void payFeedback(string order)
    {
        Debug.Log("platform pay feedback " + order);
    }

    public static void getOrderList(string serverId, string roleId)
    {
        Debug.Log("platform order list " + serverId + " " + roleId + ": none");
    }

    public static void GameToPlatformLogout()
    {
        Debug.Log("platform logout " + accountName);
        accountName = string.Empty;
    }

    public static void SetRoleInfo(string roleName, string roleId)
    {
        Debug.Log("platform role " + roleName + " " + roleId);
    }

    public static void SetGameUnionName(string unionName)
    {
        Debug.Log("platform union " + unionName);
    }

    public static void SetGameGoldBalance(int gold)
    {
        Debug.Log("platform gold " + gold);
    }

    public static void SetAreaInfo(string serverId, string serverName)
    {
        Debug.Log("platform area " + serverId + " " + serverName);
    }

    public static void DealMessage(PLATFORM_DEAL_TYPE type, string message)
    {
        Debug.Log("platform message " + type + " " + message);
    }
}
