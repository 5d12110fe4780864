/*
 * Shows one rental slot of a guild trump screen in either an empty or a rented state. Init binds
 * the time, price and no-rent labels, the item icon and the rent panel, and wires the return
 * button to a request that asks GuildMode to end the rent. SetTrumpInfo switches between the two
 * states. With data, it derives the accrued rent from fight power, rent count and elapsed server
 * time, shows the remaining hours and minutes, and fills level, element sprite and stars on the
 * icon. Init must run before SetTrumpInfo, and SetTrumpInfo must run before the button is clicked.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.vo;
using Com.Game.Module.Manager;
using com.game.consts;
using com.game.manager;
using Com.Game.Module.Tips;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.module.SystemData;
using com.game.module.test;

namespace Com.Game.Module.Guild
{
    public class TrumpRentItem
    {
        public GameObject trumpGameObejct;
        private TrumpVo trumpInfo;
        private UILabel labTime;
        private UILabel labPrice;
        private GameObject hasRoot;

        private UILabel labDesc;

        private Button btnGet;
        private GameObject trumpObj;


        private UILabel labNoneTip;
        private GameObject rentObj;

        public TrumpRentItem()
        {
        }

        public void Init(GameObject obj)
        {
            trumpGameObejct = obj;

            initView();
        }

        private void initView()
        {
            labTime = NGUITools.FindInChild<UILabel>(trumpGameObejct, "rent/renttime");
            labNoneTip = NGUITools.FindInChild<UILabel>(trumpGameObejct, "nonetips");

            labPrice = NGUITools.FindInChild<UILabel>(trumpGameObejct, "rent/rewardvalue");
            trumpObj = NGUITools.FindChild(trumpGameObejct, "item");
            rentObj = NGUITools.FindChild(trumpGameObejct, "rent");
            btnGet = NGUITools.FindInChild<Button>(trumpGameObejct, "rent/btn_return");

            btnGet.onClick = GetOnClick;


        }

        public void SetTrumpInfo(TrumpVo info)
        {
            trumpInfo = info;
            // In the empty state the rent panel is hidden, and the return button with it. The
            // no-rent tip is shown, and the icon is reset to the empty trump icon with no level,
            // element sprite or stars.
            if (info == null)
            {
                rentObj.SetActive(false);
                NGUITools.SetActive(labNoneTip, true);
                Singleton<ItemManager>.Instance.InitItem(trumpObj, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.Trump);
                NGUITools.SetActive(NGUITools.FindInChild<UILabel>(trumpObj, "lv/lv"), false);
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(trumpObj, "five"), false);
                NGUITools.FindChild(trumpObj, "stars").SetActive(false);
            }
            else
            {
                rentObj.SetActive(true);
                NGUITools.SetActive(labNoneTip, false);
                // This is the base part of the rent, scaled by rentCount. With fight 0 and
                // rentCount 2 it is 5000 * 0.1 * 2 = 1000.
                double minFame = (5000d + 0.4 * trumpInfo.fight) * 0.1 * trumpInfo.pTrump.rentCount;
                // This is the time part. The per-second rate is 0.361 plus fight / 180000, and
                // that division is evaluated before the float cast. The rate is multiplied by the
                // seconds since rentUnixtime. With fight 0 and 1000 seconds elapsed this gives
                // 361, so the label would show 1361.
                float f = (0.361f + (float)(trumpInfo.fight / 180000)) * (ServerTime.Instance.Timestamp - trumpInfo.pTrump.rentUnixtime);
                // The int cast drops the fraction, so 1361.9 is shown as 1361.
                int rent = (int)(f + minFame);
                labPrice.text = rent.ToString();
                TimeProp endHour = TimeUtil.GetElapsedTime(trumpInfo.pTrump.rentUnixtime);
                TimeProp curHour = TimeUtil.GetElapsedTime((uint)ServerTime.Instance.Timestamp);
                // Takes the difference in whole hours between the value derived from rentUnixtime
                // and the one for the current server time. Minutes are then subtracted with a
                // borrow: 5h10m minus 3h40m gives hour 2 and min -30, which is corrected below to
                // 1 hour 30 minutes.
                int hour = endHour.Hours + endHour.Days * 24 - (curHour.Hours + curHour.Days * 24);
                int min = endHour.Minutes - curHour.Minutes;
                if (min < 0)
                {
                    min += 60;
                    hour--;
                }
                labTime.text = LanguageManager.GetWord("TrumpRentItem_100") + hour + LanguageManager.GetWord("TrumpRentItem_200") + min + LanguageManager.GetWord("TrumpRentItem_300");
                Singleton<ItemManager>.Instance.InitItemByUId(trumpObj, TrumpVo.long2int(trumpInfo.Id), ItemType.Trump);
                Singleton<TipsManager>.Instance.regisetTipsByTrump(trumpInfo, trumpObj.GetComponent<Button>(), PopupRule.A_AutoRule);
                NGUITools.SetActive(NGUITools.FindInChild<UILabel>(trumpObj, "lv/lv"), true);
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(trumpObj, "five"), true);
                NGUITools.FindChild(trumpObj, "stars").SetActive(true);
                NGUITools.FindInChild<UILabel>(trumpObj, "lv/lv").text = "Lv." + trumpInfo.pTrump.level.ToString();
                NGUITools.FindInChild<UISprite>(trumpObj, "five").spriteName = UIUtils.GetFiveImageName(trumpInfo.SysTrump.title);
                setStars(trumpObj, trumpInfo.pTrump.star);
            }

            // Turning the slot off and back on makes Unity run OnDisable and OnEnable on it and
            // its children, so components that react to being enabled run again with the new
            // values.
            trumpGameObejct.SetActive(false);
            trumpGameObejct.SetActive(true);
            
        }

        /// <summary>
        /// Looks up seven star children, star0 to star6, and shows those whose index is below star.
        /// A star of 3 shows star0 to star2, 0 hides all of them, and 7 or more shows all seven. It
        /// also activates go itself.
        /// </summary>
        private void setStars(GameObject go, uint star)
        {
            go.SetActive(true);
            List<GameObject> stars = new List<GameObject>();
            for (int i = 0; i < 7; i++)
            {
                stars.Add(NGUITools.FindChild(go, "stars/star" + i));
            }
            for (int i = 0; i < stars.Count; i++)
            {
                stars[i].SetActive(i < star);
            }
        }

        /// <summary>
        /// Reads trumpInfo.pTrump.id. The button sits under the rent panel, which SetTrumpInfo
        /// hides whenever trumpInfo is null.
        /// </summary>
        private void GetOnClick(GameObject go)
        {
            Singleton<GuildMode>.Instance.CallOffRent(trumpInfo.pTrump.id);
        }

        private void AddOnClick(GameObject go)
        {
            if (null == trumpInfo)
            {
                Singleton<TrumpSelectView>.Instance.OpenView();
            }
        }

    }
}
