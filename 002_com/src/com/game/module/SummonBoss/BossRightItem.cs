/*
 * Drives one selectable boss entry in a boss guessing panel. InitItemData fills the entry from
 * monster config and the current PRandomBoss bet data, then wires its click. Selected toggles the
 * entry in and out of the shared bet list kept by the BossRandomMode singleton, pushing the guess
 * amount and selection count to BossRandomView. UpdateBetInfo redraws the entry and its row in the
 * left list after bet data changes. InitItemData must run before any click, because it caches the
 * icon and gou objects and installs the click handler.
 */
namespace Com.Game.Module.SummonBoss{
	using System;
	using System.Collections.Generic;
	using Com.Game.Module.Manager;
	using com.game.module.test;
	using com.game.data;
	using com.game.manager;
	using Proto;
	using UnityEngine;
	using com.game.Public.Message;
	using com.game.utils;
	
	public class BossRightItem
	{
		public GameObject item;
		public GameObject gou;
		public GameObject guessNum;
		private UISprite icon;
		public string iconName;
		public string num;
		public string bossName;
		private GameObject[] items;
		private uint monsterId;
		private PCustomDataType.PRandomBoss randomBossInfo;
		private RightInfo rightInfo;
		
		private byte  bitNum;
		private byte bossNum;
		private bool isGouShow;
		
		public BossRightItem(GameObject item,GameObject[] items,uint monsterId,PCustomDataType.PRandomBoss randomBossInfo,RightInfo rightInfo)
		{
			this.item = item;
			this.items = items;
			this.monsterId = monsterId;
			this.randomBossInfo = randomBossInfo;
			this.rightInfo = rightInfo;
		}
		
		public void  InitItemData()
		{
			SysMonsterVo monsterData = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterId);
			
			guessNum = NGUITools.FindChild(item,"guess_num");
			guessNum.SetActive(false);
			
			icon = NGUITools.FindInChild<UISprite>(item,"boss_icon");
			// If the icon id's string form is empty, a fixed default icon id is written into the
			// monster config object before the sprite name is built from it.
			if(string.IsNullOrEmpty(monsterData.icon.ToString()))
			{
				monsterData.icon = 20001100;
			}
			
			icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
			icon.spriteName = monsterData.icon.ToString();		
			icon.SetDimensions(68,68);
			icon.color = new Color(1.0f,1.0f,1.0f,1.0f);
		
			
			gou = NGUITools.FindChild(item,"gou");
			gou.SetActive(false);
			
			// The guess label is shown only when this monster is among the bosses already bet on,
			// and its text is the round's betRate rather than a per-boss value.
			for (int j=0;j<randomBossInfo.betBoss.Count;j++)
			{
				if(randomBossInfo.betBoss[j] == monsterId)
				{
					NGUITools.FindInChild<UILabel>(item, "guess_num/num").text = randomBossInfo.betRate.ToString();
					guessNum.SetActive(true);
				}
			}
			
			NGUITools.FindInChild<UILabel>(item,"bossname").text = monsterData.name;
			item.GetComponent<Button>().onClick = (Selected);
		}
		
		
		private void Selected(GameObject go)
		{
			// Once betRate is 1 or more, clicks are refused with a message and no selection state
			// changes.
			if(randomBossInfo.betRate >=1)
			{
				
				MessageManager.Show(LanguageManager.GetWord("BossRightItem_100"), MessageManager.ShowType.NORMAL);
				return;
			}
			
			// Works on local copies of the shared guess amount and selection count; the count is
			// written back only after ChangeButtonState has adjusted it.
			bitNum = Singleton<BossRandomMode>.Instance.guessNum;
			bossNum = Singleton<BossRandomMode>.Instance.selectBossNum;
			
			
			icon.color = new Color(1.0f,1.0f,1.0f,0.5f);
			
			// The monster is added before the toggle, and ChangeButtonState removes it again when
			// the click turns out to be a deselect.
			if(Singleton<BossRandomMode>.Instance.list_betBoss == null || Singleton<BossRandomMode>.Instance.list_betBoss.Contains(monsterId) == false)
			{
				Singleton<BossRandomMode>.Instance.list_betBoss.Add(monsterId);
			}
			
			// Worked count: selecting with selectBossNum 2 gives 3, while deselecting with 2 gives
			// 2 + 1 - 2 = 1, so a deselect nets one less.
			bossNum ++;
			ChangeButtonState(go);
			Singleton<BossRandomView>.Instance.SetMoney(bitNum,bossNum);
			Singleton<BossRandomMode>.Instance.selectBossNum = bossNum;
		}
		
		private void ChangeButtonState(GameObject go)
		{
			
			for(int i =0;i<items.Length;i++)
			{
				// Finds the entry that owns the clicked button by comparing the Button under each
				// entry's bossItem(Clone) child.
				Button bt =NGUITools.FindInChild<Button>(items[i],"bossItem(Clone)");
				if(bt == go.transform.GetComponent<Button>())
				{
					// gou still shows the pre-click state here, so an active gou means this click
					// is a deselect: drop the bet, restore full icon alpha and undo the increment.
					if(gou.activeSelf)
					{
						if(Singleton<BossRandomMode>.Instance.list_betBoss.Contains(monsterId))
						{
							Singleton<BossRandomMode>.Instance.list_betBoss.Remove(monsterId);
						}
						
						UISprite itemIcon = NGUITools.FindInChild<UISprite>(items[i],"bossItem(Clone)/boss_icon");
						itemIcon.color = new Color(1.0f,1.0f,1.0f,1.0f);
						
						bossNum= (byte)(bossNum -2);
						break;
					}
				}
			}
			// The check mark is flipped last, after the deselect test has read its old state.
			gou.SetActive(!gou.activeSelf);
		}

		/**更新竞猜信息*/
		public void UpdateBetInfo()
		{
			guessNum = NGUITools.FindChild(item,"guess_num");
			guessNum.SetActive(false);
			
			NGUITools.FindChild(item,"gou").SetActive(false);
			
			UISprite sp =  NGUITools.FindInChild<UISprite>(item,"boss_icon");
			sp.color = new Color(1.0f,1.0f,1.0f,1.0f);
			for(int i = 0;i<randomBossInfo.betBoss.Count;i++ )
			{
				
				if(randomBossInfo.betBoss[i] == monsterId)
				{
			
					NGUITools.FindInChild<UILabel>(item, "guess_num/num").text = randomBossInfo.betRate.ToString();
					guessNum.SetActive(true);
				}
			}
			
			// The left-list row is found by scene path using the round id as a child name, so the
			// hierarchy must match this path or GameObject.Find returns null.
			GameObject parent = GameObject.Find("left/ScrolView/grid/" + randomBossInfo.id + "/reward");
			UILabel title = parent.GetComponent<UILabel>();
			title.text = LanguageManager.GetWord("BossRightItem_200") + randomBossInfo.rewardInfo;
	
			GameObject stObj = GameObject.Find("left/ScrolView/grid/" + randomBossInfo.id + "/state");
			UILabel stateLabel = stObj.GetComponent<UILabel>();
			stateLabel.text =  LanguageManager.GetWord("BossRightItem_300");

		}
		
	}
	
}
