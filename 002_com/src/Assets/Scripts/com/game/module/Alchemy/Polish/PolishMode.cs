/*
 * Caches equipment polish attribute lists by equipment id, along with the player's polish
 * preferences. PolishControl feeds it. Full-list replies merge into the map and raise
 * UPDATE_CODE_1, a single polish result replaces one entry and raises UPDATE_CODE_2, and a saved
 * result removes the entry and raises UPDATE_CODE_3.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.utils;
using Assets.Scripts.com.game.module.Role.Goods;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
	class PolishMode : BaseMode<PolishMode>
	{
		public readonly int UPDATE_CODE_1 = 1;
		public readonly int UPDATE_CODE_2 = 2;
		public readonly int UPDATE_CODE_3 = 3;
		
		private int _polishCostGold;
		
		// 洗练所需物品的数量
		public int polishCostItemCount = 1;
		
		// 自动购买洗练材料
		public bool autoBuyItem = false;
		
		// 不再提示物品不足
		public bool notTipsAgainPolishItem = false;
		
		// 不再提示因锁定金币不足
		public bool notTipsAgainPolishLockItem = false;
		
		public Dictionary<uint, List<uint>> equipAttrsDic = new Dictionary<uint, List<uint>>();
		
		/// <summary>
		/// Tips are always off for this module; the setter still forwards to the base.
		/// </summary>
		public override bool ShowTips
		{
			get
			{
				return false;
			}
			set
			{
				base.ShowTips = value;
			}
		}
		
		public int polishCostGold
		{
			get
			{
				// Zero means not loaded yet: the first read takes the first number of the gold
				// field in price row 3900 and caches it. A stored cost of 0 would be read again on
				// every access.
				if(this._polishCostGold == 0){
					this._polishCostGold = StringUtils.GetStringToInt(BaseDataMgr.instance.GetDataById<SysPriceVo>(3900).gold)[0];
				}
				return this._polishCostGold;
			}
		}

		public void updateAllEquipAttr(List<PCustomDataType.PEquipAttrs> equipAttrs){
			foreach(PCustomDataType.PEquipAttrs equipAttr in equipAttrs){
				if(this.equipAttrsDic.ContainsKey(equipAttr.id)){
					this.equipAttrsDic[equipAttr.id] = equipAttr.attrs;
				}else{
					this.equipAttrsDic.Add(equipAttr.id, equipAttr.attrs);
				}
			}
			this.DataUpdate(this.UPDATE_CODE_1);
		}
		
		public void updateOneEquipAttr(uint id, List<uint> attrs){
			if(this.equipAttrsDic.ContainsKey(id)){
				this.equipAttrsDic[id] = attrs;
			}else{
				this.equipAttrsDic.Add(id, attrs);
			}
			this.DataUpdate(this.UPDATE_CODE_2);
		}
		
		public void onReplaceSuccesed(uint id){
			Singleton<PolishMode>.Instance.removeOneEquipAttr(id);
			this.DataUpdate(this.UPDATE_CODE_3);
		}

		public void removeOneEquipAttr(uint id){
			if(this.equipAttrsDic.ContainsKey(id)){
				this.equipAttrsDic.Remove(id);
			}
		}
	}
}
