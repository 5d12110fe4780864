/*
 * Panel listing the field bosses of one transport point. OpenView(transformID) loads that point's
 * SysTransPosVo, whose name and level are shown on open. While open, Update requests the boss list
 * every 5 s with the point's sub_type, and it refreshes the countdown every second once activity
 * hours are known. UPDATE_INFO_LIST replies go to InitBossList, which reuses or adds WildBossItem
 * rows. Clear resets the activity hours so the next open takes them again.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.Public.Rules;
using com.game.data;
using com.game.manager;
using PCustomDataType;
using com.game.vo;
using com.game.utils;
namespace com.game.module.WildBoss
{
    public class WildBossView : BaseView<WildBossView>
    {
        /// <summary>
        /// Starting at -5 (and -1 below) makes the first check pass as soon as Time.time exceeds 0,
        /// so the first request goes out on the first open frame.
        /// </summary>
        float lastRequestInfoListTime = -5;
        float lastUpdateDownCountTime = -1;

        public override string url
        {
            get { return "UI/WildBoss/WildBoss.assetbundle"; }
        }

        public override bool isDestroy { get { return true; } }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        #region implemented abstract members of BaseView

        private UILabel lab_mapName;
        private UILabel lab_countDown;
        private UILabel lab_level;

        private ItemAsynCreater bossList;

        private SysTransPosVo transVO;

		public override void CloseView ()
		{
			base.CloseView ();
            
		}
		
		#endregion
        public override int panelID
        {
            get { return 117; }
        }
        protected override void Init()
        {
            // Opens the rules window for this panel's id, 117.
            FindInChild<UIWidgetContainer>("gzsm").onClick = delegate(GameObject e) { RulesView.instance.ShowWindow(panelID); };

            lab_mapName = FindInChild<UILabel>("lab_mapName");
            lab_countDown = FindInChild<UILabel>("lab_countDown");
            lab_level = FindInChild<UILabel>("lab_level");
            bossList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("BossList"));
            bossList.parent = bossList.gameObject;
            bossList.itemTemplete = FindChild("BossList/BossItem");
            // The template is hidden; visible rows are created from it by bossList.
            bossList.itemTemplete.SetActive(false);

            NGUITools.FindInChild<Button>(gameObject, "btn_close").onClick = delegate(GameObject e)
            {
                CloseView();
            };

        }

        protected override void HandleAfterOpenView()
        {
            lab_mapName.text = transVO.name;
            lab_level.text = "" + transVO.level;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<WildBossMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<WildBossMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == WildBossMode.UPDATE_INFO_LIST)
            {
                InitBossList();
            }
        }
        private void InitBossList()
        {
            List<PFieldBoss> datas = Singleton<WildBossMode>.Instance.infoList;
            WildBossItem bossItem = null;
            for (int i = 0; i < datas.Count; ++i)
            {
                PFieldBoss info = datas[i];

                // Existing rows are reused by index. Rows past datas.Count are not touched here.
                if (bossList.itemList.Count > i)
                {
                    bossItem = bossList.itemList[i].GetComponent<WildBossItem>();
                }
                else
                {
                    bossItem = bossList.Add<WildBossItem>();
                }
                bossItem.setInfo(info);
            }
            // On the first list, the activity hours come from the last row's boss config and the
            // countdown is shown at once.
            if (Singleton<WildBossMode>.Instance.actTimes == null && bossItem != null)
            {
                Singleton<WildBossMode>.Instance.actTimes = bossItem.bossVO.time;
                lab_countDown.text = Singleton<WildBossMode>.Instance.GetDownCountStr();
            }
            bossList.Reposition();
        }

        public override void Update()
        {
            if (!IsOpened)
            {
                return;
            }
            if (Time.time - lastRequestInfoListTime > 5)
            {
                Singleton<WildBossControl>.Instance.RequestBossList(transVO.sub_type);
                lastRequestInfoListTime = Time.time;
            }
            // The countdown uses realtimeSinceStartup, while the list request uses Time.time.
            if (Time.realtimeSinceStartup - lastUpdateDownCountTime > 1 && lab_countDown != null && Singleton<WildBossMode>.Instance.actTimes != null)
            {
                lab_countDown.text = Singleton<WildBossMode>.Instance.GetDownCountStr();
                lastUpdateDownCountTime = Time.realtimeSinceStartup;
            }
        }

        /// <summary>
        /// Opening through this overload sets transVO, which HandleAfterOpenView and Update read.
        /// </summary>
        public void OpenView(int transformID)
        {
            transVO = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)transformID);
            OpenView();
        }

        public override void Clear()
        {
            // Clearing the hours lets InitBossList take them from the boss config again on the
            // next open.
            Singleton<WildBossMode>.Instance.actTimes = null;
            base.Clear();
        }
    }
}
