/*
 * Popup table of rank-range rewards, built once in Init from the rank reward config. Each row
 * covers the ranks from just after the previous row's id up to its own id; a row with id 0 is the
 * catch-all for everything beyond. The row containing the player's own position gets its select
 * mark.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.Public.UICommon;
using com.game.utils;

namespace com.game.module.PVPLd.view {
	public class PVPLuanDouRankRewardView:BaseView<PVPLuanDouRankRewardView> {
		public override string url { get { return "UI/PVPLuanDou/PVPLDRewardRankView.assetbundle"; } }
		public override bool isDestroy { get { return true; } }
		public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }
		public override void CloseView() {
			base.CloseView();
		}

		private UILabel lab_myRank;
		private UILabel lab_timeDesc;
		private UIGrid itemGrid;
		private GameObject rankItemTemplate;


		protected override void Init() {
			FindInChild<Button>("btn_close").onClick = (GameObject obj) => {
					CloseView();
			};
			lab_myRank=FindInChild<UILabel>("lab_myRank");
			lab_timeDesc=FindInChild<UILabel>("lab_timeDesc");
			itemGrid=FindInChild<UIGrid>("panel/grid");
			rankItemTemplate=FindChild("panel/grid/rankItem");
			rankItemTemplate.SetActive(false);
			List<SysLuandouRankRewardVo> vos=BaseDataMgr.instance.GetDataListByType<SysLuandouRankRewardVo>();

			// Stays 0 when no self info has arrived. Zero or below is shown as a localized word
			// instead of a number.
			int selfRank=0;
			if(Singleton<PVPLuanDouMode>.Instance.selfInfo!=null){
				selfRank=Singleton<PVPLuanDouMode>.Instance.selfInfo.pos;
			}
			string selfRankStr=selfRank.ToString();
			if(selfRank<=0){
				selfRankStr=LanguageManager.GetWord("PVPDuelRankView_100");
			}
			lab_myRank.text=LanguageManager.GetWord("PVPDuelRankView_200")+selfRankStr;

			for(int i=0;i<vos.Count;i++){
				SysLuandouRankRewardVo item=vos[i];
				SysLuandouRankRewardVo ppreItem=null;
				bool inner=false;
				int minValue=item.id;
				int maxValue=item.id;
				if(i>0){
					ppreItem=vos[i-1];
				}

				// Rows after a gap cover a range. Example: ids 3 then 10 make the 10 row cover
				// ranks 4 to 10, so a selfRank of 7 marks it.
				if(ppreItem!=null&&item.id-ppreItem.id>1){
					minValue=ppreItem.id+1;
				}
				// The id 0 row marks a player ranked beyond the previous row's id, or one with no
				// rank at all.
				if(item.id==0){
					inner=selfRank>ppreItem.id||selfRank==0;
				}else if(selfRank>=minValue&&selfRank<=maxValue){
					inner=true;
				}else{
					inner=false;
				}
				GameObject go=NGUITools.AddChild(itemGrid.gameObject,rankItemTemplate);
				go.SetActive(true);
				setItemInfo(go,item,inner);
			}
		}

		private void setItemInfo(GameObject item,SysLuandouRankRewardVo vo,bool inner) {
			UISprite icon=NGUITools.FindInChild<UISprite>(item,"icon");
			UILabel labelV=NGUITools.FindInChild<UILabel>(item,"label");
			UISprite select=NGUITools.FindInChild<UISprite>(item,"select");
			NGUITools.SetActive(select,inner);
			// Ids 1 to 3 show a rank sprite; all other rows, including the catch-all, show the
			// config text.
			if(vo.id!=0&&vo.id<4){
				NGUITools.SetActive(labelV,false);
				NGUITools.SetActive(icon,true);
				icon.spriteName=UIUtils.GetRankSpriteName((byte)vo.id);
			}else{
				NGUITools.SetActive(labelV,true);
				NGUITools.SetActive(icon,false);
				labelV.text=vo.desc;
			}
			// goods_reward holds pairs of goods id and count. The j-th pair fills the child
			// "btn_item" + (j+1), so [a,b,c,d] fills btn_item1 and btn_item2, and a trailing
			// unpaired value is ignored.
			int[] items=StringUtils.GetArrayStringToInt(vo.goods_reward);
			int itemsLength=items.Length/2;
			for(int j=0;j<itemsLength;j++){
				ItemContainer m_icon=NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(item,"btn_item"+(j+1))).initContainer();
				m_icon.setGoods((uint)items[(j*2)],0,true);
				m_icon.setItemCount((uint)items[(j*2)+1],true,false);
				m_icon.updateGoodsSprite();
			}
		}
	}
}
