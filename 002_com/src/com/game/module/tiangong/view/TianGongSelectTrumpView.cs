/*
 * Lists the player's artifacts so one can be mounted on the selected palace. Artifacts with a rent
 * time, or held in a TianGongMode.ConflictGrounTypeList group, are shown disabled after the
 * others; artifacts mounted on another palace are left out. Clicking toggles a single selection,
 * marked by img_gou, which Update keeps over the chosen tile. A disabled tile can be unlocked
 * after a confirm dialog. OnSelectOK then sends an inlay request (first clearing the rent time and
 * group membership of an unlocked artifact), or a removal request when the previous artifact was
 * deselected.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Tips;
using com.game.module.tiangong.view;
using UnityEngine;
using com.game.vo;
using Com.Game.Module.Waiting;
using Com.Game.Module.Trump;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.module.SystemData;
using com.game.Public.Message;
using com.game.module.test;
namespace com.game.module.tiangong.view
{
    public class TianGongSelectTrumpView : BaseView<TianGongSelectTrumpView>
    {
        private Button btn_ok;
        private UIGrid grid;
        private GameObject btn_fabao_Template;
        private UISprite img_gou;

        /// <summary>
        /// Currently chosen tile, or null when nothing is chosen.
        /// </summary>
        private TrumpContainer currSelectTrump;

        /// <summary>
        /// Every created tile keyed by artifact Id, enabled or not; used to preselect the palace's
        /// current artifact.
        /// </summary>
        private Dictionary<ulong,TrumpContainer> itemList = new Dictionary<ulong, TrumpContainer>();

        // 法宝组里未启用的法宝加入此法宝列表
        private Dictionary<ulong, TrumpVo> enabledTrumpDic = new Dictionary<ulong, TrumpVo>();

        public override string url
        {
            get { return "UI/TianGong/TianGongSelectTrumpView.assetbundle"; }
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
            Button btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = delegate { CloseView(); };

            grid = FindInChild<UIGrid>("panel/grid");
            btn_fabao_Template = FindChild("panel/grid/btn_fabao");
            img_gou = FindInChild<UISprite>("panel/img_gou");
            btn_ok = FindInChild<Button>("btn_ok");
            btn_ok.onClick = OnSelectOK;

            List<TrumpVo> list = Singleton<TrumpMode>.Instance.GetAllTrump(true);
            TianGongItemVO tianGongItemVO = Singleton<TianGongMode>.Instance.selectTianGongVO;
            enabledTrumpDic = new Dictionary<ulong, TrumpVo>();
            itemList = new Dictionary<ulong, TrumpContainer>();
            for (int i = 0; i < list.Count; ++i)
            {
                TrumpVo vo = list[i];
                // 天神给的法宝不加入此列表
                if (vo.pTrump.rentUnixtime > 0)
                {
                    // Rent is checked before groups and each path continues, so this loop adds
                    // each artifact to the dictionary at most once.
                    enabledTrumpDic.Add(vo.Id, vo);
                    continue;
                }

                bool isConflictInGroup = false;
                foreach (var id in TianGongMode.ConflictGrounTypeList)
                {
                    // One matching group is enough to show the artifact disabled.
                    if (Singleton<TrumpChoiceMode>.Instance.checkGrounpListHaveTrump(id, (uint)vo.Id))
                    {
                        enabledTrumpDic.Add(vo.Id, vo);
                        isConflictInGroup = true;
                        break;
                    }
                }
                if (isConflictInGroup)
                    continue;

                //过滤掉已装备的法宝 如果过滤掉的是当前天宫的法宝则不过滤掉
                if (Singleton<TianGongMode>.Instance.checkHaveTrump(vo.trumpId) && (tianGongItemVO.trumpVO == null || tianGongItemVO.trumpVO.trumpId != vo.trumpId))
                {
                    continue;
                }
                GameObject go = NGUITools.AddChild(grid.gameObject, btn_fabao_Template);
                go.SetActive(true);
                // The TrumpContainer goes on the tile's "item" child, is set up with
                // initContainer(0.5f), and is keyed by Id below.
                TrumpContainer trumpItem = go.transform.Find("item").gameObject.AddComponent<TrumpContainer>().initContainer(0.5f);
                trumpItem.setTrumpVO(vo,true);
                // trumpItem is declared inside the loop body, so each lambda captures its own tile
                // and selects itself.
                trumpItem.onClick = (e)=>
                {
                    OnSelectItemHandler(trumpItem);
                };
                itemList[vo.Id] = trumpItem;
            }

            // 屏蔽已出战的法宝
            foreach (var vo in enabledTrumpDic.Values) {
                GameObject go = NGUITools.AddChild (grid.gameObject, btn_fabao_Template);
                go.SetActive (true);
                TrumpContainer trumpItem = go.transform.Find ("item").gameObject.AddComponent<TrumpContainer> ().initContainer (0.5f);
                trumpItem.setTrumpVO (vo,true);
                trumpItem.setEnabled (false);

                // Clicks on disabled tiles go to OnTrumpOutClick instead of selecting.
                trumpItem.onClick = OnTrumpOutClick;
                itemList [vo.Id] = trumpItem;
            }
			

            grid.Reposition();

            // Preselects the palace's current artifact by looking up its uint id against the ulong
            // keys; if it has no tile, the check mark is hidden.
            uint select_trumpId = Singleton<TianGongMode>.Instance.selectTianGongVO.pvo.trumpId;
            if (itemList.ContainsKey(select_trumpId))
            {
                TrumpContainer item = itemList[select_trumpId];
                OnSelectItemHandler(item);
            }
            else
            {
                NGUITools.SetActive(img_gou,false);
            }
        }

        private void OnTrumpOutClick(GameObject go)
        {
            TrumpContainer trumpItem = go.GetComponent<TrumpContainer>();
            uint rentUnixtime = trumpItem.trumpVo.pTrump.rentUnixtime;
            // 30分钟
            if ((ServerTime.Instance.Timestamp - rentUnixtime) < 1800)
            {
                MessageManager.Show(LanguageManager.GetWord("TianGongSelectTrumpView_200"),
                    MessageManager.ShowType.NORMAL);
                return;
            }

            // After confirmation the tile is enabled, its click switches to normal selection, and
            // it is selected at once; nothing is sent until OK.
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("TianGongSelectTrumpView_300"), "OK_CANCEL", new ClickCallback(() =>
            {
                trumpItem.setEnabled(true);
                trumpItem.onClick = (e) => {
                    OnSelectItemHandler(trumpItem);
                };
                OnSelectItemHandler(trumpItem);
            }));
        }

        private void OnSelectItemHandler(TrumpContainer item)
        {
            // The old highlight is cleared first so only one tile is highlighted.
            if (currSelectTrump != null)
            {
                NGUITools.SetActive(currSelectTrump.highLight,false);
            }
            // Clicking the chosen tile again deselects it and hides the check mark.
            if (currSelectTrump == item)
            {
                NGUITools.SetActive(img_gou,false);
                currSelectTrump = null;
            }
            else
            {
                currSelectTrump = item;
                NGUITools.SetActive(currSelectTrump.highLight,true);
                NGUITools.SetActive(img_gou,true);
            }
        }

        public override void Update()
        {
            if (img_gou != null && currSelectTrump != null)
            {
                // Copies the tile's position each frame so the mark stays on the chosen tile.
                img_gou.transform.position = currSelectTrump.transform.position;
            }
        }

        private void OnSelectOK(GameObject go)
        {
            byte tiangongID = Singleton<TianGongMode>.Instance.selectTianGongVO.pvo.id;

            uint old_trumpId = Singleton<TianGongMode>.Instance.selectTianGongVO.pvo.trumpId;
            // 如果没有装备，且之前没有装备法宝
            if ((currSelectTrump == null && old_trumpId == 0)||(currSelectTrump != null && currSelectTrump.trumpVo.Id == old_trumpId))
            {
                CloseView();
                return;
            }

            if (currSelectTrump != null)
            {
                    // A waiting view is opened before the request is sent.
                    Singleton<WaitingView>.Instance.OpenView();
                    // An unlocked artifact is freed locally first: its rent time is cleared, and
                    // it is removed from every conflicting group that holds it.
                    if (enabledTrumpDic.ContainsKey(currSelectTrump.trumpVo.Id))
                    {
                        TrumpVo trumpVo = currSelectTrump.trumpVo;
                        if (trumpVo.pTrump.rentUnixtime > 0)
                        {
                            trumpVo.pTrump.rentUnixtime = 0;
                        }
                        foreach (var mapPair in TianGongMode.ConflictGrounTypeList)
                        {
                            LingBaoGroupVO vo = Singleton<LingBaoGroupMode>.Instance.groupDic[mapPair];
                            if (vo.CheckTrumpByID(trumpVo.pTrump.id))
                            {
                                vo.RemoveTrumpID(trumpVo.pTrump.id);
                            }
                        }
                    }
                    // The ulong Id is converted with TrumpVo.long2int for the request.
                    Singleton<TianGongControl>.Instance.TiangongInlayTrump(tiangongID, TrumpVo.long2int(currSelectTrump.trumpVo.Id));
            }
            else if (old_trumpId != 0){
                Singleton<WaitingView>.Instance.OpenView();
                Singleton<TianGongControl>.Instance.TiangongRemoveTrump(tiangongID);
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
            // itemList is created where the field is declared and again in Init, and it is set to null here.
            itemList.Clear();
            itemList = null;
        }
    }
}
