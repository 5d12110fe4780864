/*
 * Shows the gold box window. Opening it asks the server for the buy info (module 3, command 42),
 * and the two buy buttons send command 43. The answers reach the view as GoldBoxMode updates,
 * which DataUpdated routes either to the labels or to the crit list. Init must run first, since
 * the labels and the hidden row template it finds are what the updates fill.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Com.Game.Module.GoldBox
{
    public class GoldBoxView : BaseView<GoldBoxView>
    {
        private UILabel labTimes;
        private UILabel labDiam;
        private UILabel labGold;
        private UILabel labBatchDiam;
        private UIGrid critGrid;
        private GameObject critItemObj;
        private List<GameObject> critItems = new List<GameObject>();

        public override string url
        {
            get { return "UI/GoldBox/GoldBoxView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            labTimes = FindInChild<UILabel>("times");
            labDiam = FindInChild<UILabel>("diam");
            labGold = FindInChild<UILabel>("gold");
            labBatchDiam = FindInChild<UILabel>("batchDiam");
            critGrid = FindInChild<UIGrid>("crits");
            critItemObj = FindChild("crits/0");
            // The template row stays hidden; ShowCrits clones it once per entry and shows only the
            // clones that carry data.
            critItemObj.SetActive(false);
            FindInChild<Button>("btn_close").onClick = go => CloseView();
            // the answer (3_43) tells the type of the buy back as the silver's does: 1 one, 2 a batch
            FindInChild<Button>("btn_buy").onClick = go => Buy(1);
            FindInChild<Button>("btn_batch").onClick = go => Buy(2);
        }

        private void Buy(byte type)
        {
            // The body is just the buy type byte written by write_3_43.
            MemoryStream msdata = new MemoryStream();
            Module_3.write_3_43(msdata, type);
            AppNet.gameNet.send(msdata, 3, 43);
        }

        protected override void HandleAfterOpenView()
        {
            // An empty body: this request carries no fields.
            AppNet.gameNet.send(new MemoryStream(), 3, 42);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GoldBoxMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GoldBoxMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            GoldBoxMode mode = Singleton<GoldBoxMode>.Instance;
            if (code == mode.UPDATE_BUY_INFO)
            {
                // Shows remaining out of total, the total being used plus remaining; Times 3 and
                // RemainTimes 7 read "7/10". The two ushorts are added as int, so the sum cannot
                // wrap.
                labTimes.text = mode.RemainTimes + "/" + (mode.Times + mode.RemainTimes);
                labDiam.text = mode.Diam.ToString();
                labGold.text = mode.Gold.ToString();
                labBatchDiam.text = mode.BatchDiam.ToString();
            }
            else if (code == mode.UPDATE_CRIT)
            {
                ShowCrits(mode.GoldCritList);
            }
        }

        private void ShowCrits(List<PKeyValue> list)
        {
            // Rows are only ever added, so the pool grows to the longest list seen and a shorter
            // list hides the surplus rows.
            while (critItems.Count < list.Count)
            {
                critItems.Add(NGUITools.AddChild(critGrid.gameObject, critItemObj));
            }
            for (int i = 0; i < critItems.Count; i++)
            {
                critItems[i].SetActive(i < list.Count);
                if (i < list.Count)
                {
                    // Two-digit names keep the rows' names in index order as text; index 3 becomes
                    // "03".
                    critItems[i].name = i.ToString("D2");
                    NGUITools.FindInChild<UILabel>(critItems[i], "crit").text = list[i].key.ToString();
                    NGUITools.FindInChild<UILabel>(critItems[i], "gold").text = list[i].val.ToString();
                }
            }
            critGrid.Reposition();
        }
    }
}
