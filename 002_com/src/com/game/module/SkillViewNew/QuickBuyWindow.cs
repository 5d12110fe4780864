/*
 * Drives a quantity-picker purchase dialog. A caller passes a QuickBuyVo and a callback to
 * OpenView, which stores them before the base view opens, and HandleAfterOpenView then fills the
 * title, description, price icon and cost. The add and subtract buttons change vo.num in steps.
 * Every such change, and every fortune update from RoleMode while the handler is registered, goes
 * through UpdateCost, which recomputes vo.priceTotal and colours it red when the player's money of
 * that type is short. Buying hands the same changed vo to the callback and closes the view.
 */
namespace com.game.module.SkillViewNew
{
    using com.game.consts;
    using com.game.module.test;
    using com.game.vo;
    using Com.Game.Module.Role;
    using System;

    public class QuickBuyWindow : BaseView<QuickBuyWindow>
    {
        private Button btn_buy;
        private UILabel lab_value;
        private Button btn_close;
        private Button btn_a;
        private UILabel lab_num;
        private Button btn_d;
        private UILabel lab_title;
        private UILabel lab_desc;
        private UISprite sp_priceIcon;
        private QuickBuyVo vo;
        private Action<QuickBuyVo> OnBuyFunc;

        public override string url
        {
            get
            {
                return "UI/Role/QuickBuyWindow.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        protected override void Init()
        {
            this.btn_buy = base.FindInChild<Button>("btn_buy");
            this.lab_value = base.FindInChild<UILabel>("need/value");
            this.btn_close = base.FindInChild<Button>("btn_close");
            this.btn_a = base.FindInChild<Button>("num/btn_a");
            this.lab_num = base.FindInChild<UILabel>("num/lab_num");
            this.btn_d = base.FindInChild<Button>("num/btn_d");
            this.lab_title = base.FindInChild<UILabel>("title/label");
            this.lab_desc = base.FindInChild<UILabel>("desc");
            this.sp_priceIcon = base.FindInChild<UISprite>("need/icon");
            this.btn_a.onClick = new UIWidgetContainer.VoidDelegate(this.OnAddBtn);
            this.btn_d.onClick = new UIWidgetContainer.VoidDelegate(this.OnDelBtn);
            this.btn_buy.onClick = new UIWidgetContainer.VoidDelegate(this.OnBuyClick);
            this.btn_close.onClick = delegate (UnityEngine.GameObject e) {
                base.CloseView();
            };
        }

        protected override void HandleAfterOpenView()
        {
            this.lab_title.text = this.vo.title;
            this.lab_desc.text = this.vo.desc;
            // Diamond prices use one icon, and every other money type falls back to the second
            // sprite.
            this.sp_priceIcon.spriteName = (this.vo.priceType == StoreShopConst.MoneyType.Diamond) ? "icon_ls_1" : "icon_yb_1";
            this.UpdateCost();
        }

        /// <summary>
        /// This parameterless overload only logs an error and never opens the view, so callers must
        /// use the overload that supplies the vo.
        /// </summary>
        public void OpenView()
        {
            UnityEngine.Debug.LogError("OpenView必须传入QuickBuyVo");
        }

        public void OpenView(QuickBuyVo vo, Action<QuickBuyVo> callback)
        {
            this.OnBuyFunc = callback;
            // Both fields are set before base.OpenView, so they are in place when
            // HandleAfterOpenView and the button handlers read vo.
            this.vo = vo;
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated += new DataUpateHandler(this.OnMoneyUpdate);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= new DataUpateHandler(this.OnMoneyUpdate);
        }

        private void OnMoneyUpdate(object sender, int code)
        {
            // Only fortune changes matter here; other RoleMode update codes are ignored.
            if (Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code)
            {
                this.UpdateCost();
            }
        }

        private void OnAddBtn(UnityEngine.GameObject go)
        {
            // A maxNum of -1 means no upper limit; e.g. num 8 with step 5 and max 10 goes to 13
            // and is clamped to 10.
            this.vo.num += this.vo.addQuantity;
            if ((this.vo.num > this.vo.maxNum) && (this.vo.maxNum != -1))
            {
                this.vo.num = this.vo.maxNum;
            }
            this.UpdateCost();
        }

        private void OnDelBtn(UnityEngine.GameObject go)
        {
            // When num is at or below one step, it drops by 1 instead; e.g. with step 5, 12
            // becomes 7, then 2, then 1, then 0, and it never goes below 0.
            int num = this.vo.addQuantity;
            if (this.vo.num <= this.vo.addQuantity)
            {
                num = 1;
            }
            this.vo.num -= num;
            if (this.vo.num < 0)
            {
                this.vo.num = 0;
            }
            this.UpdateCost();
        }

        private void UpdateCost()
        {
            this.lab_num.text = this.vo.num.ToString();
            // The total is num times the unit price, e.g. 3 × 40 = 120, and it is written back
            // into vo so the buy callback receives it.
            this.vo.priceTotal = this.vo.num * this.vo.price;
            this.lab_value.text = this.vo.priceTotal.ToString();
            uint moneyByType = MeVo.instance.GetMoneyByType(this.vo.priceType);
            // Red marks a total the player cannot afford; buying is not blocked here.
            if (moneyByType < this.vo.priceTotal)
            {
                this.lab_value.color = ColorConst.red;
            }
            else
            {
                this.lab_value.color = ColorConst.WHITE_COLOR;
            }
        }

        private void OnBuyClick(UnityEngine.GameObject go)
        {
            this.OnBuyFunc(this.vo);
            base.CloseView();
        }
    }
}
