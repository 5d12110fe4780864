/*
 * Shows the player's MP bottle count in the battle HUD, and a click either drinks one or opens a
 * quick-buy window. Init binds an ItemContainer to a fixed item record and prepares a 3-second
 * CDAction. OnUseMp sends the use request and starts that cooldown, and Update advances it each
 * frame, updating the shade and the seconds label. The displayed count follows MeVo: it refreshes
 * on MeVo's update code 15, not when a bottle is used. The view shows only for players of level 8
 * or above.
 */
using UnityEngine;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.Public.core;
using com.game.Public.Message;
using com.game.manager;
using com.game.vo;
using com.game.data;
using com.game.utils;
using com.game.module.test;
using com.game.module.SkillViewNew;

namespace com.game.module.battle.view
{
    public class BattleMpBottle : SimpleView
    {
        private GameObject CD_Go;
        private UILabel lab_cd;
        private UISprite cd_shade;
        private ItemContainer mpItem;
        private CDAction useCD;
        private SysItemVo mpItemVo;
        private int cdTime;

        protected override void Init()
        {

            CD_Go = FindChild("CD");
            // The cooldown overlay starts hidden until a bottle is used.
            CD_Go.SetActive(false);
            cd_shade = NGUITools.FindInChild<UISprite>(CD_Go, "CD_shade");
            lab_cd = FindInChild<UILabel>("CD/lab_cd");
            mpItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(610336);
            mpItem = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item")).initContainer();
            mpItem.setTipsActive(false);
            mpItem.setGoods((uint)mpItemVo.id, 0);
            mpItem.updateGoodsSprite();
            // Local cooldown between uses; clicks are ignored while it runs.
            useCD = new CDAction(3f);
            mpItem.onClick = OnUseMp;

            UpdateNum();
        }

        public override void Show()
        {
            // Below level 8, Show hides the view instead.
            if (MeVo.instance.Level >= 8)
            {
                base.Show();
            }
            else
            {
                this.Hide();
            }
        }

        protected override void OnRegiest()
        {
            MeVo.instance.DataUpdated += new MeDataUpateHandler(OnDataUpdate);
        }

        protected override void OnRemove()
        {
            MeVo.instance.DataUpdated -= new MeDataUpateHandler(OnDataUpdate);
        }

        void OnDataUpdate(object sender, int code)
        {
            switch (code)
            {
                // Only code 15 refreshes the count.
                case 15:
                    UpdateNum();
                    break;
                default:
                    break;
            }
        }


        void OnUseMp(GameObject go)
        {
            if (useCD.IsCD)
            {
                return;
            }

            // A full MP bar blocks use with a message before any bottle is spent.
            if (MeVo.instance.CurMp == MeVo.instance.Mp)
            {
                MessageManager.Show(LanguageManager.GetWord("BattleMpBottle_100"));
                return;
            }

            if (MeVo.instance.MpBottle > 0)
            {
                // Asks the server to use one bottle; the count label waits for the code 15 update.
                Singleton<Com.Game.Module.Role.SkillControl>.Instance.ReqUseMpBottle(1);
                // The handler resets the overlay when the cooldown ends; the shade starts full and
                // Update drains it.
                useCD.CDHandler = delegate(CDAction e)
                {
                    CD_Go.SetActive(false);
                    lab_cd.text = string.Empty;
                };
                cd_shade.fillAmount = 1;
                CD_Go.SetActive(true);
                useCD.Start();
            }
            else
            {
                SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4711);
                // The diamond price is the first integer parsed from the price record's diam
                // field.
                int price = StringUtils.GetArrayStringToInt(vo.diam)[0];

                QuickBuyVo buyVo = new QuickBuyVo(LanguageManager.GetWord("BattleMpBottle_200") + mpItemVo.name, price, 10, 10, 100, StoreShopConst.MoneyType.Diamond,mpItemVo.desc);
                // The quantity confirmed in the quick-buy window is sent as the purchase request.
                Singleton<com.game.module.SkillViewNew.QuickBuyWindow>.Instance.OpenView(buyVo,
                    (o) => { Singleton<Com.Game.Module.Role.SkillControl>.Instance.ReqBuyMpBottle((int)o.num); });
            }
        }

        private void UpdateNum()
        {
            mpItem.setItemCount(MeVo.instance.MpBottle, false, true);
        }

        public new void Update()
        {
            // Loop advances the cooldown. The label shows whole seconds left as (int)CDTime -
            // (int)progressTime, e.g. 3 - 1 = 2 at 1.4 s elapsed, and is rewritten only when that
            // number changes.
            if (useCD.IsCD)
            {
                useCD.Loop();
                int tiemSpace = ((int)useCD.CDTime - (int)useCD.progressTime);
                if (tiemSpace != cdTime)
                {
                    lab_cd.text = tiemSpace.ToString();
                    cdTime = tiemSpace;
                }
                cd_shade.fillAmount = useCD.CDRate;
            }
        }
    }

}
