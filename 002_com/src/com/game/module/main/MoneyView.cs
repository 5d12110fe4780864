/*
 * Shows the player's gold, stamina and premium currency in a top-layer bar and keeps the numbers
 * current. OpenView(panel) stores a panel, scales it to the screen and then opens the view. Once
 * the view is open, HandleAfterOpenView fills the labels and moves the bar onto MainTopLeftView's
 * money anchor. While the update handler is registered, RoleMode's dataUpdated event refreshes
 * stamina or wealth. The two add buttons open the gold box view or the buy-stamina tips.
 */
using com.game.manager;
using com.game.module.test;
using com.game.sound;
using com.game.vo;
using com.game;
using Com.Game.Module.Role;
using Com.Game.Module.GoldBox;
using UnityEngine;

namespace com.game.module.main {
    public class MoneyView : BaseView<MoneyView> {
        private Button _btnAddJinbi;
        private Button _btnAddTili;

        private UILabel _labJinbi;
        private UILabel _labTili;
        private UILabel _labLingshi;

        private bool isOpen = false;
        private GameObject panel;


        public MoneyView() {
        }

        public override string url {
            get { return "UI/Main/MoneyView.assetbundle"; }
        }

        public override ViewLayer layerType {
            get { return ViewLayer.TopLayer; }
        }

        public override bool waiting {
            get { return false; }
        }

        protected override void Init() {
            // The two buttons share the child name "btn_add" and the three labels share "value";
            // only the parent node tells them apart.
            this._btnAddJinbi = FindInChild<Button>("huangjin/btn_add");
            this._btnAddTili = FindInChild<Button>("tili/btn_add");

            this._labJinbi = FindInChild<UILabel>("huangjin/value");
            this._labTili = FindInChild<UILabel>("tili/value");
            this._labLingshi = FindInChild<UILabel>("lingshi/value");

            this._btnAddJinbi.onClick = this.GoldBoxBtnClick;
            this._btnAddTili.onClick = this.AddVigourBtnClick;
        }

        /// <summary>
        /// The panel is stored before Adaptive runs, because Adaptive does nothing while panel is
        /// null.
        /// </summary>
        public void OpenView(GameObject panel) {
            isOpen = true;
            this.panel = panel;
            Adaptive();
            this.OpenView();
        }

        public override void CloseView() {
            isOpen = false;
            this.panel = null;
            base.CloseView();
        }

        public override void RegisterUpdateHandler() {
            Singleton<RoleMode>.Instance.dataUpdated += updateDataHandler;
        }

        public override void CancelUpdateHandler() {
            Singleton<RoleMode>.Instance.dataUpdated -= updateDataHandler;
        }

        protected override void HandleAfterOpenView() {
            base.HandleAfterOpenView();
            updateVigour();
            updateWealth();
            gameObject.transform.position = Singleton<MainTopLeftView>.Instance.moneyObj.transform.position;
        }

        /// <summary>
        /// Scales the panel down when the screen height, scaled to a width of 960, is under 575. At
        /// 1920x1080, h = 960*1080/1920 = 540, so the scale is (540-35)/540 ≈ 0.935 and y becomes
        /// -(540-540+35)/2 = -17.5. At 1024x768, h = 720 gives a ratio above 1, which is capped, so
        /// the scale stays 1 and y is left unchanged.
        /// </summary>
        private void Adaptive() {
            if (panel != null) {
                float h = 960 * Screen.height / Screen.width;
                float mulriple = (h - 35) / 540f;
                mulriple = Mathf.Min(mulriple, 1.0f);
                panel.transform.localScale = new Vector3(mulriple, mulriple, mulriple);
                Vector3 tmp = panel.transform.localPosition;
                if (mulriple < 1.0f) {
                    tmp.y = -(540 - h + 35) / 2f;
                }
                panel.transform.localPosition = tmp;
            }
        }

        public void SetLayer(int layer) {
            if (gameObject != null) {
                NGUITools.SetLayer(gameObject, layer);
            }
        }

        /// <summary>
        /// Code 1 counts only when RoleMode itself is the sender, while the fortune code is
        /// accepted from any sender.
        /// </summary>
        private void updateDataHandler(object sender, int code) {
            if (sender == Singleton<RoleMode>.Instance && code == 1) {
                updateVigour();
            }
            else if (Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code) {
                updateWealth();
            }
        }

        private void updateVigour() {
            _labTili.text = MeVo.instance.vigour + "/" + MeVo.instance.vigourFull;
        }

        private void updateWealth() {
            // From one million gold upward the label shows DiamStr instead of the raw number.
            if (MeVo.instance.gold >= 1000000) {
                _labJinbi.text = MeVo.instance.DiamStr;
            }
            else {
                _labJinbi.text = MeVo.instance.gold.ToString();
            }

            _labLingshi.text = MeVo.instance.diamond.ToString();
        }

        private void GoldBoxBtnClick(GameObject go) {
            Singleton<GoldBoxView>.Instance.OpenView();
        }

        public void AddVigourBtnClick(GameObject go) {
            Singleton<RoleControl>.Instance.OpenBuyVigourTips(RoleMode.BuyVigourFrom.DEFAULT);
        }
    }
}
