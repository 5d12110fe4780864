/*
 * Holds game-wide settings as static state, filled from server key/value pairs and from the SDK
 * type. setKeyStringDic reads each pair by its numeric key and stores the closed-function list
 * that isFuncOpen checks later. initMoneyMode chooses the payment mode from the SDK type and
 * region checks. Until setKeyStringDic runs, isFuncOpen reports every function as open.
 */
using com.game;
using com.game.consts;
using com.game.module.login;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.vo;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameConfig
{
	/// <summary>
	/// A null list means no function is closed.
	/// </summary>
	private static List<ushort> closeFuncList;

	public static bool IS_OpenFbInvite = true;

	public static MONEY_PAY_MODE Money_Pay_MODE
	{
		get;
		private set;
	}

	public static GOOGLE_PAY_MODE G_PAY_MODE
	{
		get;
		private set;
	}

	public static FUNCTION_MODE FuncMode
	{
		get;
		private set;
	}

	public static bool QQInviteFriend
	{
		get;
		private set;
	}

	public static bool IsOpenQuickTimeCheck
	{
		get;
		private set;
	}

	public static string CheckProgressStrings
	{
		get;
		private set;
	}

	public static bool CheckProgress
	{
		get;
		private set;
	}

	public static string SandboxPayMode
	{
		get;
		private set;
	}

	public static bool NoUploadError
	{
		get;
		private set;
	}

	public static void setKeyStringDic(List<PKeyString> item, List<ushort> list)
	{
		foreach (PKeyString current in item)
		{
			// Keys fall into three groups: up to 300, exactly 400, and the rest. Unknown keys are
			// ignored. A value that int.Parse cannot read throws and stops the loop, so later
			// pairs and the list are not stored.
			int key = (int)current.key;
			if (key <= 300)
			{
				switch (key)
				{
				case 100:
					GameConfig.FuncMode = (FUNCTION_MODE)int.Parse(current.val);
					break;
				case 101:
					GameConfig.G_PAY_MODE = (GOOGLE_PAY_MODE)int.Parse(current.val);
					break;
				default:
					if (key == 200)
					{
						GameConfig.IsOpenQuickTimeCheck = ((int.Parse(current.val) != 0) ? true : false);
					}
					break;
				case 300:
					// A null or empty value turns the check off. The same flag is copied to Main
					// for the next frame.
					GameConfig.CheckProgress = !string.IsNullOrEmpty(current.val);
					GameConfig.CheckProgressStrings = current.val;
					Main.CheckProgressNextFrame = GameConfig.CheckProgress;
					break;
				}
			}
			else if (key != 400)
			{
				switch (key)
				{
				case 401:
					GameConfig.QQInviteFriend = ((int.Parse(current.val) != 0) ? true : false);
					break;
				case 402:
					GameConfig.SandboxPayMode = current.val;
					break;
				case 403:
					GameConfig.NoUploadError = ((int.Parse(current.val) != 0) ? true : false);
					break;
				default:
					switch (key)
					{
						case 407:
							GameConfig.IS_OpenFbInvite = ((int.Parse(current.val) != 0) ? true : false);
							break;
					}
					break;
				}
			}
			else if (!string.IsNullOrEmpty(current.val))
			{
				Singleton<LoginMode>.Instance.commonAuthKey = current.val;
			}
		}
		// The list is stored after the loop and replaces any earlier one.
		GameConfig.closeFuncList = list;
	}

	public static bool isFuncOpen(int func_id)
	{
		// Id 100101 is checked under id 131.
		if (func_id == 100101)
		{
			func_id = 131;
		}
		// The cast to ushort wraps large ids, so 65667 is checked as 131. With the list {131},
		// isFuncOpen(100101) returns false.
		return GameConfig.closeFuncList == null || !GameConfig.closeFuncList.Contains((ushort)func_id);
	}

	public static void initMoneyMode()
	{
		// The first matching branch wins, so the order of these checks decides the mode.
		if (Main.MySDKManager.SDKType == "000601" || Main.MySDKManager.SDKType == "000603" || Main.MySDKManager.SDKType == "000602")
		{
			GameConfig.Money_Pay_MODE = MONEY_PAY_MODE.GooglePay;
		}
		else if (Main.MySDKManager.SDKType == GameConst.SDK_DORSANO_TW || Main.MySDKManager.SDKType == GameConst.SDK_DORSANO_TW2 || Main.MySDKManager.SDKType == GameConst.SDK_DORSANO_TW3 || Main.MySDKManager.SDKType == GameConst.SDK_DORSANO_TW4 || Main.MySDKManager.SDKType == GameConst.SDK_DORSANO_TW5)
		{
			GameConfig.Money_Pay_MODE = MONEY_PAY_MODE.DORSANO_TW;
		}
		else if (Main.MySDKManager.SDKType == "290601")
		{
			GameConfig.Money_Pay_MODE = MONEY_PAY_MODE.IOS_TW;
		}
		else if (GameConst.IsAppstoreCn())
		{
			GameConfig.Money_Pay_MODE = MONEY_PAY_MODE.IOS_APPSTORE;
		}
		else if (GameConst.IsThai())
		{
			// Thai builds use the Thai mode on Android and IOS_Thai on every other platform.
			if (Application.platform == RuntimePlatform.Android)
			{
				GameConfig.Money_Pay_MODE = MONEY_PAY_MODE.Thai;
			}
			else
			{
				GameConfig.Money_Pay_MODE = MONEY_PAY_MODE.IOS_Thai;
			}
		}
		else if (GameConst.IsEnglishVer())
		{
			GameConfig.Money_Pay_MODE = MONEY_PAY_MODE.IOS_EN;
		}
		else
		{
			// Any SDK type not matched above falls back to NORMAL.
			GameConfig.Money_Pay_MODE = MONEY_PAY_MODE.NORMAL;
		}
	}
}
