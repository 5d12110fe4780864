/*
 * Drives a purchase popup for one limited mall goods, built on the GameObject passed to the
 * constructor. OpenView fills the labels and item icon from the goods and resets the quantity to
 * 1. The quantity buttons change BuyNum, whose setter clamps it and updates the total cost, and
 * the buy button closes the popup and sends the purchase through MallMode. For fashion goods, a
 * preview button slides the window with a TweenPosition and shows a role model wearing the goods.
 * The model is created on the first preview and disposed whenever the popup closes.
 */
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.consts;
using com.game.manager;
using com.game.utils;
using com.game.vo;
using CustomDataType = PCustomDataType;
using com.game.data;
using UnityEngine;
namespace com.game.module.Mall
{
	public class MallPuyView
	{
		private GameObject gameObject;
		private GameObject rolePreViewGo;

		private ItemContainer item;
		
		private UILabel labName;
		private UILabel labHav;
		private UILabel labDesc;
		private UILabel labPrice;
		private UILabel labNeed;
		private UILabel labInput;
		
		private UISprite spPrice;
		private UISprite spNeed;
		
		public Button btnBuy;
		public Button btnPreView;
		public Button btnClose;
		
		private Com.Game.Module.Role.RoleDisplay RoleModel;
		private SpinWithMouse modelSpin;
		
		/// <summary>
		/// Quantity backing field, read and written through BuyNum.
		/// </summary>
		private int _buyNum;
		private bool isFashion;
		private TweenPosition tweenPosition;
		
		public EventDelegate.Callback guideCallback;
		
		public MallPuyView(GameObject obj)
		{
            this.gameObject = obj;
			this.gameObject.SetActive(false);
			tweenPosition = NGUITools.FindInChild<TweenPosition>(this.gameObject, "window");
			EventDelegate.Add(tweenPosition.OnEnd,onTweenFinised);
			
			rolePreViewGo = NGUITools.FindChild(gameObject, "window/modelpreview");
			rolePreViewGo.SetActive(false);
			modelSpin = NGUITools.FindInChild<SpinWithMouse>(rolePreViewGo, "rolebackgroundl");

			item = NGUITools.FindChild(this.gameObject, "window/item").AddComponent<ItemContainer>().initContainer();
			labName = NGUITools.FindInChild<UILabel>(this.gameObject, "window/name");
			labHav = NGUITools.FindInChild<UILabel>(this.gameObject, "window/hav");
			labDesc = NGUITools.FindInChild<UILabel>(this.gameObject, "window/desc");
			labPrice = NGUITools.FindInChild<UILabel>(this.gameObject, "window/price/value");
			labNeed = NGUITools.FindInChild<UILabel>(this.gameObject, "window/need/value");
			spPrice = NGUITools.FindInChild<UISprite>(this.gameObject, "window/price/icon");
			spNeed = NGUITools.FindInChild<UISprite>(this.gameObject, "window/need/icon");
			labInput = NGUITools.FindInChild<UILabel>(this.gameObject, "window/num/input");

			btnBuy = NGUITools.FindInChild<Button>(this.gameObject, "window/btn_buy");
			btnPreView = NGUITools.FindInChild<Button>(this.gameObject, "window/btn_preview");
			btnClose = NGUITools.FindInChild<Button>(this.gameObject, "window/btn_close");
			
			btnPreView.SetActive(false);
			
			NGUITools.FindInChild<Button>(this.gameObject, "window/num/btn_a").onClick = ReductionNum;
			NGUITools.FindInChild<Button>(this.gameObject, "window/num/btn_d").onClick = AddNum;
			NGUITools.FindInChild<Button>(this.gameObject, "window/num/btn_m").onClick = RideNum;
			btnBuy.onClick = onBuyClick;
			btnPreView.onClick = onPreViewClick;
			btnClose.onClick = onCloseClick;
		}
		
		private int BuyNum {
			get{return _buyNum;}
			// Values below 1 become 1. When sum is 0 or uint.MaxValue there is no upper limit and
			// the label shows the number alone; otherwise the number is capped at count and shown
			// as "n/count". Example: count 3 and quantity 1, then +10 gives 11, capped to 3, label
			// "3/3", cost 3 × price.
			set{
				_buyNum = value;
				if(_buyNum <= 0) _buyNum = 1;
				if(plGoods.sum == 0 || plGoods.sum == uint.MaxValue)
				{
                    labInput.text = _buyNum.ToString() ;
				}
				else
				{
					if(_buyNum > (int)plGoods.count) _buyNum = (int)plGoods.count;
                    labInput.text = _buyNum + "/" + plGoods.count;
				}
				labNeed.text =  (_buyNum * plGoods.price).ToString();
			}
		}
		
		private CustomDataType.PLimitGoods plGoods;
		/// <summary>
		/// Passed as the page argument of ApplyBuyGoods.
		/// </summary>
		private byte openType = 1;
		public void OpenView(CustomDataType.PLimitGoods plGoods, byte openType)
		{
			// The window returns to its start position, so the popup always opens in its
			// non-preview layout.
			tweenPosition.ResetToBeginning();
			tweenPosition.transform.localPosition = tweenPosition.from;
			
            this.openType = openType;
			this.plGoods = plGoods;
			// Set after plGoods because the BuyNum setter reads it.
			BuyNum = 1;
			// Only the first item of the goods is shown, counted in the bag and checked for
			// fashion and preview.
			item.setGoods(plGoods.items[0].key, 0);
			item.setItemCount(plGoods.items[0].val);
			item.updateGoodsSprite();
			
			spPrice.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)plGoods.moneyType);
			spNeed.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)plGoods.moneyType);
			
			labName.text = plGoods.name;
			labPrice.text = plGoods.price.ToString();
            labHav.text = LanguageManager.GetWord("MallPuyView_100") + string.Format("[03cc04]{0}[-]", Singleton<GoodsMode>.Instance.getGoodsCountInBag(plGoods.items[0].key).ToString()) + LanguageManager.GetWord("MallPuyView_200");
            labDesc.text = plGoods.describe;
            isFashion = GoodsConst.isFashion(plGoods.items[0].key);
            btnPreView.SetActive(isFashion);
			// The buy button moves to x 82 when the preview button is shown and sits at 0
			// otherwise.
			btnBuy.transform.localPosition = new Vector3(isFashion?82:0, btnBuy.transform.localPosition.y);
			rolePreViewGo.SetActive(false);
			gameObject.SetActive(true);
			
			// The guide callback runs once after the popup is shown, then is cleared.
			if(null != guideCallback)
			{
				guideCallback();
				guideCallback=null;
			}
				
		}
		
		//减1
		private void AddNum(GameObject obj)
		{
			// Wired to btn_d; the setter keeps the result at 1 or more.
			BuyNum--;
		}
		//加1
		private void ReductionNum(GameObject obj)
		{
			// Wired to btn_a; the setter caps the result at count for limited goods.
			BuyNum++;
		}
		//加10 
		private void RideNum(GameObject obj)
		{
			// Wired to btn_m; e.g. quantity 2 becomes 12 unless capped.
			BuyNum += 10;
		}
		
		private void onBuyClick(GameObject obj)
		{
			// The popup closes before the request is sent; BuyNum still holds the chosen quantity.
			CloseView();
			Singleton<MallMode>.Instance.ApplyBuyGoods(openType, plGoods.id, (uint)BuyNum);
			
		}
		private void onPreViewClick(GameObject go)
		{
			if(!isFashion)return;
			// At the start position the window slides out; at the end position the preview is
			// hidden and the window slides back; while it is moving, neither branch runs.
			if(tweenPosition.transform.localPosition == tweenPosition.from)
			{
				tweenPosition.PlayForward();
			}
			else if(tweenPosition.transform.localPosition == tweenPosition.to)
			{
				rolePreViewGo.SetActive(false);
				tweenPosition.PlayReverse();
			}
			// The model is built once from the player's job, weapon, fashion and wings. The goods
			// replaces the fashion when its equip pos is 8, or the weapon when it is 7. Later
			// clicks only reset its rotation.
			if(RoleModel == null)
			{
				RoleModel = new Com.Game.Module.Role.RoleDisplay();
				uint weaponId = MeVo.instance.WeaponId;
				uint fashionId = MeVo.instance.fashionId;
				uint currGoodsId = plGoods.items[0].key;
				SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(currGoodsId);
				if(vo.pos == 8)
				{
					fashionId = currGoodsId;
				}
				else if(vo.pos == 7)
				{
					weaponId = currGoodsId;
				}
				RoleModel.CreateRole(MeVo.instance.job, weaponId, 0, fashionId, 0, MeVo.instance.WingId ,MeVo.instance.WingStar,LoadRoleCallBack);
			}
			else
			{
				RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
			}
			
		}
		public void LoadRoleCallBack(GameObject go)
		{
			// Stops if the popup object no longer exists when loading finishes.
			if(this.gameObject == null)
			{
				return;
			}
			// Dragging on the background then turns the loaded model.
			modelSpin.target = RoleModel.GoBase.transform;
			modelSpin.speed = 3f;
			SetModelPosition();
		}
		
		public void SetModelPosition()
		{
			// Places the model under the preview object, 104 units down, turned 180 degrees about
			// the up axis and on the TopUI layer.
			if(RoleModel != null && RoleModel.GoBase != null)
			{
				RoleModel.GoBase.transform.parent = rolePreViewGo.transform;
				NGUITools.SetActive(RoleModel.GoBase,true);
				RoleModel.GoBase.transform.localPosition = new Vector3(0,-104,0);
				RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
				NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("TopUI"));
				
				RoleModel.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100,1);//预览时修改武器类型
				RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;//屏蔽碰撞
			}
		}
		
		
		private void onCloseClick(GameObject go)
		{
            // Close clicks are ignored while the window is between its two tween positions.
            if (tweenPosition.transform.localPosition != tweenPosition.from && tweenPosition.transform.localPosition != tweenPosition.to)return;
			CloseView();
		}
		private void CloseView()
		{
			// The model is disposed on every close, so the next preview builds a fresh one.
			DestroyRole();
			gameObject.SetActive(false);
			Singleton<MallShopView>.Instance.openShopViewcallback=null;
		}
		
		private void onTweenFinised()
		{
			// The preview area appears only when the slide ends at the to position.
			if(tweenPosition.transform.localPosition == tweenPosition.to)
			{
				rolePreViewGo.SetActive(true);
				if(RoleModel!=null)
				{
					RoleModel.GoBase.SetActive(true);
				}
			}
			else
			{
				rolePreViewGo.SetActive(false);
			}
			
		}
		
		public void destroy()
		{
			DestroyRole();
		}
		
		private void DestroyRole()
		{
			if(RoleModel != null)
			{
				RoleModel.Dispose();
				RoleModel = null;
			}
		} 
	}
}
