/*
 * A top-layer waiting view with two modes. OpenView (type 1) shows two rings that Update spins in
 * opposite directions, and it closes after 10 seconds. OpenView2 (type 2) hides the rings: the
 * first mask tap shows the tips label, and the next tap runs the callback once. DelayOpenView
 * disables a button and opens the spinner only if no CloseView has cleared bReceiving within 0.5
 * s. CloseView re-enables that button and resets the flag.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;
namespace Com.Game.Module.Waiting
{
    public class WaitingView : BaseView<WaitingView>
    {
        public override string url
        {
            get { return "UI/Waiting/WaitingView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }
        protected override bool FirstOpen
        {
            get { return true; }
        }
        public AssetBundleLoader loadProcess;

        private UnityEngine.GameObject nei;
        private UnityEngine.GameObject wai;
        private UILabel tips;
        private bool _bAutoClose = true;
        private int openType = 1;
    	protected override void Init()
	    {
		    nei = FindChild("Waiting_nei");
		    wai = FindChild("Waiting_wai");
		    tips = FindInChild<UILabel>("tips");
            tips.gameObject.SetActive(false);
            UIWidgetContainer mask = FindInChild<UIWidgetContainer>("mask");
            mask.onClick = onMaskClick;
            _currentRotation = 0;
	    }

        private void onMaskClick(GameObject temp) {
            if (openType == 2) {
                if(!tips.gameObject.activeSelf) {
                    tips.gameObject.SetActive(true);
                }else {
                    if(callback != null) {
                        callback();
                        // The callback is cleared after it runs, so it fires at most once per
                        // OpenView2.
                        callback = null;
                    }
                }
            }
        }
	    private float _currentRotation = 0;
        private float lastOpenTime = 0;
        public bool bReceiving = false;

	    public override void Update()
	    {
	        // In type 2 the rings are hidden, so this early return also skips the 10-second auto
	        // close.
	        if (!nei.activeInHierarchy) { return; }

            // Adds 5 degrees per frame, so the spin rate depends on the frame rate.
            _currentRotation += 5;
            Quaternion q0 = Quaternion.AngleAxis(_currentRotation, Vector3.forward);
            Quaternion q2 = Quaternion.AngleAxis(_currentRotation, Vector3.back);
	        nei.transform.rotation = q0;
	        wai.transform.rotation = q2;
            if (_bAutoClose) 
            {
                if(Time.time - lastOpenTime > 10) {
                    CloseView();
                }
            }
	    }

        public delegate void ClickCallback();
        private ClickCallback callback;
        public void OpenView2(ClickCallback _callback) {
            openType = 2;
            callback = _callback;
            base.OpenView();
        }
        public void OpenView() {
            openType = 1;
            base.OpenView();
        }
        
        public Button curButton;

        public void DelayOpenView(Button button) {
            // The earlier button is re-enabled first, so at most one button is held disabled by
            // this view.
            if (curButton != null) {
                NGUITools.SetButtonEnabled(curButton, true);
            }
            curButton = button;
            bReceiving = true;
            NGUITools.SetButtonEnabled(curButton, false);
            // If CloseView runs before the 0.5 s delay ends, bReceiving is already false and the
            // spinner never appears.
            vp_Timer.In(0.5f, CheckWaitingShow);
        }

        private void CheckWaitingShow() {
            if (bReceiving) {
                OpenView();
            }
        }
        public override void CloseView() {
            base.CloseView();
            bReceiving = false;
            vp_Timer.CancelAll("CheckWaitingShow");
            if (curButton != null) {
                NGUITools.SetButtonEnabled(curButton, true);
                curButton = null;
            }
        }
        protected override void HandleAfterOpenView()
        {
            if (openType == 2) {
                nei.SetActive(false);
                wai.SetActive(false);
                tips.gameObject.SetActive(false);
            }else {
                nei.SetActive(true);
                wai.SetActive(true);
                tips.gameObject.SetActive(false);
            }
		    // Update measures its 10-second auto close from this time.
		    lastOpenTime = Time.time;
        }
        protected override void HandleBeforeCloseView()
        {
        }
    }

}
