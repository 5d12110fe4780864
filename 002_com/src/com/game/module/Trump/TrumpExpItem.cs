/*
 * Levels up one trump (法宝) row in the upgrade window by feeding it the material that TrumpExpView
 * has selected. A tap or a hold on the row's button calls TrumpExpView.UseExp, which checks and
 * deducts stock and then calls back into CheckUseExp. CheckUseExp picks how many items this step
 * uses, and UseExpItem adds their experience to the shared TrumpVo, moving up levels but never
 * past the player's level. While the finger stays down and the list has not scrolled, TryUseExp
 * and UseExpItem keep scheduling each other with vp_Timer, so one hold feeds items one step after
 * another. expUseFinished resets the counters and unlocks the list's scrolling.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using com.game.manager;
using com.game.consts;
using com.game.Public.Message;
using com.game.Public.UICommon;
using Com.Game.Module.Manager;

namespace Com.Game.Module.Trump
{
	class TrumpExpItem 
	{
		/// <summary>
		/// Hold time in seconds at which the next one-item increase happens once the hold passes 9
		/// seconds. Each press resets it to 9, and each increase moves it on by 1.5.
		/// </summary>
		private float addNum=9;//增加数量值
		/// <summary>
		/// When false, CheckUseExp uses one item per step whatever the hold time. TrumpExpView sets
		/// it false once local stock falls below the amount used in the last step.
		/// </summary>
		public bool useNumber=true;

		public GameObject trumpExpGameObejct;
		TrumpVo trumpInfo;
		GameObject trumpObj;
		public Button btnFabao;
		UILabel labNum;//主法宝名字 数量 等级
		UILabel labName;//主法宝名字 数量 等级
		UILabel labLevel;//主法宝名字 数量 等级
		UISprite fiveIcon;//法宝类型标记
		List<UISprite> starIcons;//法宝星级图标
		UISlider sldExp;//法宝当前等级的经验
		UILabel labLevelUp;

		/// <summary>
		/// number is the count of items used per step, capped at the bag count; num is the running
		/// total shown as "×num" until expUseFinished resets both.
		/// </summary>
		public int number=1;
		int num=0;
		bool isPress = false;
		/// <summary>
		/// Experience of one item while a step is running. A nonzero value stops a press or click
		/// from starting another step, and it is cleared when the step ends.
		/// </summary>
		int totalExp = 0;
		Vector3 lastScrollViewPosition;
		public float StartTime;
		int hadAdd =0;

		public void Init(GameObject obj)
		{
			trumpExpGameObejct = obj;
			this.initView();
		}
		
		private void initView()
		{
			trumpObj = NGUITools.FindChild(trumpExpGameObejct,"head");
			btnFabao = NGUITools.FindInChild<Button>(trumpExpGameObejct,"");
	        fiveIcon = NGUITools.FindInChild<UISprite>(trumpExpGameObejct,"trumptype/icon");
			starIcons = new List<UISprite>();
			for(int i=1;i<=7;i++)
			{
				UISprite star = NGUITools.FindInChild<UISprite>(trumpExpGameObejct,"stars/"+i);
				starIcons.Add(star);
			}
			labName = NGUITools.FindInChild<UILabel>(trumpExpGameObejct,"name");
			labNum = NGUITools.FindInChild<UILabel>(trumpExpGameObejct,"num");
			labLevel = NGUITools.FindInChild<UILabel>(trumpExpGameObejct,"level/label");
			sldExp = NGUITools.FindInChild<UISlider>(trumpExpGameObejct,"exp");

			// A click uses items once at once; a press starts the delayed repeat through
			// TryUseExp.
			btnFabao.onPress += this.FabaoOnPress;
			btnFabao.onClick+=this.FabaoOnClick;
		}

		/// <summary>
		/// 按压法宝按钮
		/// </summary>
		/// <param name="go"></param>
		/// <param name="press"></param>
		private void FabaoOnPress(GameObject go,bool press)
		{
			StartTime = Time.time;
			addNum = 9;
			isPress = press;
			if(isPress && totalExp==0)
			{
				lastScrollViewPosition = Singleton<TrumpExpView>.Instance.trumpScrollView.gameObject.transform.localPosition;
				// The 0.3 second wait lets TryUseExp tell a hold apart from the start of a scroll
				// drag.
				vp_Timer.In(0.3f,this.TryUseExp);
			}
		}
		private void FabaoOnClick(GameObject go)
		{
			if(totalExp==0)
			{
				Singleton<TrumpExpView>.Instance.UseExp(this,trumpInfo);
			}
		}


		private void TryUseExp()
		{
			if (Singleton<TrumpExpView>.Instance.trumpScrollView == null || Singleton<TrumpExpView>.Instance.trumpScrollView.gameObject == null)
				return;
			// Vertical drift of the trump list since the press; 5 units or more counts as a
			// scroll, and the repeat stops.
			float scrollValue = Mathf.Abs(Singleton<TrumpExpView>.Instance.trumpScrollView.gameObject.transform.localPosition.y-lastScrollViewPosition.y);
			if(isPress && scrollValue<5 && totalExp==0)
			{
				Singleton<TrumpExpView>.Instance.UseExp(this,trumpInfo);
			}else
			{
				expUseFinished();
			}
		}
		public int CheckUseExp(int addValue,uint bagCount)
		{
			int maxExpOfTrumpEqualPlayerLv = TrumpLogic.GetMaxExp(trumpInfo.pTrump.level);
			// At the player's level the trump may not reach that level's cap, so the step is
			// refused and 0 is returned, which makes the caller deduct nothing.
			if(trumpInfo.pTrump.level==MeVo.instance.Level && trumpInfo.pTrump.exp + addValue >=maxExpOfTrumpEqualPlayerLv)
			{
				MessageManager.Show (LanguageManager.GetWord("TrumpExpItem_100"));
				NGUITools.SetActive(labNum.gameObject,false);
				return 0;
			}
			totalExp = addValue;

			// Hold ramp with useNumber on: under 2 s the count is unchanged, from 2 to 4.5 s it is
			// 2, and from 4.5 to 9 s it is 4. After 9 s it rises by one each time the hold reaches
			// addNum, so at 9.0 s it goes 4→5 and addNum becomes 10.5.
			if(Time.time-StartTime>4.5f*2)
			{
				if(useNumber)
				{
					if(Time.time-StartTime>=addNum)
					{
						number=number+1;
						addNum=addNum+1.5f;
					}
				}else
				{
					number=1;
				}
			}else if(Time.time-StartTime>4.5f)
			{
				if(useNumber)
				{
					number=4;
				}else
				{
					number=1;
				}
			}else if(Time.time-StartTime>1f*2)
			{
				if(useNumber)
				{
					number=2;
				}else
				{
					number=1;
				}
			}

			//每次点击时重置 避免点击时候数值改变
			number = Mathf.Min((int)bagCount,number);
			num=num+number;
			labNum.text="×"+num;
			NGUITools.SetActive(labNum.gameObject,true);

			hadAdd=0;
			if(UseExpItem())
			{
				return number;
			}
			return 0;
		}
		
		public bool UseExpItem()
		{
			Singleton<TrumpExpView>.Instance.disableTrumpScroll(true);
			int maxExpOfTrump = TrumpLogic.GetMaxExp(trumpInfo.pTrump.level);
			// Total experience for this step is one item's value times the item count, e.g. 50 × 4
			// = 200.
			int addNumber = totalExp*number;

			if(trumpInfo.pTrump.exp+addNumber >= maxExpOfTrump)
			{
				if(trumpInfo.pTrump.level>= MeVo.instance.Level)
				{
					MessageManager.Show (LanguageManager.GetWord("TrumpExpItem_200"));
					expUseFinished();
					return false;
				}else
				{
					// Getting past the current level's cap while below the player's level rolls
					// the extra over into later levels through getTrumpInfoAfterAdd.
					getTrumpInfoAfterAdd(trumpInfo.pTrump,addNumber,out trumpInfo.pTrump.exp,out trumpInfo.pTrump.level);
					ShowLevelUpEffect();
				}
			}else
			{
				trumpInfo.pTrump.exp = (uint)(trumpInfo.pTrump.exp+addNumber);
			}

			hadAdd = hadAdd+addNumber;
			
			// With number at least 1, the first pass already reaches totalExp and the else branch
			// ends the step.
			if(hadAdd<totalExp)
			{
				vp_Timer.In(0.03f,delegate() {
					//等待Ui上接口加载完
					this.UseExpItem();
				});
			}else
			{
				totalExp = 0;
				// Still held, so go back to TryUseExp, which checks scroll drift again and asks
				// the view for the next step.
				if(isPress)
				{
					//连续点击着
					vp_Timer.In(0.03f,this.TryUseExp);
				}else
				{
					vp_Timer.In(0.1f,delegate() {
						//等待Ui上接口加载完
						expUseFinished();
					});
				}
			}
			
			ShowExpInfo();
			return true;
		}
		/// <summary>
		/// 展示法宝升级特效
		/// </summary>
		public void ShowLevelUpEffect()
		{

		}
		public void expUseFinished()
		{
			// Counters are reset only when the view was built, but scrolling is unlocked in either
			// case.
			if(labNum!=null)
			{
				NGUITools.SetActive(labNum.gameObject,false);
				num=0;
				number=1;
				totalExp = 0;
			}
			Singleton<TrumpExpView>.Instance.disableTrumpScroll(false);
		}
		public void SetTrumpInfo(TrumpVo info)
		{
			trumpInfo = info;
			num=0;
			//法宝头像
			Singleton<ItemManager>.Instance.InitItemByUId(trumpObj,TrumpVo.long2int(trumpInfo.Id),ItemType.Trump);
			NGUITools.SetActive(labNum.gameObject,false);
			labName.text = TrumpLogic.GetGradeDes(trumpInfo.pTrump.quality,trumpInfo.Name,true); 
			fiveIcon.spriteName = UIUtils.GetFiveImageName(trumpInfo.SysTrump.title);
			for(int i=0;i<starIcons.Count;i++)
			{
				// The first star icons, as many as the star value, are shown and the rest are
				// hidden.
				NGUITools.SetActive(starIcons[i].gameObject,i<trumpInfo.pTrump.star);
			}
			Singleton<ItemManager>.Instance.InitItem(this.btnFabao.gameObject,info.SysTrump.id,ItemType.Trump);
			
			ShowExpInfo();
			trumpExpGameObejct.SetActive(true);
		}

		public void ShowExpInfo()
		{
			int maxExpOfTrump = TrumpLogic.GetMaxExp(trumpInfo.pTrump.level);
			// Fill fraction is exp over the current level's cap, e.g. 30/100 gives 0.3.
			sldExp.value = (float)trumpInfo.pTrump.exp/maxExpOfTrump;
			labLevel.text = "LV:"+trumpInfo.pTrump.level;
		}
		
		private void getTrumpInfoAfterAdd(PCustomDataType.PTrump ptrump,int expAdd,out uint expOut,out ushort lvOut)
		{
			int max=0;
			expOut = ptrump.exp;
			lvOut = ptrump.level;
			max=TrumpLogic.GetMaxExp (lvOut);
			// Moves up levels until the added experience runs out. Example: level 3 with exp 80,
			// caps 100 and 200 for levels 3 and 4, adding 250 gives level 4 with 230 left, then
			// level 5 with 30 left, then exp 30 at level 5 if that level's cap is over 30.
			while(expAdd>0 && max!=0)
			{
				max = TrumpLogic.GetMaxExp(lvOut);
				if((long)expOut+expAdd >= max)
				{
					expAdd = expAdd - (max-(int)expOut);
					expOut =0;
					lvOut = (ushort)(lvOut+1);
				}else
				{
					expOut = expOut + (uint)expAdd;
					expAdd =0;
				}
			}
			// A trump may not pass the player's level; if it would, it stays at that level with
			// exp set to the full cap.
			if(lvOut>MeVo.instance.Level)
			{
				lvOut = (ushort)MeVo.instance.Level;
				expOut = (uint)TrumpLogic.GetMaxExp(lvOut);
			}
		}
	}
}
