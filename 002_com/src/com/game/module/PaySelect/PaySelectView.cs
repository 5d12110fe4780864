/*
 * Payment channel picker. OpenView(callback) stores the callback and opens the view. Each channel
 * button closes the view, writes its channel string to PayView.PayChannel, then invokes the stored
 * callback, so the callback can read the chosen channel.
 */
using com.game.module.test;
using com.game.consts;
using com.game.start;
using com.game.module.Mall;
using com.game.Public.Message;
using com.game.manager;

namespace com.game.module.PaySelect
{ 
    public class PaySelectView : BaseView<PaySelectView>
    {
        public override string url { get { return "UI/Pay/PaySelectView.assetbundle"; } }

        public override bool isDestroy { get { return true; } }

        public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }

        public override void CloseView()
        {
            base.CloseView();
        }
        private Button GooglePayBtn;
        private Button MolPayBtn;
        private Button OneTwoPayBtn;
        private Button TrueMoneyPayBtn;
        private Button SmsPayBtn;

        /// <summary>
        /// Public and kept between openings; the base OpenView without arguments reuses whatever
        /// was stored last.
        /// </summary>
        public EventDelegate.Callback SelectCallback;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (go) =>
            {
                CloseView();
            };

            GooglePayBtn = this.FindInChild<Button>("GooglePayBtn");
            // The prefab child names differ from the field names: this button is found as
            // "MobPayBtn", and the next three as "12Call", "truemoney" and "sms".
            MolPayBtn = this.FindInChild<Button>("MobPayBtn");
            OneTwoPayBtn = this.FindInChild<Button>("12Call");
            TrueMoneyPayBtn = this.FindInChild<Button>("truemoney");
            SmsPayBtn = this.FindInChild<Button>("sms");;
            GooglePayBtn.onClick = OnGooglePayBtnClick;
            MolPayBtn.onClick = OnMolPayBtnClick;
            OneTwoPayBtn.onClick = OneTwoPayBtnClick;
            TrueMoneyPayBtn.onClick = TrueMoneyPayBtnClick;
            SmsPayBtn.onClick = SmsPayBtnClick;

            // The first button is hidden for the two SDK type constants checked here and shown for
            // every other SDK type.
            if (AppStart.SDKType == GameConst.SDK_TCL_ENG || AppStart.SDKType == GameConst.SDK_APUS_ENG)
            {
                GooglePayBtn.SetActive(false);
            }
            else
            {
                GooglePayBtn.SetActive(true);
            }
        }

        private void OnGooglePayBtnClick(UnityEngine.GameObject go)
        {
            // Closes first, then sets the channel, then calls back; the other four handlers keep
            // the same order with their own channel strings.
            CloseView();
            Singleton<PayView>.Instance.PayChannel = "google";
            if (null != SelectCallback)
            {
                SelectCallback();
            }
        }

        public void OpenView(EventDelegate.Callback callback)
        {
            SelectCallback = callback;
            // The callback must be stored before opening, because any button click after this uses
            // it.
            base.OpenView();
        }

        private void OnMolPayBtnClick(UnityEngine.GameObject go)
        {
            CloseView();
            Singleton<PayView>.Instance.PayChannel = "mol";
            if (null != SelectCallback)
            {
                SelectCallback();
            }
        }

        private void OneTwoPayBtnClick(UnityEngine.GameObject go)
        {
            CloseView();
            Singleton<PayView>.Instance.PayChannel = "12Call";
            if (null != SelectCallback)
            {
                SelectCallback();
            }
        }
        private void TrueMoneyPayBtnClick(UnityEngine.GameObject go)
        {
            CloseView();
            Singleton<PayView>.Instance.PayChannel = "trueMoney";
            if (null != SelectCallback)
            {
                SelectCallback();
            }
        }

        private void SmsPayBtnClick(UnityEngine.GameObject go)
        {
            CloseView();
            Singleton<PayView>.Instance.PayChannel = "SMS";
            if (null != SelectCallback)
            {
                SelectCallback();
            }
        }
    }
}
