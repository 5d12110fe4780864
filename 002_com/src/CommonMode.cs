/*
 * Routes item-source guide clicks to the right panel or shop. OpenPanel handles two ids first. For
 * id 24, the first click starts a one-time guide and later clicks open through the UI guide table.
 * For id 47, it warns when the player has no guild. For other ids it closes every view, re-shows
 * the main view if that view was open, and opens the panel by guide id. Shops 42 and 46 are the
 * exception: OpenGoodsGuidePanel opens them itself after calling OpenPanel.
 */
using UnityEngine;
using com.game.utils;
using com.game;
using com.game.consts;
using com.game.module.Mall;
using com.game.module.Guide.GuideLogic;

using com.game.vo;
using com.game.module.effect;
using System.Linq;
using com.u3d.bases.display;
using System;
using com.game.sound;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.module.main;
using com.game.Public.LocalVar;

public class CommonMode : BaseMode<CommonMode>
{

    /// <summary>
    /// 打开界面
    /// </summary>
    /// <param name="panelId">界面id</param>
    /// <returns></returns>
    public void OpenPanel(int panelId)
    {
        //商会功能
        if (panelId == 47)
        {
            // The alert is shown only when guildId is 0, and the method then stops; otherwise it
            // carries on to open panel 47 like any other id.
            if (MeVo.instance.guildId == 0)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GoodsGuideToGetView_500"));
                return;
            }
        }


        if (panelId == 24)//每日活动书籍 
        {
            bool hasGuide =  LocalVarManager.GetBool("Daily_Go_Has_Guide"); 
            if (!hasGuide) // -- 第一次点击每日活动物品时，进行打开活动界面操作
            {
                // The guide type is set before the logic is fetched and started, and the local
                // flag is then saved so later clicks skip the guide.
                GuideManager.Instance.CurrentGuideType = 997;
                GuideBase guideBase = GuideManager.Instance.GetGuideLogic(997);
                guideBase.BeginGuide();
                LocalVarManager.SetBool("Daily_Go_Has_Guide", true);
            }
            else
            {
                Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(24);
            }
            // Id 24 returns here, so open views are left as they are.
            return ;
        }

        ViewManager.CloseAllView();

        if (ViewManager.openViewList.Contains(MainView.Instance))
        {
            MainView.Instance.gameObject.SetActive(true);
        }
        switch (panelId)
        {           
            case 46://限时商店
            case 42://道具商店
                break;
            default:
                {
                    Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(panelId);
                }
                break;
        }

    }

    public void OpenGoodsGuidePanel(int panelId, OpenShopViewCallBack openShopCallBack)
    {
        OpenPanel(panelId);

        switch (panelId)
        {
            case 46://限时商店
                if (GuideManager.Instance.GetGuideFlag(41))
                {
                    MallShopView.Instance.OpenLimitView(1, openShopCallBack);
                }
                else
                {
                    MallShopView.Instance.OpenLimitView(1, openShopCallBack);
                }

                break;
            case 42://道具商店
                // Guide flag 41 decides whether the shop gets openShopCallBack; without the flag,
                // the item shop opens with no callback.
                if (GuideManager.Instance.GetGuideFlag(41))
                {
                    MallShopView.Instance.OpenView(MallShopView.OpenType.Item, openShopCallBack, StoreShopConst.StoreType.eST_ITEM);
                }
                else
                {
                    MallShopView.Instance.OpenView(MallShopView.OpenType.Item, StoreShopConst.StoreType.eST_ITEM);

                }
                break;
        }
    }
}
