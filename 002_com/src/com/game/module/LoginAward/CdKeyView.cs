/*
 * Dialog for redeeming a gift code. The confirm button opens the waiting view and sends the typed
 * code through LoginAwardMode. When the mode raises its success code, the input is cleared and
 * every received item is queued into the new items popup, which is then titled and completed.
 */
using System.Collections.Generic;
using Com.Game;
using Com.Game.Module.Waiting;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.data;

using UnityEngine;
using com.game.module.test;
using com.game.module.hud;
using com.game.manager;
using com.game.vo;

namespace com.game.module.LoginAward
{
	public class CdKeyView : BaseView<CdKeyView>
	{
		UIInput inputLabel;
		Button btn_receive = null;
		Button btn_cancel = null;
		Button btn_close = null;
		
		public override ViewLayer layerType {
			get { 
			return	ViewLayer.NoneLayer;
			}
		}
		protected override void Init ()
		{
			initView ();
			initClick ();
		}
		public override void Destroy ()
		{
			// The base teardown runs first, then the widget references are dropped.
			base.Destroy ();
			inputLabel = null;
			btn_receive = null;
		}

		private void initView ()
		{
			inputLabel = NGUITools.FindInChild<UIInput> (gameObject, "inp_cdkey");
			btn_receive = NGUITools.FindInChild<Button> (gameObject, "btn_queding");
			
			inputLabel.defaultText=LanguageManager.GetWord("CdKeyView_100");
			inputLabel.characterLimit = 100;//字符上限
		}

		private void initClick ()
		{
			btn_receive.onClick = getCodeReceiveOnClick;

		}

		public override void RegisterUpdateHandler ()
		{
			LoginAwardMode.Instance.dataUpdated += updateGetCodeHandler;
		}
		
		public override void CancelUpdateHandler ()
		{
			LoginAwardMode.Instance.dataUpdated -= updateGetCodeHandler;
		}

		//rece code
		private void updateGetCodeHandler(object sender, int code)
		{
			if(sender != LoginAwardMode.Instance)
				return;
			
			if(code==LoginAwardMode.Instance.UPDATE_CODE_SUCCESS){
				inputLabel.value =string.Empty;

				List<PCustomDataType.PKeyValue> goodsTotal= LoginAwardMode.Instance.MediaGiftGoodsList;
				foreach (PCustomDataType.PKeyValue pa in goodsTotal)
				{
					CommonNewItemsAlertView.Instance.addOneGoods(pa.key,pa.val);
				}
				CommonNewItemsAlertView.Instance.setTitle(LanguageManager.GetWord("CdKeyView_200"));
				CommonNewItemsAlertView.Instance.addComplete();
			}

		}

		//领取cd key 
		private void getCodeReceiveOnClick (GameObject go)
		{
			// An empty input sends nothing. Otherwise the same text goes both to
			// ApplyActivationCode and to the SDK manager's SDKUploadScore call.
			if(inputLabel.value == string.Empty)
				return;

			WaitingView.Instance.OpenView();
            LoginAwardMode.Instance.ApplyActivationCode(1,inputLabel.value);

			Main.MySDKManager.SDKUploadScore(inputLabel.value, "");
		}

		//关闭按钮
		public void onCloseClick (GameObject go)
		{
			CloseView ();
		}

	}
}
