/*
 * Drives the equipment mark panel: a row of equipment toggles, six mark holes for the selected
 * item, and a middle area that shows either the summon costs or, when a mark is waiting to be
 * embedded on that item, its details and a recycle button. Opening the view sends MarkControl
 * request 13 and selects the first toggle, which sets curSelectEquipId; every later redraw and
 * request reads that id. Buttons send MarkControl requests 14 to 17 or the ten-summon request.
 * Replies come back through MarkMode.dataUpdated: code 18 refreshes only the wakan label, while
 * code 13 redraws everything, refreshes an open upgrade alert and runs updateCallback once.
 */
using com.net.interfaces;
using Proto;
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.consts;
using com.game.utils;
using com.game.module.effect;
using com.game.vo;
using com.u3d.bases.display.character;
using com.game.Public.Confirm;
using com.game.Public.Message;
using PCustomDataType;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    class MarkView : BaseView<MarkView>
    {
        GameObject summonGo;
        GameObject recycleGo;
        GameObject alertGo;

        UILabel txtWakan;
        UILabel txtEquipName;
        GameObject[] equipObjList;

        GameObject[] holeGoList;

        //召唤Item 信息
        GameObject useItemGo, useDiamGo;
        UISprite equipIcon;
        UILabel txtEquipdesc, txtItem, txtDiam, txtLeftCount;
        ItemContainer ic;
        public Button btnSummon, btn_summonTen;

        //回收Item信息
        UILabel txtMarkName, txtAttrBase, txtAttrAdd, txtMarkLvMax, txtRecycleWakan;
        Button btnRecycle;

        /// <summary>
        /// Id of the equipment picked by the toggles. It is set only in onEquipSelectChange and
        /// used for hole lookups, the pending-mark lookup and every request.
        /// </summary>
        uint curSelectEquipId;
        private byte awaken = 0, embed = 0;     //开启格子数量 , 镶嵌数量
        byte upHoleIndex;   //当前升级孔座Index
        
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }
        protected override void Init()
        {
            GameObject childOne = this.FindChild("right/equipList/1");
            UIGrid grid = FindInChild<UIGrid>("right/equipList");

            // There are always six equipment slots. Existing grid children are reused. For an
            // index past the grid's child count, a copy of slot 0 is added under the same parent,
            // which needs the grid to have at least one child.
            equipObjList = new GameObject[6];
            for (int i = 0; i < equipObjList.Length; i++)
            {
                if (i >= grid.transform.childCount)
                {
                    equipObjList[i] = NGUITools.AddChild(equipObjList[0].transform.parent.gameObject, equipObjList[0]);
                }
                else
                {
                    equipObjList[i] = grid.transform.GetChild(i).gameObject;
                }

                equipObjList[i].GetComponent<UIToggle>().onStateChange = onEquipSelectChange;
                equipObjList[i].FindInChild<UILabel>("name").text = LanguageManager.GetWord("Equip.Pos" + GoodsConst.equipSortList[i]);

                equipObjList[i].FindChild("hhhd").SetActive(false);

                // The slot is renamed to its equipment position from GoodsConst.equipSortList.
                // onEquipSelectChange parses this name back to find the equipped item, so it must
                // stay numeric.
                equipObjList[i].name = (GoodsConst.equipSortList[i]).ToString();
                // Slots whose position holds no equipment are hidden, and Reposition then packs
                // the visible ones.
                equipObjList[i].SetActive(RoleMode.Instance.getEquipByPos(uint.Parse(equipObjList[i].name)) != null);
            }
            grid.Reposition();

            GameObject holeGO;

            UIGrid holeGrid = FindInChild<UIGrid>("left/holeList");
            // Six holes, named "1" to "6". onBtnUpClick and onBtnReplaceClick parse a hole's name
            // as its 1-based index, so a cloned hole must be renamed here.
            holeGoList = new GameObject[6];
            for (int i = 0; i < holeGoList.Length; i++)
            {
                holeGO = FindChild("left/holeList/" + (i + 1));
                if (holeGO == null)
                {
                    holeGoList[i] = NGUITools.AddChild(holeGoList[0].transform.parent.gameObject, holeGoList[0]);
                    holeGoList[i].name = (i + 1).ToString();
                }
                else
                {
                    holeGoList[i] = holeGO;
                }
                //初始化镶嵌hole
                holeGoList[i].FindInChild<Button>("btn_up").onClick = onBtnUpClick;
                holeGoList[i].FindInChild<Button>("btn_replace").onClick = onBtnReplaceClick;
                holeGoList[i].SetActive(true);
            }
            holeGrid.Reposition();
            alertGo = this.FindChild("alert");
            alertGo.SetActive(false);
            alertGo.FindInChild<Button>("btn_close").onClick = (GameObject go1) =>
            {
                alertGo.SetActive(false);
            };

            txtWakan = this.FindInChild<UILabel>("middle/lingli/name");
            txtEquipName = this.FindInChild<UILabel>("left/equipName/name");

            summonGo = this.FindChild("middle/summon");
            recycleGo = this.FindChild("middle/recycle");
            useItemGo = summonGo.FindChild("useItem");
            useDiamGo = summonGo.FindChild("useDiam");
            equipIcon = summonGo.FindInChild<UISprite>("equip/icon");
            txtEquipdesc = summonGo.FindInChild<UILabel>("equip/desc");

            txtItem = useItemGo.FindInChild<UILabel>("txtitem");
            txtDiam = useDiamGo.FindInChild<UILabel>("num");
            txtLeftCount = useDiamGo.FindInChild<UILabel>("desc");
            ItemContainer itemContainer = useItemGo.FindChild("item").AddMissingComponent<ItemContainer>();
            ic = itemContainer.initContainer();
            // Item 100064 is the same item whose bag count showSummonMark reads to choose between
            // item cost and diamond cost.
            txtItem.text = string.Format(LanguageManager.GetWord("MarkView_100"), BaseDataMgr.instance.GetDataById<SysItemVo>(100064u).name);
            btnSummon = summonGo.FindInChild<Button>("btn_summon");
            btnSummon.onClick = onBtnSummonClick;
            btn_summonTen = summonGo.FindInChild<Button>("btn_summonTen");
            btn_summonTen.onClick = onBtnSummonTenClick;

            txtMarkName = recycleGo.FindInChild<UILabel>("info/name");
            txtAttrBase = recycleGo.FindInChild<UILabel>("info/baseAttr");
            txtAttrAdd = recycleGo.FindInChild<UILabel>("info/maxLv");
            txtMarkLvMax = recycleGo.FindInChild<UILabel>("info/attrAdd");
            txtRecycleWakan = recycleGo.FindInChild<UILabel>("num");
            btnRecycle = recycleGo.FindInChild<Button>("btn_recycle");
            btnRecycle.onClick = onBtnRecycleClick;

        }

        protected override void HandleAfterOpenView()
        {
            // Request 13's reply arrives as UPDATE_CODE_13. Setting toggle 0 fires
            // onEquipSelectChange, which picks the first equipment and draws the panel.
            MarkControl.Instance.request13(0);
            equipObjList[0].GetComponent<UIToggle>().value = true;
        }
        protected override void HandleBeforeCloseView()
        {
        }
        public override void RegisterUpdateHandler()
        {
            MarkMode.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            MarkMode.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == MarkMode.Instance)
            {
                if (code == MarkMode.Instance.UPDATE_CODE_18)
                {
                    updateWakan();
                }
                else if(code == MarkMode.Instance.UPDATE_CODE_13)
                {
                    updateAll(RoleMode.Instance.getEquipById(curSelectEquipId));
                    // An open upgrade alert is redrawn so its level, attribute and cost match the
                    // new data. upHoleIndex still names the hole being upgraded.
                    if (alertGo.activeSelf) showUpAlert();
                    if (updateCallback != null)
                    {
                        // The callback is cleared after one call, so it runs only on the next code
                        // 13 update.
                        updateCallback();
                        updateCallback = null;
                    }
                }
            }
        }

        /// <summary>
        /// UIToggle.current is the toggle whose state just changed, and its name is the equipment
        /// position set in Init. The selected slot's label turns white and the deselected one's
        /// turns brown.
        /// </summary>
        private void onEquipSelectChange(bool state)
        {
            if (state)
            {
                PGoods pGoods = RoleMode.Instance.getEquipByPos(uint.Parse(UIToggle.current.gameObject.name));
                this.curSelectEquipId = pGoods.id;
                updateAll(pGoods);
                
                NGUITools.FindInChild<UILabel>(UIToggle.current.gameObject, "name").color = ColorConst.WHITE_COLOR;
            }
            else
            {
                NGUITools.FindInChild<UILabel>(UIToggle.current.gameObject, "name").color = ColorConst.BROWN_COLOR;
            }
        }

        /// <summary>
        /// Order matters: showEquipDetails recounts the holes, and showSummonMark then draws the
        /// middle area for the same curSelectEquipId.
        /// </summary>
        private void updateAll(PGoods goods)
        {
            updateWakan();
            showEquipDetails(goods);
            showSummonMark();
        }


        private void showEquipDetails(PGoods pgoods)
        {
            SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pgoods.goodsId);
            // Name colour and strengthen level come from the first entry of pgoods.equip.
            txtEquipName.text = string.Format("{0} {1}", ColorUtils.GetEquipColor(pgoods.equip[0].color, equipVo.name), ColorUtils.GetColorText("[FED600]", "+" + pgoods.equip[0].stren));
            equipIcon.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            equipIcon.spriteName = equipVo.icon.ToString();
            equipIcon.MakePixelPerfect();

            // updateHoleList must run before the description line so that embed and awaken hold
            // this item's counts and not the last item's.
            updateHoleList(pgoods);
            txtEquipdesc.text = string.Format(LanguageManager.GetWord("MarkView_200"),embed,awaken);
        }

        private void updateWakan()
        {
             txtWakan.text = string.Format(LanguageManager.GetWord("MarkView_300"), MarkMode.Instance.wakan);
        }

        private void updateHoleList(PGoods pgoods)
        {
            // Both counters are reset, then setHole increments them hole by hole. awaken counts
            // holes the player's level has opened, and embed counts the open holes that hold a
            // mark. For example, four opened holes with two marks gives the description 2 and 4.
            awaken = 0;
            embed = 0;
            for (int i = 0; i < holeGoList.Length; i++)
            {
                setHole(holeGoList[i], getEquipMarkByHoleIndex(pgoods, (byte)(i + 1)),(byte)(i+1));
            }
        }

        /// <summary>
        /// Scans the first equip entry's marks for the one at the 1-based hole pos. null means the
        /// hole is empty.
        /// </summary>
        private PMarks getEquipMarkByHoleIndex(PGoods pgoods, byte pos)
        {

            foreach(PMarks pmarks in pgoods.equip[0].marks)
            {
                if (pmarks.pos == pos)
                {
                    return pmarks;
                }
            }
            return null;
        }

        private void setHole(GameObject go, PMarks pMarks = null, byte holeIndex = 1)
        {
            UILabel name = go.FindInChild<UILabel>("name");
            UILabel attr = go.FindInChild<UILabel>("attr");
            UILabel status = go.FindInChild<UILabel>("status");

            Button btn_up = go.FindInChild<Button>("btn_up");
            Button btn_replace = go.FindInChild<Button>("btn_replace");
            // A hole stays locked while its open level from MarkMode is above the player's level.
            // It then shows only the required level, has no buttons and is not counted in awaken.
            if (MarkMode.Instance.getMarkOpenLv(holeIndex) > MeVo.instance.Level)
            {
                //未开孔
                name.SetActive(false);
                attr.SetActive(false);
                btn_replace.SetActive(false);
                btn_up.SetActive(false);
                status.SetActive(true);
                status.text = string.Concat("[a3a3a3]", string.Format(LanguageManager.GetWord("MarkView_400"), MarkMode.Instance.getMarkOpenLv(holeIndex)), "[-]");
                return;
            }
            awaken++;
            if (pMarks != null)
            {
                embed++;
            }

            btn_replace.SetActive(true);
            btn_up.SetActive(true);

            // The embed/replace button is enabled only while a mark is waiting to be embedded on
            // this equipment.
            bool flag = MarkMode.Instance.getUnEmbedMarksById(curSelectEquipId) == null ? false : true;
            btn_replace.isEnabled = flag;

            status.SetActive(pMarks == null);
            // An empty open hole hides the upgrade button and labels the other button for
            // embedding. A filled hole shows the mark's name, level and attribute, and labels it
            // for replacing.
            if (pMarks == null)
            {
                name.SetActive(false);
                attr.SetActive(false);
                status.SetActive(true);
                status.text = "[03cc04]" + LanguageManager.GetWord("MarkView_500") + "[-]";
                btn_replace.label.text = LanguageManager.GetWord("MarkView_600");
                btn_up.SetActive(false);
            }
            else
            {
                name.SetActive(true);
                attr.SetActive(true);
                status.SetActive(false);
                btn_replace.label.text = LanguageManager.GetWord("MarkView_700");
                SysMarkVo markVo = BaseDataMgr.instance.GetDataById<SysMarkVo>(pMarks.markId);
                // Quality indexes ColorUtils.ColorStrings to colour the level text the same way as
                // the mark name.
                string color = ColorUtils.ColorStrings[markVo.quality] + "{0}[-]";
                name.text = MarkMode.Instance.getMarkNameWithColor(markVo) + string.Format(color, string.Format(" Lv.{0}/{1}", pMarks.lvl, markVo.lvl_limit));
                int[] attrs = StringUtils.GetStringToInt(markVo.value);
                // The attribute grows linearly: base attrs[0] plus attrs[1] for each level after
                // the first. With attrs = [10, 5] at Lv.3, it shows 10 + 5 × 2 = 20.
                attr.text = string.Format("{0}：{1}", VoUtils.GetRoleAttr(markVo.attr), attrs[0] + attrs[1] * (pMarks.lvl - 1));
            }
        }

        private void showSummonMark()
        {
            // A pending unembedded mark switches the middle area from summon to recycle. Only one
            // of the two is active.
            PEquipMark pEquipMark = MarkMode.Instance.getUnEmbedMarksById(curSelectEquipId);
            summonGo.SetActive(pEquipMark == null);
            recycleGo.SetActive(pEquipMark != null);

            if (pEquipMark == null)
            {
                //召唤服务器数据
                int itemNum = GoodsMode.Instance.getGoodsCountInBag(100064u);
                // Cost priority: a free summon comes first, then the summon item if the bag holds
                // any, otherwise the diamond price. The free and diamond cases both show
                // MarkMode.remainTime with different texts.
                if (MarkMode.Instance.isMarkFree)
                {
                    //免费
                    useItemGo.SetActive(false);
                    useDiamGo.SetActive(true);

                    txtDiam.text = "[03cc04]" + LanguageManager.GetWord("MarkView_800");
                    txtLeftCount.text = string.Format(LanguageManager.GetWord("MarkView_900"), MarkMode.Instance.remainTime);
                }
                else
                {
                    if (itemNum > 0)
                    {
                        useItemGo.SetActive(true);
                        useDiamGo.SetActive(false);
                        ic.setGoods(100064u, 0, true);
                        ic.updateGoodsSprite();
                        ic.setItemCount((uint)itemNum, true, false);
                    }
                    else
                    {
                        useItemGo.SetActive(false);
                        useDiamGo.SetActive(true);

                        txtDiam.text = MarkMode.Instance.price.ToString();
                        txtLeftCount.text = string.Format(LanguageManager.GetWord("MarkView_1000"), MarkMode.Instance.remainTime);
                    }
                }

            }
            else
            {
                SysMarkVo markVo = BaseDataMgr.instance.GetDataById<SysMarkVo>(pEquipMark.markId);

                txtMarkName.text = MarkMode.Instance.getMarkNameWithColor(markVo);
                int[] attrs = StringUtils.GetStringToInt(markVo.value);
                txtAttrBase.text = string.Format(LanguageManager.GetWord("MarkView_1100"), string.Format("{0}+{1}", VoUtils.GetRoleAttr(markVo.attr), attrs[0]));
                txtAttrAdd.text = string.Format(LanguageManager.GetWord("MarkView_1200"), attrs[1]);
                txtMarkLvMax.text = string.Format(LanguageManager.GetWord("MarkView_1300"), markVo.lvl_limit);
                // The recycle label shows the mark's power value from its config row.
                txtRecycleWakan.text = string.Format(LanguageManager.GetWord("MarkView_1400"), markVo.power);
            }

        }

        private void onBtnUpClick(GameObject go)
        {
            // The button's parent is the hole object named "1" to "6" in Init, so its name is the
            // hole index used later by showUpAlert.
            upHoleIndex = byte.Parse(go.transform.parent.name);
            showUpAlert();
        }

        private void onBtnReplaceClick(GameObject go)
        {
            byte holeIndex = byte.Parse(go.transform.parent.name);
            PGoods pgoods = RoleMode.Instance.getEquipById(curSelectEquipId);
            PMarks pMarks = getEquipMarkByHoleIndex(pgoods, holeIndex);
            // An empty hole embeds the pending mark right away. An occupied hole first asks to
            // confirm replacing the old mark with the new one, then sends the same request 16.
            if (pMarks == null)
            {
                request16(holeIndex);
            }
            else
            {
                PEquipMark pEquipMark = MarkMode.Instance.getUnEmbedMarksById(curSelectEquipId);
                SysMarkVo newMarkVo = BaseDataMgr.instance.GetDataById<SysMarkVo>(pEquipMark.markId);
                SysMarkVo oldMarkVo = BaseDataMgr.instance.GetDataById<SysMarkVo>(pMarks.markId);

                string msg = string.Format(LanguageManager.GetWord("MarkView_1500"), MarkMode.Instance.getMarkNameWithColor(oldMarkVo), MarkMode.Instance.getMarkNameWithColor(newMarkVo));
                ConfirmMgr.Instance.ShowOkCancelAlert(msg, "OK_CANCEL", () => { request16(holeIndex); });
            }
        }

        void request16(byte holeIndex)
        {
            MarkControl.Instance.request16(curSelectEquipId, holeIndex);
        }

        private void onBtnSummonClick(GameObject go)
        {
            MarkControl.Instance.request14(curSelectEquipId);
            // The waiting view is tied to btnSummon, the button that sent the request.
            Singleton<WaitingView>.Instance.DelayOpenView(btnSummon);
        }

        private void onBtnSummonTenClick(GameObject go)
        {
            // A ten-summon is sent only after the player confirms the alert, and its waiting view
            // is tied to btn_summonTen.
            ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("MarkView_2200"), "MARK_TEN", () => { MarkControl.Instance.ReqSmeltCallMarkTen(curSelectEquipId); Singleton<WaitingView>.Instance.DelayOpenView(btn_summonTen); });
        }


        private void onBtnRecycleClick(GameObject go)
        {
            PEquipMark pEquipMark = MarkMode.Instance.getUnEmbedMarksById(curSelectEquipId);
            SysMarkVo markVo = BaseDataMgr.instance.GetDataById<SysMarkVo>(pEquipMark.markId);
            // Marks of quality 3 or higher need a confirmation before recycling. Lower-quality
            // marks go straight to request 15.
            if (markVo.quality >= 3)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("MarkView_1600"), "Mark_Recycle", () => { request15(); });
            }
            else
            {
                request15();
            }
        }

        private void request15()
        {
            // The waiting view opens before request 15 is sent and is tied to btnRecycle.
            Singleton<WaitingView>.Instance.DelayOpenView(btnRecycle);
            MarkControl.Instance.request15(curSelectEquipId);
        }

        /// <summary>
        /// Reads upHoleIndex set by onBtnUpClick. The upgrade button only shows on holes that hold
        /// a mark, so pMarks is expected to be found here. This method also runs again after each
        /// code 13 update while the alert is open.
        /// </summary>
        private void showUpAlert()
        {
            PGoods pgoods = RoleMode.Instance.getEquipById(curSelectEquipId);
            PMarks pMarks = getEquipMarkByHoleIndex(pgoods, upHoleIndex);

            alertGo.SetActive(true);

            UILabel name = alertGo.FindInChild<UILabel>("name");
            UILabel attr1 = alertGo.FindInChild<UILabel>("attr/attr1");
            UILabel attr2 = alertGo.FindInChild<UILabel>("attr/attr2");
            UILabel consume = alertGo.FindInChild<UILabel>("attr/consume");
            UILabel full = alertGo.FindInChild<UILabel>("full");
            GameObject attr = alertGo.FindChild("attr");
            Button btn_up = alertGo.FindInChild<Button>("btn_up");

            SysMarkVo markVo = BaseDataMgr.instance.GetDataById<SysMarkVo>(pMarks.markId);


            // At or above lvl_limit, the next-level panel is hidden, the full panel is shown and
            // the upgrade button is disabled.
            bool isFullLv = pMarks.lvl >= markVo.lvl_limit;
            attr.SetActive(!isFullLv);
            full.SetActive(isFullLv);
            btn_up.isEnabled = !isFullLv;

            name.text = MarkMode.Instance.getMarkNameWithColor(markVo);
            int[] attrs = StringUtils.GetStringToInt(markVo.value);
            // The current-level text goes to both the full panel and attr1. attr2 previews the
            // next level, which adds exactly attrs[1]. With attrs = [10, 5] at Lv.2, it shows 15
            // now and 20 (+5) next.
            alertGo.FindInChild<UILabel>("full/attr").text = attr1.text = string.Format("Lv.{0}\n", pMarks.lvl) + string.Format("{0}：{1}", VoUtils.GetRoleAttr(markVo.attr), (attrs[0] + attrs[1] * (pMarks.lvl - 1)));
            attr2.text = string.Format("Lv.{0}\n", (pMarks.lvl + 1)) + string.Format("{0}：{1}", VoUtils.GetRoleAttr(markVo.attr), (attrs[0] + attrs[1] * (pMarks.lvl))) + "[03cc04]" + "(+" + attrs[1] + ")" + "[-]";
            // The cost line is green when the current wakan covers upNeedWakan and red when it
            // does not.
            int upNeedWakan = MarkMode.Instance.getMarkUpNeedWakan(pMarks);
            consume.text = isFullLv ? string.Format("[FED600]{0}[-]", LanguageManager.GetWord("MarkView_1700")) : string.Format(LanguageManager.GetWord("MarkView_1800"), upNeedWakan) +"\n"+ string.Format(LanguageManager.GetWord("MarkView_1900"), upNeedWakan <= MarkMode.Instance.wakan? string.Format("[03cc04]{0}[-]", MarkMode.Instance.wakan) : string.Format("[db0d0d]{0}[-]",MarkMode.Instance.wakan));
            // onClick is replaced on every redraw, so the closure holds that redraw's upNeedWakan
            // and isFullLv. Wakan is read again at click time, and a shortfall or full level shows
            // an error instead of sending request 17.
            btn_up.onClick = (GameObject go) =>
            {
                if (upNeedWakan > MarkMode.Instance.wakan)
                {
                    MessageManager.ShowError(LanguageManager.GetWord("MarkView_2000"));
                    return;
                }
                if (isFullLv)
                {
                    MessageManager.ShowError(LanguageManager.GetWord("MarkView_2100"));
                    return;
                }
                MarkControl.Instance.request17(curSelectEquipId, upHoleIndex);
            };
            
        }


        public void AddEffect()
        {
            // The UI effect is parented to the summon equipment icon, reset to its origin at unit
            // scale and put on the TopUI layer.
            EffectMgr.Instance.CreateUIEffect("30041", Vector3.zero, () => { }, true,
                (GameObject obj) =>
                {
                    obj.transform.parent = equipIcon.transform;
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localScale = Vector3.one;
                    NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
                }, false, false);
        }




        #region 新手指引

        /// <summary>
        /// Used by the new-player guide. Returns the first equipment slot's Button, or null before
        /// Init has built the list.
        /// </summary>
        public Button GetGuideEquip()
        {
            Button btn = null;
            if (equipObjList != null && equipObjList.Length > 0)
            {
                btn = equipObjList[0].GetComponent<Button>();
            }
            return btn;
        }

        /// <summary>
        /// Returns the first hole's embed/replace button for the guide, or null before Init has
        /// built the holes.
        /// </summary>
        public Button GetGuideHole()
        {
            Button btn = null;
            if (holeGoList != null && holeGoList.Length > 0)
            {
                GameObject GO = holeGoList[0];
                btn = GO.FindInChild<Button>("btn_replace");
            }
            return btn;
        }

        #endregion
    }
}
