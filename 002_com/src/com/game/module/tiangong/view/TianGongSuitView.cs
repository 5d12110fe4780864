/*
 * Lists every palace suit from BaseDataMgr when the view opens, most complete suits first, and
 * totals the fight points of suits whose bonus is active. Rows are built in HandleAfterOpenView
 * rather than Init. Each row is a TianGongSuitItemView on a copy of the row template.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 天宫套装显示界面
/// </summary>
namespace com.game.module.tiangong.view
{
    public class TianGongSuitView : BaseView<TianGongSuitView>
    {
        public UILabel lab_power;
        public Button btn_close;

        public GameObject suitItemTemplate;
        public UIGrid suitGrid;


        public override string url
        {
            get { return "UI/TianGong/TianGongSuitView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void Init()
        {
            lab_power = FindInChild<UILabel>("lab_power");
            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = delegate
            {
                CloseView();
            };
           
            suitGrid = FindInChild<UIGrid>("suitPanel/grid");
            suitItemTemplate = FindChild("suitPanel/grid/SuitItem");
        }

        protected override void HandleAfterOpenView()
        {
            List<SysTianGongSuitVo> list = BaseDataMgr.instance.GetTianGongSuitList();
            // Higher weight comes first, then lower id; e.g. weights of 66 and 100 put the suit
            // weighted 100 ahead.
            list.Sort(SuitListSort);
            int totalFightPoint = 0;
            // Each suit's row is added to the grid in sorted order.
            foreach (SysTianGongSuitVo vo in list)
            {
                GameObject go = NGUITools.AddChild(suitGrid.gameObject, suitItemTemplate);
                go.SetActive(true);
                TianGongSuitItemView view = new TianGongSuitItemView();
                view.buildView(go);
                view.setInfo(vo);
                // effectActive is only meaningful after setInfo, so it is read here.
                if (view.effectActive)
                {
                    totalFightPoint += vo.fight_point;
                }
            }
            lab_power.text = LanguageManager.GetWord("TianGongSuitView_100") + totalFightPoint;
            suitGrid.Reposition();
        }

        private int SuitListSort(SysTianGongSuitVo vo1, SysTianGongSuitVo vo2)
        {
            // Subtracting vo1's weight from vo2's reverses the order, so fuller suits come first.
            int weight = getSuitVOWeight(vo2) - getSuitVOWeight(vo1);
            if (weight == 0)
            {
                return vo1.id - vo2.id;
            }
            return weight;
        }
        private int getSuitVOWeight(SysTianGongSuitVo vo)
        {
            int[] groups = com.game.utils.StringUtils.GetStringToInt(vo.group);
            float weight = 0;
            foreach (int item in groups)
            {
                // Here holding is tested with checkHaveTrump, while the row's active state uses
                // GetHaveTrump.
                bool b = Singleton<TianGongMode>.Instance.checkHaveTrump((uint)item);
                if (b)
                {
                    weight += 1;
                }
            }
            // Weight is the truncated percentage of the group's artifacts held: 2 of 3 gives 0.666
            // x 100 = 66.
            weight = weight / groups.Length;
            weight = weight * 100;
            return (int)weight;
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void Destroy()
        {
        }
    }

}
