/*
 * Shows the copy held in CopyPointMode.selectedCopyPoint: its name, vigour cost, remaining entries
 * and stars, plus the fight, sweep and reset buttons. Init wires the buttons once. ShowDetail
 * redraws on open and on every CopyPointMode update while the handler is registered. Fighting
 * changes scene to the copy and closes CopyView, and closing CopyView also closes this view.
 */
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 副本点详情：名字、体力、今日次数、星数；挑战、扫荡 1 次/全部、重置次数。
    /// </summary>
    public class CopyDetailView : BaseView<CopyDetailView>
    {
        public Button btn_fast_fight1;
        private Button btnFastFightAll;
        private Button btnReset;
        private UILabel labName;
        private UILabel labVigour;
        private UILabel labCount;
        private GameObject[] stars = new GameObject[3];

        public override string url
        {
            get { return "UI/Copy/CopyDetailView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        private uint CopyId
        {
            get { return Singleton<CopyPointMode>.Instance.selectedCopyPoint; }
        }

        protected override void Init()
        {
            labName = FindInChild<UILabel>("name");
            labVigour = FindInChild<UILabel>("vigour");
            labCount = FindInChild<UILabel>("count");
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i] = FindChild("stars/" + (i + 1));
            }
            FindInChild<Button>("btn_close").onClick = delegate(GameObject go) { CloseView(); };
            FindInChild<Button>("btn_fight").onClick = FightOnClick;
            btn_fast_fight1 = FindInChild<Button>("btn_fast_fight1");
            btn_fast_fight1.onClick = delegate(GameObject go) { Singleton<FastFightHelp>.Instance.FastFightJudge(CopyId, 1, btn_fast_fight1); };
            btnFastFightAll = FindInChild<Button>("btn_fast_fight10");
            // Sweep-all asks for as many runs as RemainCount gives at the moment of the click.
            btnFastFightAll.onClick = delegate(GameObject go) { Singleton<FastFightHelp>.Instance.FastFightJudge(CopyId, RemainCount, btnFastFightAll); };
            btnReset = FindInChild<Button>("btn_reset");
            // The point info may be null for a copy that has not been opened, and FastFightHelp
            // receives it as it is.
            btnReset.onClick = delegate(GameObject go) { Singleton<FastFightHelp>.Instance.ResetCopyCount(Singleton<CopyPointMode>.Instance.GetPointInfo(CopyId)); };
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<CopyPointMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CopyPointMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            ShowDetail();
        }

        protected override void HandleAfterOpenView()
        {
            ShowDetail();
        }

        private int RemainCount
        {
            get
            {
                PDungeonMapInfo info = Singleton<CopyPointMode>.Instance.GetPointInfo(CopyId);
                // This is the table's entry limit minus the entries used, counting 0 used when the
                // server sent no info. For example, a limit of 3 and enterCount 1 give 2, shown as
                // 2/3.
                return BaseDataMgr.instance.GetMapVo(CopyId).enter_count - (info == null ? 0 : info.enterCount);
            }
        }

        private void ShowDetail()
        {
            SysMapVo vo = BaseDataMgr.instance.GetMapVo(CopyId);
            int star = Singleton<CopyPointMode>.Instance.GetStarNum(CopyId);
            labName.text = vo.name;
            labVigour.text = vo.vigour.ToString();
            labCount.text = RemainCount + "/" + vo.enter_count;
            for (int i = 0; i < stars.Length; i++)
            {
                // GetStarNum returns -1 for an unopened copy, which lights no star. A grade of 2
                // lights stars 1 and 2 only.
                stars[i].SetActive(star > i);
            }
            // Sweeping needs a three-star clear and at least one entry left. The reset button
            // shows only once no entries remain.
            btn_fast_fight1.isEnabled = btnFastFightAll.isEnabled = star >= 3 && RemainCount > 0;
            btnReset.SetActive(RemainCount <= 0);
        }

        private void FightOnClick(GameObject go)
        {
            Singleton<MapMode>.Instance.changeScene(CopyId);
            // CopyView's HandleBeforeCloseView also closes this detail view.
            Singleton<CopyView>.Instance.CloseView();
        }
    }
}
