/*
 * Shows the three wedding wishes a player can make and a list of who has already wished. Init
 * wires each wish slot and asks MarryControl for wish data. The reply arrives later through
 * MarryMode.dataUpdated with code 3, which rebuilds the list from MarryPrayList and disables every
 * wish button once IsPray is set. RegisterUpdateHandler and CancelUpdateHandler must stay paired
 * so the shared MarryMode event keeps no handler of a closed view.
 */
namespace com.game.module.marry
{
	using System;
	using com.game.consts;
	using com.game.data;
	using com.game.manager;
	using com.game.utils;
	using com.game.module.test;
	using Com.Game.Module.Manager;
	using UnityEngine;

    /// <summary>
    /// 浏览许愿信息窗口
    /// </summary>
    public class MarryPrayChatView : BaseView<MarryPrayChatView>
    {
        #region 构造函数

        public MarryPrayChatView()
        {

        }

        #endregion

        #region 基类方法

        /// <summary>
        /// 访问路径
        /// </summary>
        public override string url
        {
            get { return "UI/Marry/MarryPrayChat.assetbundle"; }
        }

        /// <summary>
        /// 所属层
        /// </summary>
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        /// <summary>
        /// 是否需要销毁
        /// </summary>
        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = (GameObject obj) =>
            {
                CloseView();
            };

            // Slots are the children pray0, pray1 and pray2; the count 3 here must match the loop
            // in SetBtnEnabled.
            for (byte i = 0; i < 3; i++)
            {
                initPrayItem(i);
            }
            // The request comes after the slots are wired, so the code-3 reply finds their buttons
            // ready.
            Singleton<MarryControl>.Instance.GetPrayInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated -= DataUpdated;
        }
		

		public override void DataUpdated(object sender,int code)
        {
			if (code == 3)
			{
				UIGrid  grid = this.FindInChild<UIGrid>("chatList/grid");
				GameObject tempItem = null;
				// Runs to the larger of the wish count and the existing child count, so spare rows
				// left from an earlier, longer list are reached and hidden. With 2 wishes and 4
				// rows, rows 2 and 3 are hidden; with 5 wishes and 3 rows, rows 3 and 4 are
				// created.
				for (int i = 0; i < Singleton<MarryMode>.Instance.MarryPrayList.Count || i < grid.transform.childCount; i++)
				{
					// Rows are found by name, which is the index as a string, so every shown row
					// is renamed below to keep later lookups working.
					GameObject item = FindChild("chatList/grid/" + i);
					if (i < Singleton<MarryMode>.Instance.MarryPrayList.Count)
					{
						PCustomDataType.PMarryPray pray = Singleton<MarryMode>.Instance.MarryPrayList[i];
						if (item == null)
						{
							// A missing row is cloned from the last row that was found, so rows
							// beyond the existing ones copy its layout.
							item = NGUITools.AddChild(grid.gameObject, tempItem);
						}
						else
						{
							tempItem = item;
						}
						item.SetActive(true);
						item.name = i.ToString();
						NGUITools.FindInChild<UILabel>(item, "time").text = "[03cc04]" + TimeUtil.GetTimeHhmm(pray.time);
						NGUITools.FindInChild<UILabel>(item, "name").text = "[1094df]" + pray.name;
						NGUITools.FindInChild<UILabel>(item, "desc").text = LanguageManager.GetWord("MarryPrayChatView_100") + Singleton<MarryMode>.Instance.GetMarryPrayString(pray.type);
					}
					else
					{
						item.SetActive(false);
					}
				}
				// Reposition lays the grid out again after rows have been shown, hidden or added.
				grid.Reposition();
				SetBtnEnabled();
			}
        }

        /// <summary>
        /// All wish buttons are enabled or disabled together from the single IsPray flag, so once
        /// it is set none of the three can be clicked.
        /// </summary>
        private void SetBtnEnabled()
        {
            for (byte i = 0; i < 3;i ++ )
            {
                GameObject parent = FindChild("pray" + i);
                NGUITools.FindInChild<Button>(parent, "btn_ok").isEnabled = !Singleton<MarryMode>.Instance.IsPray;
            }
        }

        private void initPrayItem(byte index)
        {
            GameObject parent = FindChild("pray" + index);

            // Slot indexes 0 to 2 map to wish ids 1 to 3, which are sent to MarryControl.Pray.
            byte prayId = (byte)(index + 1);
            NGUITools.FindInChild<Button>(parent, "btn_ok").onClick = delegate(GameObject o)
            {
                Singleton<MarryControl>.Instance.Pray(prayId);
            };

            //道具图标
            ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(parent, "item"));
            // The reward goods id is 610230 plus the slot index, so slot 2 shows goods 610232.
            uint goodsId = (uint)(610230 + index);
            item.setGoods(goodsId, 0, true);
            item.updateGoodsSprite();

            //道具名字
            UILabel itName = NGUITools.FindInChild<UILabel>(parent, "itName");
            string itNameStr = null;
            Color itNameColor;
            GoodsConst.GetNameColor(goodsId, out itNameStr, out itNameColor);
            itName.text = LanguageManager.GetWord("MarryPrayChatView_200") + itNameStr;
            itName.color = itNameColor;

            //购买价格
            UILabel price = NGUITools.FindInChild<UILabel>(parent, "price");
            // The price row is 4503 plus the slot index. The gold price is shown when the row has
            // one, and the diamond price otherwise, each taken as the first value of its list.
            SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>((uint)(4503 + index));
            int[] gold = StringUtils.GetArrayStringToInt(priceVo.gold);
            if (gold.Length > 0)
            {
                price.text = string.Format(LanguageManager.GetWord("MarryPrayChatView_300"), gold[0]);
            }
            else
            {
                int[] diam = StringUtils.GetArrayStringToInt(priceVo.diam);
                price.text = string.Format(LanguageManager.GetWord("MarryPrayChatView_400"), diam[0]);
            }
        }
        #endregion
    }
}
