/*
 * Shows the wedding log and up to six current weddings. Init calls
 * MarryControl.ShowLogAndCurrentWeddings, and the reply arrives through MarryMode data code 4. The
 * log list grows and reuses rows named by index, while the current list uses six fixed slots under
 * list1. Each list shows its none marker when it is empty.
 */
namespace com.game.module.marry
{
	using System;
	using com.game.utils;
	using com.game.vo;
	using com.game.module.test;
	using com.game.manager;
	using UnityEngine;

    /// <summary>
    /// 婚礼查看
    /// </summary>
    public class MarryWeddingsView : BaseView<MarryWeddingsView>
    {
        #region 构造函数

        public MarryWeddingsView()
        {

        }

        #endregion

        #region 基类方法

        /// <summary>
        /// 访问路径
        /// </summary>
        public override string url
        {
            get { return "UI/Marry/MarryWeddings.assetbundle"; }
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
        /// 访问优先级
        /// </summary>
        public override int panelID
        {
            get { return 112; }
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

            Singleton<MarryControl>.Instance.ShowLogAndCurrentWeddings();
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
			if (code == 4)
			{
				GameObject noneObj = FindChild("list0/none");
				noneObj.SetActive(Singleton<MarryMode>.Instance.MarryShowLogAndCurrentWeddingsMsg.logList.Count <= 0);
				UIGrid  grid = this.FindInChild<UIGrid>("list0/grid");
				GameObject tempItem = null;
				// The loop covers the larger of the log count and the row count. It reuses rows
				// named by index, clones missing ones from the last row found, and hides
				// leftovers; with 3 entries and 5 rows, rows 3 and 4 are hidden.
				for (int i = 0; i < Singleton<MarryMode>.Instance.MarryShowLogAndCurrentWeddingsMsg.logList.Count || i < grid.transform.childCount; i++)
				{
					GameObject item = FindChild("list0/grid/" + i);
					if (i < Singleton<MarryMode>.Instance.MarryShowLogAndCurrentWeddingsMsg.logList.Count)
					{
						PCustomDataType.PMarryLog log = Singleton<MarryMode>.Instance.MarryShowLogAndCurrentWeddingsMsg.logList[i];
						if (item == null)
						{
							item = NGUITools.AddChild(grid.gameObject, tempItem);
						}
						else
						{
							tempItem = item;
						}
						item.SetActive(true);
						item.name = i.ToString();
						string nameA = string.Format("[1094df]{0}[-]", log.nameA);
						string nameB = string.Format("[1094df]{0}[-]", log.nameB);
						string str = null;
						// Log types 1, 2 and 3 each pick their own localized sentence. Any other
						// type leaves str null, so the label shows only the time.
						if (log.type == 1)
						{
							str = string.Format(LanguageManager.GetWord("MarryWeddingsView_100"), nameA, nameB);
						}
						else if (log.type == 2)
						{
							str = string.Format(LanguageManager.GetWord("MarryWeddingsView_200"), nameA, nameB);
						}
						else if (log.type == 3)
						{
							str = string.Format(LanguageManager.GetWord("MarryWeddingsView_300"), nameA, nameB);
						}

						// The time is drawn in green as hours and minutes by TimeUtil.GetTimeHhmm.
						item.GetComponent<UILabel>().text = "[03cc04]" + TimeUtil.GetTimeHhmm(log.time) + "[-]    " + str;
					}
					else
					{
						item.SetActive(false);
					}
				}
				grid.Reposition();

				
				noneObj = FindChild("list1/none");
				noneObj.SetActive(Singleton<MarryMode>.Instance.MarryShowLogAndCurrentWeddingsMsg.currentList.Count <= 0);
				
				// Slots are list1/0 to list1/5, so weddings after the sixth are not shown.
				for (int i = 0; i < 6; i++)
				{
					
					GameObject item = FindChild("list1/"+i);
				
					if (i < Singleton<MarryMode>.Instance.MarryShowLogAndCurrentWeddingsMsg.currentList.Count)
					{
						item.SetActive(true);
						PCustomDataType.PCurrentWedding wedding = Singleton<MarryMode>.Instance.MarryShowLogAndCurrentWeddingsMsg.currentList[i];
						string nameA = string.Format("[1094df]{0}[-]", wedding.nameA);
						string nameB = string.Format("[1094df]{0}[-]", wedding.nameB);
						// wedding.time is cast to ushort and read as a count of minutes by
						// extoTime.
						NGUITools.FindInChild<UILabel>(item, "label").text = string.Format(LanguageManager.GetWord("MarryWeddingsView_400"), nameA, nameB, extoTime((ushort)wedding.time));
						Button btn = NGUITools.FindInChild<Button>(item, "btn_ok");
						// The button is clickable only for a wedding in progress, and its label
						// text switches to match.
						btn.isEnabled = wedding.isGoing;
						if (wedding.isGoing)
						{
							btn.label.text = LanguageManager.GetWord("MarryWeddingsView_500");
						}
						else
						{
							btn.label.text = LanguageManager.GetWord("MarryWeddingsView_600");
						}
						// The button opens MarryPrayView without passing this wedding; that window
						// reads MarryMode.MarryWeddingStateMsg instead.
						btn.onClick = (GameObject obj) =>
                        {
                            Singleton<MarryPrayView>.Instance.OpenView();
                        };

						// On the player's own wedding the button is hidden, so neither partner
						// sees it on their own row.
						if (MeVo.instance.Id == wedding.ridA || MeVo.instance.Id == wedding.ridB)
						{
							btn.SetActive(false);
						}
						else
						{
							btn.SetActive(true);
						}
					}
					else
					{
						item.SetActive(false);
					}
				}
			}
        }

        /// <summary>
        /// Splits a minute count into hours and minutes, each padded to two digits: 605 gives 10:05
        /// and 75 gives 01:15.
        /// </summary>
        private string extoTime(ushort time)
        {
            return string.Format("{0:D2}:{1:D2}", time / 60, time % 60);
        }
        #endregion
    }
}
