/*
 * Lets the player raise the selected palace's experience by using items, with one row per item id
 * in TianGongMode.tiangongdan. Each use is added to the palace locally through TianGongMode, so
 * the bar and label move at once. The row's accumulated count reaches the server through
 * TianGongControl only when the row reports a final total. When the model raises update event
 * 5203, the palace is redrawn from the event data and every row's count is reset. Update forwards
 * each frame to the rows, and RegisterUpdateHandler and CancelUpdateHandler attach and detach the
 * model handler.
 */
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.manager;
using System.Collections.Generic;
using Com.Game.Module.Trump;
using Assets.Scripts.com.game.module.Tips;
using com.game.consts;
using com.game.vo;
using com.u3d.bases.display.character;
using com.game.cmd;
using com.game.module.SystemData;
using com.game.module.test;
using Com.Game.Module.Waiting;
using Com.Game.Module.Tips;
using UnityEngine;

/// <summary>
///   天宫升级界面
/// </summary>
namespace com.game.module.tiangong.view
{
    public class TianGongLevelUpView : BaseView<TianGongLevelUpView>
    {
        //名字
        public UILabel lab_tiangongName;
        //关闭
        public Button btn_close;
        //经验数字
        public UILabel lab_exp;
        //经验条
        public UIProgressBar bar_exp;
        public GameObject goodsItemViewTemplate;
        public UIGrid grid;
        /// <summary>
        /// Palace shown in the header; it is also handed to each item row, so it must be set before
        /// any row is created.
        /// </summary>
        private TianGongItemVO vo;

        private List<TianGongGoodsView> goodsViewList = new List<TianGongGoodsView>();

        public override string url
        {
            get { return "UI/TianGong/TangongLevlUp.assetbundle"; }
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
            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = delegate { CloseView(); };

            lab_tiangongName = FindInChild<UILabel>("lab_tiangongName");
            lab_exp = FindInChild<UILabel>("bar_exp/lab_exp");
            bar_exp = FindInChild<UIProgressBar>("bar_exp");
            goodsItemViewTemplate = FindChild("panel/grid/GoodsItemView");

            grid = FindInChild<UIGrid>("panel/grid");
            // setInfo runs before the rows are built because createItemView passes this.vo to each
            // row.
            setInfo(Singleton<TianGongMode>.Instance.selectTianGongVO);
            foreach (uint tiangongdanId in TianGongMode.tiangongdan)
            {
                createItemView(tiangongdanId);
            }

            grid.Reposition();
        }

        public void setInfo(TianGongItemVO vo)
        {
            this.vo = vo;
            lab_tiangongName.text = "lv." + vo.pvo.lvl + " " + vo.tiangongVO.name;
            // The cast to float keeps this from being integer division; e.g. 50 exp against a
            // growth requirement of 200 gives 0.25.
            bar_exp.value = (float) vo.pvo.exp/vo.growUpVO.exp;
            lab_exp.text = vo.pvo.exp + "/" + vo.growUpVO.exp;
        }

        private void createItemView(uint goodsId)
        {
            // Copies the template under the grid and activates the copy.
            GameObject go = NGUITools.AddChild(grid.gameObject, goodsItemViewTemplate);
            go.SetActive(true);
            TianGongGoodsView view = new TianGongGoodsView();
            view.buildView(go);
            view.setInfo(goodsId, vo);
            view.useGoodsProessHandler = useGoodsProessHandler;
            view.useGoodsHandler = useGoodsHandler;
            goodsViewList.Add(view);
        }

        private void useGoodsProessHandler(TianGongGoodsView view, int useNum)
        {
            // Experience for this step is the item's value times the count used; e.g. value "100"
            // with useNum 3 gives 300. int.Parse throws if value is not an integer.
            uint allAddExp = (uint) (int.Parse(view.sysItemVo.value)*useNum);
            // Use is refused once the palace level reaches the player's level or 130. Clearing
            // btnPressState ends the row's pressed state, and nothing is added.
            if (this.vo.pvo.lvl >= MeVo.instance.Level)
            {
                view.btnPressState = false;
                MessageManager.Show(LanguageManager.GetWord("TianGongLevelUpView_100"),
                    MessageManager.ShowType.NORMAL);
                return;
            }
            if (this.vo.pvo.lvl >= 130)
            {
                view.btnPressState = false;
                MessageManager.Show(LanguageManager.GetWord("TianGongLevelUpView_200"),
                   MessageManager.ShowType.NORMAL);
                return;
            }
            // Experience is applied to the local model only; the server learns of the items
            // through useGoodsHandler.
            Singleton<TianGongMode>.Instance.tiangongAddExp(this.vo.pvo.id, allAddExp);
            view.updateNum();
            Debug.Log("加经验：" + allAddExp + "  等级：" + this.vo.pvo.lvl+ "当前使用数量：" + useNum + " 使用总数量：" + view.useNum);
            setInfo(this.vo);
        }

        private void useGoodsHandler(TianGongGoodsView view, int allUseNum)
        {
            Debug.Log("同步给后端 使用物品：" + view.sysItemVo.id  + " " + allUseNum + "个");
            // A zero total sends no request.
            if (allUseNum > 0)
            {
                Singleton<TianGongControl>.Instance.TiangongLevelUpReq(this.vo.pvo.id, (uint) view.sysItemVo.id, (uint) allUseNum);
            }
        }

        public override void Update()
        {
            foreach (TianGongGoodsView view in goodsViewList)
            {
                view.update();
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Must be matched by CancelUpdateHandler so the model does not keep calling a closed
            // view.
            Singleton<TianGongMode>.Instance.dataUpdatedWithParam += UpdateTianGongModeHandlerParm;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TianGongMode>.Instance.dataUpdatedWithParam -= UpdateTianGongModeHandlerParm;
        }
        private void UpdateTianGongModeHandlerParm(object sender,int type,object param)
        {
            // Only event 5203 is handled; param is cast with as, so a value of any other type
            // becomes null.
            if (type != 5203) return;
            //单个升级
            //重新设置天宫界面
            //设置物品区域
            TianGongItemVO vo = param as TianGongItemVO;
            setInfo(vo);
            // Row counts are reset after the palace is redrawn from the event's data.
            resetItemNum();
        }

        private void resetItemNum()
        {
            foreach (TianGongGoodsView view in goodsViewList)
            {
                view.resetNum();
            }
        }



        protected override void HandleAfterOpenView()
        {
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void Destroy()
        {
            // Drops the row references so Update has nothing left to drive.
            goodsViewList.Clear();
        }
    }
}
