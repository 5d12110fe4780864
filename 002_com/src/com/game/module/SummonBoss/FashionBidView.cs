/*
 * Runs the bid popup for a summoned boss auction. OpenView caches the boss and resets the extra
 * amount to 1, and the buttons and text input then change that amount. UpdatePrice shows the
 * current auction price, the extra and their sum. Confirming sends the summed price through
 * SummonBossMode and opens a waiting view that the auction reply closes. The popup starts hidden,
 * and OpenView must run before UpdatePrice, which reads pBoss.
 */
namespace Com.Game.Module.SummonBoss{
	using Com.Game.Module.Waiting;
	using com.game.module.test;
	using com.game.data;
	using com.game.manager;
	using com.game.Public.Confirm;
	using com.game.utils;
	using Proto;
	using UnityEngine;


	public class FashionBidView
	{
		private GameObject gameObject;
        private UIInput inpAdd;
        private UILabel labLow;
        private UILabel labNeed;
        private Button btnLow;
        private Button btnAdd;
        private Button btnBid;
        private Button btnClose;

		private PCustomDataType.PSummonBoss pBoss;					// 竞拍时缓存boss数据
		private int addFixPrice = 50;								// 每次固定增加的价格
		private int curAddPrice = 1;								// 当前额外增加的价格
		
		public FashionBidView(GameObject obj){
			gameObject 	= obj;
			inpAdd		= NGUITools.FindInChild<UIInput>(gameObject,"window/num");
			labLow		= NGUITools.FindInChild<UILabel>(gameObject,"window/price/low_value");
			labNeed		= NGUITools.FindInChild<UILabel>(gameObject,"window/price/need_value");
			btnLow		= NGUITools.FindInChild<Button>(gameObject,"window/btn_low");
			btnAdd		= NGUITools.FindInChild<Button>(gameObject,"window/btn_addfix");
			btnBid		= NGUITools.FindInChild<Button>(gameObject,"window/btn_sure");
			btnClose	= NGUITools.FindInChild<Button>(gameObject,"window/btn_close");
			
			btnClose.onClick 		= onCloseClick; 
			btnBid.onClick			= onBidClick;
			btnLow.onClick			= onLowClick;
			btnAdd.onClick			= onAddClick;
			
			// The add button's step comes from the first diam entry of price config 4002; if that
			// list is empty the default of 50 stays.
			SysPriceVo priceData = BaseDataMgr.instance.GetDataById<SysPriceVo>(4002);
			int[] priceList = StringUtils.GetArrayStringToInt(priceData.diam);
			if(priceList.Length > 0)
				addFixPrice = priceList[0];
			
			btnAdd.label.text = "+"+addFixPrice;
			
			EventDelegate.Add(inpAdd.onChange,PriceInputChange);
			
			gameObject.SetActive(false);
		}
		
        public void OpenView(PCustomDataType.PSummonBoss plBoss){
			pBoss 		= plBoss;
			curAddPrice	= 1;
			gameObject.SetActive(true);
			
			UpdatePrice();
		}
		
		
		
		public bool IsOpen(){
			return gameObject != null && gameObject.activeSelf;
		}
		
		private void PriceInputChange(){
			int price = 0;
			// Text that is not an integer, or is below 1, is replaced by the last valid extra, so
			// curAddPrice stays at least 1.
			if(int.TryParse(inpAdd.text,out price) == false || price < 1){
				inpAdd.text	= curAddPrice.ToString();
				return;
			}
			curAddPrice		= price;
			UpdatePrice();
		}
		
		private void onCloseClick(GameObject go){
			CloseView();
		}
		
		private void onBidClick(GameObject go){
			ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("FashionBidView_100"),"OK",
				delegate()
				{
					// Example: an auctionPrice of 300 with an extra of 51 sends a bid of 351.
					Singleton<SummonBossMode>.Instance.DoAuctionBoss(pBoss.seqId,pBoss.auctionPrice + (uint)curAddPrice);
					Singleton<WaitingView>.Instance.DelayOpenView(btnBid);
				},LanguageManager.GetWord("FashionBidView_200"),null,LanguageManager.GetWord("FashionBidView_300"));
		}
		
		private void onLowClick(GameObject go){
			curAddPrice		= 1;
			UpdatePrice();
		}
		
		private void onAddClick(GameObject go){
			// Example: with a step of 50, pressing add from the reset value 1 gives 51, and the
			// needed total becomes auctionPrice + 51.
			curAddPrice		+= addFixPrice;
			UpdatePrice();
		}
		
		public void UpdatePrice(){
			labLow.text		= pBoss.auctionPrice.ToString();
			inpAdd.text		= curAddPrice.ToString();
			labNeed.text	= (pBoss.auctionPrice + curAddPrice).ToString();
		}
		
		public void CloseView(){
			if(gameObject != null){
				gameObject.SetActive(false);
			}
		}
	}
	
}
