/*
 * Drives one row of the activity reward list. SetInfo stores the gift and its position, then
 * InitItems fills in the description, the claim button and up to four reward slots from the gift's
 * goods string. The gift id picks both the description wording and, in GetAward, which
 * ActivityMode request the button sends. An id missing from the first chain keeps the label's
 * current text, and one missing from the second makes the button do nothing. The status property
 * then switches the row between locked, claimable and claimed. It uses the widgets that InitItems
 * finds, so SetInfo must run before status is set.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;
using System.Collections.Generic;
using Com.Game.Module.Waiting;
using com.game.utils;
using Com.Game.Module.Role;

namespace Com.Game.Module.Activity
{
    public class ActivityItem : MonoBehaviour
    {
        public SysGiftVo gift;
        UILabel desc;
        public Button btn_get;
        UISprite ok;
        public List<ItemContainer> itemContainerList = new List<ItemContainer>();
        /// <summary>
        /// Zero-based position of the row in its list. GetAward sends index + 1 for the level,
        /// online and ApplyGetZhanliGift requests, so the first row asks for tier 1.
        /// </summary>
        byte index;
        public void SetInfo(SysGiftVo gift, byte index)
        {
            this.gift = gift;
            this.index = index;
            // Adding 10000 gives every type below 90000 a five-digit name, so sorting the names as
            // text matches sorting by type. For example, type 5 becomes "10005" and type 12
            // becomes "10012".
            name = (10000 + gift.type).ToString();
            InitItems();
        }
        public void InitItems()
        {
            desc = NGUITools.FindInChild<UILabel>(gameObject, "desc");
            // Gift ids that match no branch, such as 1000006, leave the label's text unchanged.
            if (gift.id == 1000120)
            {
                desc.text = LanguageManager.GetWord("ActivityItem_100") + gift.type + LanguageManager.GetWord("ActivityItem_200");
            }
            else if (gift.id == 1000003)
            {
                desc.text = LanguageManager.GetWord("ActivityItem_300") + gift.type + LanguageManager.GetWord("ActivityItem_400");
            }
            else if (gift.id == 1000005)
            {
                desc.text = LanguageManager.GetWord("ActivityItem_1100") + gift.type;
            }
            else if (gift.id == 1000010)
            {
                desc.text = LanguageManager.GetWord("ActivityItem_1200") + gift.type + LanguageManager.GetWord("ActivityItem_1300");
            }
            else if (gift.id == 1000004)
            {
                // The type is shown as-is below 60, as type / 60 when it is a whole multiple of
                // 60, and otherwise passed as type * 60 to TimeUtil.GetTime. For example, 30 shows
                // "30", 120 shows "2", and 90 formats GetTime(5400).
                desc.text = LanguageManager.GetWord("ActivityItem_500") + ((gift.type < 60) ? gift.type + LanguageManager.GetWord("ActivityItem_600") : (gift.type % 60 == 0) ? (gift.type / 60) + LanguageManager.GetWord("ActivityItem_700") : string.Format(LanguageManager.GetWord("ActivityItem_800"), TimeUtil.GetTime(gift.type * 60)));
            }

            btn_get = gameObject.FindInChild<Button>("btn_get");
            btn_get.InitView();
            btn_get.onClick += GetAward;
            ok = NGUITools.FindInChild<UISprite>(gameObject, "Ok");
            // Each entry returned here is read below as a comma-separated goods id and count. An
            // entry with fewer than two parts makes the indexing throw.
            string[] val = StringUtils.GetValueCost(gift.goods);
            // There are four fixed slots, items/0 to items/3. Slots past the entry count are
            // hidden, and entries after the fourth are not shown.
            for (int i = 0; i < 4; i++)
            {
                var itemGo = gameObject.FindChild("items/" + i);
                if (i < val.Length)
                {
                    itemGo.SetActive(true);
                    // AddMissingComponent reuses an ItemContainer that is already on the slot
                    // instead of adding a second one.
                    ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(itemGo);
                    string[] item = val[i].Split(',');

                    int goodId = int.Parse(item[0]);
                    int goodCount = int.Parse(item[1]);
                    itemContainer.initContainer();
                    itemContainer.setGoods((uint)goodId, 0, true);
                    itemContainer.setItemCount((uint)goodCount, true, false);
                    itemContainer.updateGoodsSprite();
                    itemContainer.SetActive(true);
                    itemContainerList.Add(itemContainer);
                }
                else
                {
                    itemGo.SetActive(false);
                }

            }
        }

        /// <summary>
        /// Routes the claim by gift id. The level, online and ApplyGetZhanliGift requests send the
        /// 1-based row position, while 1000120 and 1000010 send gift.type. Each of these requests
        /// opens the waiting overlay, which this method never closes.
        /// </summary>
        void GetAward(GameObject obj)
        {
            if (gift.id == 1000120)
            {
                // The cast keeps only the low 8 bits, so a type of 256 would be sent as 0.
                Singleton<ActivityMode>.Instance.ApplyAward((byte)gift.type);
                Singleton<WaitingView>.Instance.OpenView();
            }
            else if (gift.id == 1000003)
            {
                Singleton<ActivityMode>.Instance.ApplyGetLevelGift((byte)(index + 1));
                Singleton<WaitingView>.Instance.OpenView();
            }
            else if (gift.id == 1000004)
            {
                Singleton<ActivityMode>.Instance.ApplyGetOnlineGift((byte)(index + 1));
                Singleton<WaitingView>.Instance.OpenView();
            }
            else if (gift.id == 1000005)
            {
                Singleton<ActivityMode>.Instance.ApplyGetZhanliGift((uint)(index + 1));
                Singleton<WaitingView>.Instance.OpenView();
            }
            else if (gift.id == 1000010)
            {
                Singleton<ActivityMode>.Instance.GetFbInviteReward((ushort)gift.type);
                Singleton<WaitingView>.Instance.OpenView();
            }
            else if (gift.id == 1000006)
            {
                // For 1000006 the account is first checked for binding: if it needs one, the bind
                // prompt opens; otherwise the award is requested directly, without the waiting
                // overlay.
                if (Singleton<RoleMode>.Instance.TwCheckNeedBind())
                {
                    Singleton<RoleMode>.Instance.TwBindUser(LanguageManager.GetWord("ActivityItem_1400"));
                }
                else
                {
                    Singleton<ActivityMode>.Instance.ApplySDKBindAcountAward(1000006u);
                }
            }
        }

        //0未达成1达成2已领取
        StatusReward _status;
        /// <summary>
        /// canNotGet shows a disabled button and the description. Get shows an enabled button and
        /// the description. hadGet shows the ok sprite and hides the button and description. Any
        /// other value only stores the field.
        /// </summary>
        public StatusReward status
        {
            get { return _status; }
            set
            {
                _status = value;
                if (value == StatusReward.canNotGet)
                {
                    ok.SetActive(false);
                    btn_get.SetActive(true);
                    btn_get.label.text = LanguageManager.GetWord("ActivityItem_900");
                    btn_get.isEnabled = false;
                    desc.SetActive(true);
                }
                else if (value == StatusReward.Get)
                {
                    ok.SetActive(false);
                    btn_get.SetActive(true);
                    btn_get.label.text = LanguageManager.GetWord("ActivityItem_1000");
                    btn_get.isEnabled = true;
                    desc.SetActive(true);
                }
                else if (value == StatusReward.hadGet)
                {
                    ok.SetActive(true);
                    btn_get.SetActive(false);
                    desc.SetActive(false);

                    // A claimed row deactivates its whole GameObject, so the widget changes above
                    // only show if the row is activated again.
                    this.gameObject.SetActive(false);
                }
            }
        }
    }
}
