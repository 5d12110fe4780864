/*
 * Main tiangong panel. It builds one TianGongItem per tiangong config row, binds each to server
 * data or a level-1 placeholder, and shows the selected item's level, exp bar, trump ratio and
 * inlaid trump. Opening the view runs updateItemList. After that, TianGongMode events drive
 * refreshes: a VO update redraws the matching item and, if it is selected, the detail pane; total
 * and suit-count events update their labels. tiangongItemDic is also read by TianGongControl and
 * TianGongMode, so their lookups depend on the items created here.
 */
using com.game.data;
using com.game.Public.Message;
using com.game.consts;
using com.game.manager;
using com.game.utils;
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using com.game.module.tiangong.view;
using Com.Game.Module.Trump;
using PCustomDataType;

namespace com.game.module.tiangong
{
    public class TianGongView : BaseView<TianGongView>
    {
        UILabel lab_tiangongPower;
        UILabel lab_tiangongName;
        UILabel lab_fabaoCurrRate;
        UILabel lab_fabaoNextRate;
        /// <summary>
        /// Keyed by PTiangong.id. Entries are added only for ids not yet present and are never
        /// removed here, so reopening reuses the same items.
        /// </summary>
        public Dictionary<byte, TianGongItem> tiangongItemDic;

        Button btn_showCompent;
        Button btn_upLevel;

        UISlider bar_exp;
        UILabel lab_exp;
        Button btn_wenhao;

        public TianGongItem currSelectItem;
        UIGrid itemGrid;
        public TrumpContainer trumpItem;
        GameObject templateItem;
        UILabel lab_PointNum;

        public override bool isDestroy
        {
            get { return false; }
        }

        public override int panelID
        {
            get
            {
                return 63;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            tiangongItemDic = new Dictionary<byte, TianGongItem>();
            lab_tiangongPower = FindInChild<UILabel>("lab_tiangongPower");
            lab_tiangongName = FindInChild<UILabel>("lab_tiangongName");
            lab_fabaoCurrRate = FindInChild<UILabel>("lab_fabaoCurrRate");
            lab_fabaoNextRate = FindInChild<UILabel>("lab_fabaoNextRate");

            btn_upLevel = FindInChild<Button>("btn_upLevel");
            btn_upLevel.onClick = OnOpenLevelUp;

            btn_showCompent = FindInChild<Button>("btn_showCompent");

            bar_exp = FindInChild<UISlider>("expBar");
            lab_exp = FindInChild<UILabel>("expBar/lab_exp");
            btn_wenhao = FindInChild<Button>("btn_wenhao");
            itemGrid = FindInChild<UIGrid>("itemGrid");
            templateItem = FindChild("itemGrid/TianGongItem");
            trumpItem = FindChild("fabaoBox").AddComponent<TrumpContainer>().initContainer(0.5f);
            trumpItem.highLight = null;
            lab_PointNum = this.FindInChild<UILabel>("pointNum/lab_PointNum");

            btn_showCompent.onClick = OnOpenTGSuit;
            trumpItem.onClick = OnOpenTrumpSelectView;
            btn_wenhao.onClick = OpenTianGongPropertyView;
        }

        /// <summary>
        /// Walks the config rows in order, so the grid follows config order and shows rows the
        /// server has not sent. A missing server entry gets a placeholder at lvl 1, exp 0 and
        /// trumpId 0. The placeholder is not added to tiangongList.
        /// </summary>
        public void updateItemList()
        {
            List<PCustomDataType.PTiangong> tiangongList = Singleton<TianGongMode>.Instance.tiangongList;
            List<SysTianGongVo> itemConfigList = BaseDataMgr.instance.GetSysTianGongVoList();
            TianGongItem tiangongItem = null;
            for (int i = 0; i < itemConfigList.Count; ++i)
            {
                SysTianGongVo sysVO = itemConfigList[i];
                PCustomDataType.PTiangong vo = Singleton<TianGongMode>.Instance.getPTiangongVO(sysVO.id);
                if(vo == null)
                {
                    vo = new PCustomDataType.PTiangong();
                    // The id is narrowed to byte to match the dictionary key and PTiangong.id.
                    vo.id = (byte)sysVO.id;
                    vo.lvl = 1;
                    vo.exp = 0;
                    vo.trumpId = 0;
                }
                if (!tiangongItemDic.ContainsKey(vo.id))
                {
                    // New cells are cloned from the template child inside the grid and made
                    // active.
                    GameObject item = NGUITools.AddChild(itemGrid.gameObject, templateItem);
                    item.SetActive(true);
                    tiangongItem = createTianGongItem(item);
                    tiangongItem.onSelect = onTiangongItemSelect;
                    tiangongItem.itemVO = new TianGongItemVO();
                    tiangongItemDic.Add(vo.id, tiangongItem);
                }
                else
                {
                    tiangongItem = tiangongItemDic[vo.id];
                }
                // Setting pvo runs update() first, so setInfo draws the refreshed config, level
                // and trump data.
                tiangongItem.itemVO.pvo = vo;
                tiangongItem.setInfo(tiangongItem.itemVO);
                // Auto-selects the first unlocked item only while nothing is selected. Skipping
                // locked items keeps onTiangongItemSelect from showing its locked message.
                if(currSelectItem == null && !tiangongItem.itemVO.isLock)
                {
                    onTiangongItemSelect(tiangongItem);
                }
            }
            // The labels read the totals cached in TianGongMode; nothing is recomputed here.
            updateFightPoint();
            lab_PointNum.text = Singleton<TianGongMode>.Instance.suitActiveNum.ToString();
            // Called after the loop so newly added children get laid out.
            itemGrid.Reposition();
        }

        public void updateFightPoint()
        {
            // Guards against a call made before Init has found the label.
            if (lab_tiangongPower != null)
            {
                lab_tiangongPower.text = LanguageManager.GetWord("TianGongView_100") + Singleton<TianGongMode>.Instance.tiangongFightPoint;
            }
        }

        TianGongItem createTianGongItem(GameObject go)
        {
            TianGongItem item = new TianGongItem();
            item.buildView(go);
            return item;
        }

        void onTiangongItemSelect(TianGongItem item)
        {
            // A locked item shows its unlock level and leaves the current selection unchanged.
            if (item.itemVO.isLock)
            {
                MessageManager.Show(LanguageManager.GetWord("TianGongView_200") + item.itemVO.tiangongVO.lvl + LanguageManager.GetWord("TianGongView_300"));
                return;
            }
            if (currSelectItem != null)
            {
                currSelectItem.selected = false;
            }
            currSelectItem = item;
            currSelectItem.selected = true;
            // The chosen VO is also stored in TianGongMode.selectTianGongVO.
            Singleton<TianGongMode>.Instance.selectTianGongVO = item.itemVO;

            lab_tiangongName.text = "Lv." + item.itemVO.pvo.lvl + " " + item.itemVO.tiangongVO.name;
            // Example: exp 30 with a threshold of 120 fills the bar to 0.25.
            bar_exp.value = (float)item.itemVO.pvo.exp /  (float)item.itemVO.growUpVO.exp;
            lab_exp.text = item.itemVO.pvo.exp + "/" + item.itemVO.growUpVO.exp;

            // ratio is divided by 100 before "%" is added, so 250 displays as 2.5%.
            float currRatio = (float)item.itemVO.growUpVO.ratio / 100f;
            lab_fabaoCurrRate.text = LanguageManager.GetWord("TianGongView_400") + currRatio + "%";
            if(item.itemVO.nextGrowUpVO != null)
            {
                // Shows the gain to the next level. Example: next 400 and current 250 give
                // "+1.5%", wrapped in NGUI color markup. With no next row, the max-level text is
                // shown instead.
                float nextRatio = (float)(item.itemVO.nextGrowUpVO.ratio - item.itemVO.growUpVO.ratio) / 100f;
                lab_fabaoNextRate.text = LanguageManager.GetWord("TianGongView_600") + currRatio + "% " + string.Format("[03cc04]{0}[-]", ("+" + nextRatio + "%"));
            }
            else
            {
                lab_fabaoNextRate.text = LanguageManager.GetWord("TianGongView_800") + string.Format("[03cc04]{0}[-]", LanguageManager.GetWord("TianGongView_900"));
            }
            trumpItem.setTrumpVO(item.itemVO.trumpVO, true);
        }


        protected override void HandleAfterOpenView()
        {
            // Rebuilding runs first; the selected highlight is then set again on the kept
            // selection.
            updateItemList();
            if (currSelectItem != null)
            {
                currSelectItem.selected = true;
            }
        }

        void OpenTianGongPropertyView(GameObject go)
        {
            Singleton<TianGongProperty>.Instance.OpenView();
        }

        void OnOpenTrumpSelectView(GameObject go)
        {
            Singleton<TianGongSelectTrumpView>.Instance.OpenView();
        }

        void OnOpenTGSuit(GameObject go)
        {
            Singleton<TianGongSuitView>.Instance.OpenView();
        }

        void OnOpenLevelUp(GameObject go)
        {
            Singleton<TianGongLevelUpView>.Instance.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            // Registered here and removed in CancelUpdateHandler with the same handler, so the
            // subscription is not doubled.
            Singleton<TianGongMode>.Instance.dataUpdatedWithParam += UpdateTianGongModeHandlerParm;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TianGongMode>.Instance.dataUpdatedWithParam -= UpdateTianGongModeHandlerParm;
        }

        void UpdateTianGongModeHandlerParm(object sender, int type, object param)
        {
            TianGongItemVO vo = null;
            TianGongItem item = null;
            switch (type)
            {
                case TianGongMode.TIANGONG_VO_UPDATE:
                    vo = param as TianGongItemVO;
                    // Looks up the item by the VO's id; the detail pane is redrawn only when that
                    // id is the current selection.
                    item = Singleton<TianGongView>.Instance.tiangongItemDic[vo.pvo.id];
                    item.itemVO = vo;
                    item.reset();
                    if(currSelectItem != null && vo.pvo.id == currSelectItem.itemVO.pvo.id)
                    {
                        onTiangongItemSelect(item);
                    }
                    break;
                case TianGongMode.TIANGONG_ALL_FIGHT_POINT_UPDATE:
                    updateFightPoint();
                    break;
                case TianGongMode.TIANGONG_SUIT_ACTIVE_NUM_UPDATE:
                    // param is the suit count boxed by the suitActiveNum setter.
                    lab_PointNum.text = param.ToString();
                    break;
            }
        }


    }
}
