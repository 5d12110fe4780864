/*
 * Shows the player's equipment rows, the five rune holes of the chosen equipment and the owned
 * runes that fit the selected hole, and turns button clicks into inlay, remove, merge and one-key
 * requests to RuneControl or GoodsControl. HandleAfterOpenView loads the rune goods into allRune,
 * fills the equipment rows and selects the first row. From then on, toggle callbacks set
 * curSelectEquipId, curHoleFive, curUnEquipRune and curEquipRune, and the tips panel buttons read
 * them. The handlers keep at most one of curUnEquipRune (a bag rune) and curEquipRune (an inlaid
 * rune) set, and the operate and upgrade buttons branch on which one is set. GoodsMode and
 * RuneMode data events rebuild the lists, and closing the view clears the selection. One-key
 * upgrade simulates merging every usable rune, level by level, to build the request list and its
 * gold cost before asking the player to confirm.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    class RuneView : BaseView<RuneView>
    {
        

        override public ViewLayer layerType {
            get {
                return ViewLayer.NoneLayer;
            }
        }

        override public int panelID {
            get { return 52; }
        }

        /// <summary>
        /// Instance id of the selected equipment, parsed back from the row GameObject's name. 0
        /// means no selection, and HandleAfterOpenView only falls back to the first row when it is
        /// 0.
        /// </summary>
        public uint curSelectEquipId { get; private set; }
        override public bool isDestroy { get { return false; } }
        

        //============================================================================

        private GameObject tipsObj;
        /// <summary>
        /// Template cell (the grid's first child); showOwnRune clones it when the grid has fewer
        /// cells than matching runes.
        /// </summary>
        private GameObject runeGridItemBase;
        /// <summary>
        /// Fixed six equipment rows; initEquipList hides the rows beyond the equipment count.
        /// </summary>
        private GameObject[] equipObjList;
        /// <summary>
        /// Resized to the equipment count on every initEquipList, but only the first six slots are
        /// ever filled.
        /// </summary>
        private ItemContainer[] equipIcList;
        /// <summary>
        /// Sized to allRune.Count but filled only up to the number of runes that match the hole, so
        /// the trailing entries stay null.
        /// </summary>
        private ItemContainer[] runeIcList;
        private ItemContainer icTips;

        public Button btnOprate;//卸下；镶嵌
        public Button btnOneKeyOn;
        public Button btnOnekeyOff;

        private Button btnUp;
        private GameObject effectGo;

        /// <summary>
        /// Hole toggles; index i is the hole whose 1-based number is i + 1, matching curHoleFive.
        /// </summary>
        private GameObject[] runeHoleList;
        private UIScrollView runeScrollView;
        private UIGrid equipGrid;
        private UIGrid runeGrid;

        private UILabel txtEquipName;
        private UILabel txtRuneLimit;
        private UILabel txtTipsRuneName;
        private UILabel txtTipsRuneDesc;
        private UILabel txtTipsRuneAttr;
        private UILabel txtRule;

        /// <summary>
        /// Toggle of the bag rune picked in the scroll list; set only while the tips show a bag
        /// rune.
        /// </summary>
        public UIToggle curUnEquipRune;
        /// <summary>
        /// Container of the rune icon picked inside a hole; set only while the tips show an inlaid
        /// rune.
        /// </summary>
        public ItemContainer curEquipRune;
        /// <summary>
        /// Rune goods from the bag; reloaded on open and on goods updates, and null while the view
        /// is closed.
        /// </summary>
        private List<PCustomDataType.PGoods> allRune;

        protected override void Init()
        {
            txtRule = FindInChild<UILabel>("rule");
            ((UIWidgetContainer)NGUITools.FindInChild<UIWidgetContainer>(txtRule.gameObject, string.Empty)).onClick = delegate(GameObject obj1){
                global::com.game.Public.Rules.RulesView.instance.ShowWindow(panelID); 
            };
            tipsObj = FindChild("tips");
            // Tip icon container; its own tip popup is disabled because the surrounding panel
            // shows the details.
            icTips = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(tipsObj, "item")).initContainer();
            icTips.setTipsActive(false);
            txtTipsRuneName = NGUITools.FindInChild<UILabel>(tipsObj, "name");
            txtTipsRuneDesc = NGUITools.FindInChild<UILabel>(tipsObj, "desc");
            txtTipsRuneAttr = NGUITools.FindInChild<UILabel>(tipsObj, "attr");
            btnOprate = NGUITools.FindInChild<Button>(tipsObj, "btn_2");
            btnUp = NGUITools.FindInChild<Button>(tipsObj, "btn_1");
            UIWidgetContainer btnClose = NGUITools.FindInChild<Button>(tipsObj, "btn_close");
            ((UIWidgetContainer)btnClose).onClick = onTipsCloseClick;
            // Hidden until a rune is picked; showRuneTips opens it and onTipsCloseClick hides it.
            tipsObj.SetActive(false);

            // Slots whose child "equipList/N" is missing are cloned from slot 0, so "equipList/1"
            // must exist in the prefab.
            equipObjList = new GameObject[6];
            for (int i = 0; i < equipObjList.Length; i++)
            {
                GameObject temp = FindChild("equipList/"+ (i + 1));
                if (temp == null)
                {
                    // Clones take slot 0's parent and are named by their 1-based slot number, like
                    // the authored children.
                    equipObjList[i] = Object.Instantiate(equipObjList[0]) as GameObject;
                    equipObjList[i].transform.parent = equipObjList[0].transform.parent;
                    equipObjList[i].transform.localScale = Vector3.one;
                    equipObjList[i].transform.localPosition = Vector3.zero;
                    equipObjList[i].name = (i + 1).ToString();
                }
                else
                {
                    equipObjList[i] = temp;
                }
                equipObjList[i].SetActive(true);
            }
            equipGrid = FindInChild<UIGrid>("equipList");
            // Repositions after cloning so any added rows are laid out by the grid.
            equipGrid.Reposition();
            txtEquipName = FindInChild<UILabel>("info/name");
            txtRuneLimit = FindInChild<UILabel>("info/txt1");
            runeScrollView = FindInChild<UIScrollView>("down/scrollView");
            runeGrid = FindInChild<UIGrid>("down/scrollView/Grid");
            runeGridItemBase = FindChild("down/scrollView/Grid/1");

            // Holes are looked up as "five/1" to "five/5"; every one must exist, because the
            // toggle component is read at once.
            runeHoleList = new GameObject[5];
            for (int i = 0; i < runeHoleList.Length; i++)
            {
                runeHoleList[i] = FindChild("five/" + (i + 1));
                // All five holes share one handler, which finds the firing toggle by comparing it
                // against this array.
                runeHoleList[i].GetComponent<UIToggle>().onStateChange = onRuneHoleStateChange;
            }
              ((UIWidgetContainer)btnOprate).onClick = onBtnOprateClick;
              ((UIWidgetContainer)btnUp).onClick = onBtnUpClick;

            // Unlike the other buttons, these two are outside the tips panel and act on the whole
            // selected equipment.
            btnOneKeyOn = FindInChild<Button>("btn_onekey_on");
            ((UIWidgetContainer)btnOneKeyOn).onClick = delegate(GameObject obj) { OnOneKeyOn(); };
            // The button found as btn_onekey_off starts the upgrade-all flow in OnOneKeyUpgrade.
            btnOnekeyOff = FindInChild<Button>("btn_onekey_off");
            ((UIWidgetContainer)btnOnekeyOff).onClick = delegate(GameObject obj) { OnOneKeyUpgrade(); };
        }

        /// <summary>
        /// Loads the upgrade effect asynchronously and parents it under btnUp. Each load replaces
        /// the previous instance, so at most one effect object stays under the button. The isShow
        /// captured at call time decides the final active state.
        /// </summary>
        private void showEffect(bool isShow)
        {
            string url = UrlUtils.GetUIEffectUrl("30053");
            AssetManager.Instance.LoadAsset<GameObject>(url, (obj1) =>
            {
                GameObject parent = btnUp.gameObject;
                // The callback can run after the view has changed, so it stops if the button
                // object is gone.
                if (parent == null)
                {
                    return;
                }

                if (obj1 != null)
                {
                    if (effectGo != null)
                    {
                        Object.Destroy(effectGo);
                        effectGo = null;
                    }

                    effectGo = Object.Instantiate(obj1) as GameObject;
                    global::com.game.module.effect.CommonEffectControler.DoGameObject(effectGo, url);
                    // The effect takes the "Viewport" layer when the button is on the "NGUI"
                    // layer, and "TopUI" otherwise.
                    switch (LayerMask.LayerToName(parent.layer))
                    {
                        case "NGUI": NGUITools.SetLayer(effectGo, LayerMask.NameToLayer("Viewport")); break;
                        default: NGUITools.SetLayer(effectGo, LayerMask.NameToLayer("TopUI")); break;
                    }
                    effectGo.SetActive(false);
                    effectGo.name = "30053";

                    // Assigning transform.parent keeps the world transform and changes localScale,
                    // so the prefab's scale is saved and put back afterwards.
                    Vector3 scale = effectGo.transform.localScale;
                    effectGo.transform.parent = parent.transform;
                    effectGo.transform.localPosition = Vector3.zero;
                    effectGo.transform.localScale = scale;
                    effectGo.transform.localEulerAngles = Vector3.zero;
                    effectGo.SetActive(isShow);
                }

            });
        }
        /// <summary>
        /// 镶嵌所有
        /// </summary>
        private void OnOneKeyOn()
        {
            // Sends mode 1 with an empty list. Compare confirmUpgrade, which sends mode 3 with the
            // list computed locally.
            Singleton<RuneControl>.Instance.OnOneKey(curSelectEquipId, 1, new List<PCustomDataType.POneKeyGemUpgrade>());
        }

        /// <summary>
        /// Plan computed by OnOneKeyUpgrade, kept in a field so the later confirm callback sends
        /// exactly what the player saw priced.
        /// </summary>
        private List<PCustomDataType.POneKeyGemUpgrade> list;
        /// <summary>
        /// 升级所有
        /// </summary>
        private void OnOneKeyUpgrade()
        {
            int money = 0;
           
            list = getOneKeyInfo(ref money);
            // getOneKeyInfo returns null when the equipment or its config is missing, and an empty
            // list when no merge is reachable. Both show the same message.
            if (list == null || list.Count == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("RuneView_1400"), MessageManager.ShowType.NORMAL);
                return;
            }

            // Shows the total merge cost, green when the player's gold covers it and red
            // otherwise. confirmUpgrade runs only on OK.
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("RuneView_1500") + ColorUtils.GetColorText(MeVo.instance.gold >= money ? "[03cc04]" : "[db0d0d]", money.ToString()) +
                LanguageManager.GetWord("RuneView_1600"), "OK_CANCEL", confirmUpgrade);
        }

        private void confirmUpgrade()
        {
            Singleton<RuneControl>.Instance.OnOneKey(curSelectEquipId, 3, list);
        }

        private static Dictionary<string,int> re;
        private static Dictionary<string, int> rf; 

        /// <summary>
        /// 获取镶嵌或升级所有需要的所有符文合成的相关信息（升序）
        /// </summary>
        private List<PCustomDataType.POneKeyGemUpgrade> getOneKeyInfo(ref int money)
        {
            // Collects every usable rune id with a combined count (bag stacks plus copies already
            // inlaid), then hands the counts to getMergeListInfo, which fills money.
            List<PCustomDataType.POneKeyGemUpgrade> nList;
            PCustomDataType.PGoods equip = Singleton<RoleMode>.Instance.getEquipById(curSelectEquipId);
            if (equip == null)
            {
                return null;
            }
            SysEquipVo sysEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(equip.goodsId);
            if (sysEquipVo == null)
            {
                return null;
            }
            // Subtypes allowed in any hole of this equipment's position. No hole number is passed
            // here, unlike showOwnRune.
            List< byte> canUseRuneSubTypeList = Singleton<RuneMode>.Instance.getCanUseRuneSubType(sysEquipVo.pos);
            List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
            // Item ids of the runes inlaid in the selected equipment.
            List<uint> gemList = Singleton<RoleMode>.Instance.getEquipById(curSelectEquipId).equip[0].gemList;
            for (int i = 0; i < allRune.Count; i++)
            {
                PCustomDataType.PGoods rune = allRune[i];
                int subType = BaseDataMgr.instance.GetDataById<SysItemVo>(rune.goodsId).subtype;
                // Accepts runes whose subtype fits the equipment, and runes one merge below a
                // fitting rune (see isRightPiece).
                if (canUseRuneSubTypeList.Contains((byte)subType) || isRightPiece(rune, canUseRuneSubTypeList))
                {
                    bool isSame = false;
                    // Several bag stacks can share a goodsId, so later stacks add their count to
                    // the existing entry instead of adding a new one.
                    for (int j = 0; j < list.Count; j++)
                    {
                        if (list[j].key == rune.goodsId)
                        {
                            list[j].val += rune.count;
                            isSame = true;
                            break;
                        }
                    }
                    if (isSame)
                    {
                        continue;
                    }
                    PCustomDataType.PKeyValue keyValue = new PCustomDataType.PKeyValue();
                    keyValue.key = rune.goodsId;
                    keyValue.val = rune.count;

                    // Inlaid copies of the same item id are added once, when the id first appears.
                    // Example: stacks of 3 and 2 of item A with one A inlaid give 3 + 1 + 2 = 6.
                    for (int t = 0; t < gemList.Count; t++)
                    {
                        if (gemList[t] == keyValue.key)
                        {
                            keyValue.val++;
                        }
                    }
                    list.Add(keyValue);
                }
            }
            //计算所有符文最终合成多少
            nList = getMergeListInfo(list, out money);

            return nList;
        }

        /// <summary>
        /// 获取合成后的符文信息
        /// </summary>
        private List<PCustomDataType.POneKeyGemUpgrade> getMergeListInfo(List<PCustomDataType.PKeyValue> list, out int money)
        {
            // Uses the composite table, which maps an item id to the id of the item it merges
            // into. That target's formula gives the needed count and its other field gives the
            // gold per merge.
            money = 0;
            List<PCustomDataType.POneKeyGemUpgrade> lst = new List<PCustomDataType.POneKeyGemUpgrade>();
            var compositeRelations = BaseDataMgr.instance.getCompositeRelations();
            SysItemVo item;
            PCustomDataType.POneKeyGemUpgrade upgrade = null;
            // Passes run over target levels 1 to 10 in ascending order. Results written back into
            // list at level k can then feed level k + 1 merges in the next pass.
            for (var k = 1; k <= 10; k++)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    var curItem = BaseDataMgr.instance.GetDataById<SysItemVo>(list[i].key);
                    // Items with no merge target are skipped.
                    if (!compositeRelations.ContainsKey((uint)curItem.id))
                    {
                        continue;
                    }
                    item = BaseDataMgr.instance.GetDataById<SysItemVo>(compositeRelations[(uint)curItem.id]);
                    // formula is parsed to ints, and element 1 is how many source items one merge
                    // needs.
                    var needNum = StringUtils.GetArrayStringToInt(item.formula)[1];
                    // A merge is applied only in the pass matching the target's level, and only
                    // when enough source items exist.
                    if (item.lvl != k || needNum > (long)list[i].val)
                    {
                        continue;
                    }

                    bool isSame = false;
                    bool isDown = false;
                    //计算数量
                    PCustomDataType.PKeyValue keyValue = new PCustomDataType.PKeyValue();
                    keyValue.key = (uint)item.id;
                    // Number of target items produced by integer division. Example: 7 sources with
                    // needNum 3 give 2.
                    keyValue.val = (uint)((long)list[i].val / needNum);
                    // Results are grouped by subtype: each POneKeyGemUpgrade holds the gems of one
                    // subtype and is matched by the subtype of its first gem.
                    for (int j = 0; j < lst.Count; j++)
                    {
                        upgrade = lst[j];
                        if (upgrade.gems[0] != null)
                        {
                            var instance = BaseDataMgr.instance;
                            var gemKey = upgrade.gems[0].key;
                            var gemKeyData = instance.GetDataById<SysItemVo>(gemKey);
                            if (gemKeyData != null && gemKeyData.subtype == item.subtype)
                            {
                                isSame = true;
                                // Within the matching group, an existing entry for the same target
                                // id is increased instead of adding a second entry.
                                for (int c = 0; c < upgrade.gems.Count; c++)
                                {
                                    if (upgrade.gems[c].key == (uint)item.id)
                                    {
                                        isDown = true;
                                        upgrade.gems[c].val += (uint)((long)list[i].val / needNum);
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }
                    // No group has this subtype yet, so a new group is started.
                    if (!isSame)
                    {
                        upgrade = new PCustomDataType.POneKeyGemUpgrade();
                        lst.Add(upgrade);
                    }
                    if (!isDown)
                    {
                        upgrade.gems.Add(keyValue);
                    }

                    //更新合成后的符文数量
                    isSame = false;
                    // Adds the produced count to the working list (or appends a new entry), so the
                    // next level's pass can merge it further.
                    for (int c = 0; c < list.Count; c++)
                    {
                        if (list[c].key == keyValue.key)
                        {
                            list[c].val += keyValue.val;
                            isSame = true;
                        }
                    }
                    if (!isSame)
                    {
                        list.Add(keyValue);
                    }

                    // Gold is the target's other value times the count. Example: other "100" with
                    // 2 produced adds 200.
                    money += int.Parse(item.other) * ((int)keyValue.val);
                }
            }

            return lst;
        }

      
        /// <summary>
        /// 不属于该装备镶嵌洞，但比该洞低一级的符文
        /// </summary>
        private bool isRightPiece(PCustomDataType.PGoods rune, List<byte> list)
        {
            // True when the rune's merge target has a subtype in the allowed list. Runes with no
            // merge target give false.
            bool bRight = false;
            var compositeRelations = BaseDataMgr.instance.getCompositeRelations();
            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(rune.goodsId);
            if (compositeRelations.ContainsKey((uint)item.id))
            {
                SysItemVo upgradeItem = BaseDataMgr.instance.GetDataById<SysItemVo>(compositeRelations[(uint)item.id]);
                var lookUpSub = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)upgradeItem.id);
                if (list.Contains((byte)lookUpSub.subtype))
                {
                    bRight = true;
                }
            }
            return bRight;
        }

        protected override void HandleAfterOpenView()
        {
            // Reloads the bag runes on every open, because the view is not destroyed between
            // openings.
            allRune = Singleton<GoodsMode>.Instance.GetPGoodsByType(GoodsMode.GoodsType.Rune);
            initEquipList();
            if (equipGrid.transform.childCount > 0)
            {
                // Turns the first row on. The branch below handles a selection id that is still 0
                // afterwards, doing the same work as onEquipSelectChange.
                equipGrid.transform.GetChild(0).GetComponent<UIToggle>().value = true;
                if (curSelectEquipId == 0)
                {
                    curSelectEquipId = uint.Parse(equipGrid.transform.GetChild(0).name);
                    showEquipDetails(Singleton<RoleMode>.Instance.getEquipById(curSelectEquipId));
                    UIToggle holeToggle = runeHoleList[0].GetComponent<UIToggle>();
                    // If hole 1 is already on, no state-change callback will run, so curHoleFive
                    // and the rune list are set here directly. Otherwise turning it on goes
                    // through onRuneHoleStateChange.
                    if (holeToggle.value)
                    {
                        curHoleFive = 1;
                        showOwnRune();
                    }
                    else
                    {
                        holeToggle.value = true;
                    }
                    // Hides the tips and clears any rune selection left from earlier.
                    onTipsCloseClick(null);
                }
            }
        }

        /// <summary>
        /// Clearing the selection id makes the next open select the first equipment row again.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            curUnEquipRune = null;
            curEquipRune = null;
            curSelectEquipId = 0;
            allRune = null;
        }

        /// <summary>
        /// Paired with CancelUpdateHandler; both models report through DataUpdated.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RuneMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RuneMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only UPDATE_GOODS from GoodsMode reloads the runes and refreshes the rows and the
            // rune list.
            if (sender == Singleton<GoodsMode>.Instance)
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    allRune = Singleton<GoodsMode>.Instance.GetPGoodsByType(GoodsMode.GoodsType.Rune);
                    initEquipList();
                    showOwnRune();
                }
            }
            // Any RuneMode event refreshes the rows, the rune list and the selected equipment's
            // holes, then closes the tips, because the shown rune may have changed.
            if (sender == Singleton<RuneMode>.Instance)
            {
                initEquipList();
                showOwnRune();
                showEquipDetails(Singleton<RoleMode>.Instance.getEquipById(curSelectEquipId));
                onTipsCloseClick(null);
            }
        }

        private void initEquipList()
        {
            // Equipment is sorted with RuneMode.equipSort, so row order follows that sort. Only
            // six rows exist, and the rows past the equipment count are hidden.
            List<PCustomDataType.PGoods> equipList = Singleton<RoleMode>.Instance.getCommonEquipList();
            equipList.Sort(RuneMode.equipSort);
            equipIcList = new ItemContainer[equipList.Count];
            for (int i = 0; i < equipObjList.Length; i++)
            {
                GameObject go = equipObjList[i];
                if (i >= equipList.Count)
                {
                    go.SetActive(false);
                    continue;
                }
                go.SetActive(true);
                equipIcList[i] = showEquipListItem(go, equipList[i]);
            }
        }

        private ItemContainer showEquipListItem(GameObject go, PCustomDataType.PGoods pgoods)
        {
            // Returns null and leaves the row untouched when either argument is missing.
            if (go == null || pgoods == null)
            {
                return null;
            }
            go.SetActive(true);
            SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pgoods.goodsId);
            string posName = LanguageManager.GetWord("Equip.Pos" + vo.pos);
            NGUITools.FindInChild<UILabel>(go, "posName1").text = posName;
            UILabel posName2 = NGUITools.FindInChild<UILabel>(go, "select/posName2");
            posName2.text = posName;
            ItemContainer icEquip = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(go, "equip")).initContainer();
            icEquip.setTipsActive(false);
            icEquip.setGoods(pgoods.goodsId, pgoods.id);
            icEquip.updateGoodsSprite();
            // Disables the equipment icon's collider, so clicks reach the row's toggle instead.
            icEquip.GetComponent<BoxCollider>().enabled = false;
            // The row name carries the equipment instance id; onEquipSelectChange and
            // HandleAfterOpenView parse it back with uint.Parse.
            go.name = pgoods.id.ToString();
            go.GetComponent<UIToggle>().onStateChange =onEquipSelectChange;

            List<uint> gemList = pgoods.equip[0].gemList;
            // Clears all five mini rune icons first, so icons of runes that were removed do not
            // linger.
            for (int i = 0; i < 5; i++)
            {
                UISprite icon = NGUITools.FindInChild<UISprite>(go, "runes/" + (i + 1) + "/icon");
                icon.spriteName = string.Empty;
            }
            int level = 0;
            // Sums the levels of the inlaid runes for the row text. Example: runes of level 3 and
            // 5 show 8.
            foreach (uint tId in gemList)
            {
                SysItemVo temp = BaseDataMgr.instance.GetDataById<SysItemVo>(tId);
                level += temp.lvl;
                // getRuneHoleIndex is zero-based, and the child names are 1-based, hence + 1.
                int index = Singleton<RuneMode>.Instance.getRuneHoleIndex(temp) + 1;
                UISprite icon = NGUITools.FindInChild<UISprite>(go, "runes/" + index + "/icon");
                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                icon.spriteName = temp.icon.ToString();
            }
            string desc = string.Format(LanguageManager.GetWord("RuneView_100"), level);
            NGUITools.FindInChild<UILabel>(go, "desc1").text = desc;
            UILabel desc2 = NGUITools.FindInChild<UILabel>(go, "select/desc2");
            desc2.text = desc;
            // The "hhhd" child is shown when an inlaid rune can be upgraded or a bag rune can be
            // inlaid into this equipment.
            NGUITools.FindChild(go, "hhhd").SetActive(
                Singleton<RuneMode>.Instance.checkEquipHasRuneCanUp(pgoods) || Singleton<RuneMode>.Instance.checkEquipCanInlayRune(pgoods, allRune));
            return icEquip;
        }

        private void onEquipSelectChange(bool state)
        {
            // Reacts only when a row turns on; the row turning off in the same group is ignored.
            if (state)
            {
                // UIToggle.current is the toggle whose change fired this callback.
                curSelectEquipId = uint.Parse(UIToggle.current.gameObject.name);
                showEquipDetails(Singleton<RoleMode>.Instance.getEquipById(curSelectEquipId));
                // Resets to hole 1 the same way HandleAfterOpenView does, refreshing directly when
                // the toggle is already on.
                UIToggle toggle = runeHoleList[0].GetComponent<UIToggle>();
                if (toggle.value)
                {
                    curHoleFive = 1;
                    showOwnRune();
                }
                else
                {
                    runeHoleList[0].GetComponent<UIToggle>().value = true;
                }

                onTipsCloseClick(null);
                
            }
        }



        private void showEquipDetails(PCustomDataType.PGoods equip)
        {
            // A null equipment leaves the panel as it was.
            if (equip == null)
            {
                return;
            }
            SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(equip.goodsId);
            txtEquipName.text = string.Format("{0} {1}", ColorUtils.GetEquipColor(equip.equip[0].color, equipVo.name),
                ColorUtils.GetColorText("[FED600]","+"+equip.equip[0].stren));
            txtRuneLimit.text = string.Format(LanguageManager.GetWord("RuneView_200"), Singleton<RuneMode>.Instance.getRuneLimitDesc(equipVo.pos));
            // Zero-based indexes of holes that some rune in allRune can fill now. The loop uses a
            // byte index so Contains compares matching types.
            List<byte> holeIdList = Singleton<RuneMode>.Instance.getEquipCanInlayHoleList(equip,allRune);
            UILabel attrs;
            UILabel title;
            // First pass resets every hole to its empty state; the loop after it fills the holes
            // that have runes.
            for (byte i = 0; i < runeHoleList.Length; i++)
            {
                ItemContainer iContainer = NGUITools.FindChild(runeHoleList[i], "item").GetComponent<ItemContainer>();
                if (iContainer != null)
                {
                    NGUITools.SetActive(iContainer.highLight, false);
                    iContainer.setItemCount(0);
                    NGUITools.SetActive(iContainer.spriteColorBorder, false);
                    iContainer.transform.FindChild("pos").gameObject.SetActive(true);
                    iContainer.onClick = null;
                }
                NGUITools.FindChild(runeHoleList[i],"jiantou").SetActive(false);
                NGUITools.FindChild(runeHoleList[i],"item").GetComponent<BoxCollider>().enabled = false;
                attrs = NGUITools.FindInChild<UILabel>(runeHoleList[i], "attrs");
                title =NGUITools.FindInChild<UILabel>(runeHoleList[i], "attrs/title");
                // Fillable holes get green text and the others grey, both with the hole's limit
                // description.
                if (holeIdList.Contains(i))
                {
                    
                    attrs.text = string.Format("[03cc04]{0}[-]", LanguageManager.GetWord("RuneView_300"));
                    title.text = string.Format("[03cc04]{0}[-]", Singleton<RuneMode>.Instance.getRuneLimitDesc(equipVo.pos,(byte)(i+1)));
                }
                else
                {
                    attrs.text = string.Format("[a3a3a3]{0}[-]", LanguageManager.GetWord("RuneView_400"));
                    title.text = string.Format("[a3a3a3]{0}[-]", Singleton<RuneMode>.Instance.getRuneLimitDesc(equipVo.pos, (byte)(i + 1))); ;
                }
            }
            // The total rune level picks the bonus ratio, which is used in each hole's text and in
            // the level labels.
            int lv = Singleton<RuneMode>.Instance.getEquipTotalRuneLv(equip);
            float ratio = Singleton<RuneMode>.Instance.getRuneAttrAddRatio(lv);
            
            int maxLv = 50;
            SysItemVo temp;
            ItemContainer iContainer2 = null;
            // Each inlaid rune goes into the hole given by getRuneHoleIndex, which is zero-based
            // here.
            foreach (uint tId in equip.equip[0].gemList)
            {
                temp = BaseDataMgr.instance.GetDataById<SysItemVo>(tId);
                int i = Singleton<RuneMode>.Instance.getRuneHoleIndex(temp);
                // AddMissingComponent and initContainer make sure the hole has a ready container
                // even when the reset pass found none.
                iContainer2 = NGUITools.FindChild(runeHoleList[i], "item").AddMissingComponent<ItemContainer>().initContainer();
                NGUITools.SetActive(iContainer2.spriteColorBorder, true);
                iContainer2.setTipsActive(false);
                iContainer2.setGoods((uint)temp.id);
                iContainer2.updateGoodsSprite();
                iContainer2.transform.FindChild("pos").gameObject.SetActive(false);
                iContainer2.onClick = onRuneIconClick;
                iContainer2.GetComponent<BoxCollider>().enabled = true;
                // attr is parsed to ints: element 0 is the attribute type and element 1 is its
                // value.
                int[] arr = StringUtils.GetArrayStringToInt(temp.attr);
                NGUITools.FindChild(runeHoleList[i], "jiantou").SetActive(
                    Singleton<RuneMode>.Instance.checkRuneCanUp(tId, true));
                string strAttr = string.Empty;
                strAttr+= string.Format("{0}：+{1}", VoUtils.GetRoleAttr(arr[0]), arr[1]);
                // Bonus is value times ratio, rounded. Example: value 100 with ratio 0.05 shows
                // "+5（5%）".
                strAttr += "   [03cc04]" + string.Format("+{0}（{1}%）", Mathf.Round(arr[1] * ratio), ratio * 100) + "[-]";
                attrs = NGUITools.FindInChild<UILabel>(runeHoleList[i], "attrs");
                title = NGUITools.FindInChild<UILabel>(runeHoleList[i], "attrs/title");
                attrs.text = strAttr;
                title.text = ColorUtils.GetEquipColor(temp.color,temp.name);
            }

            this.FindInChild<UILabel>("lv/txtLv").text = string.Format(LanguageManager.GetWord("RuneView_500"),lv);
            this.FindInChild<UILabel>("lv/num").text = string.Format("{0}%", ratio * 100);
            int nextLv;
            if (lv < maxLv)
            {
                // Next multiple of 10 above lv. Example: lv 23 gives 30, lv 20 gives 30 and lv 0
                // gives 10.
                nextLv = (lv+10) / 10 * 10;
                this.FindInChild<UILabel>("lv_next/txtLv").text = string.Format(LanguageManager.GetWord("RuneView_600"), nextLv);
            }
            else
            {
                // At 50 or more the max-level text is shown, and the next ratio equals the current
                // one.
                nextLv = lv;
                this.FindInChild<UILabel>("lv_next/txtLv").text = string.Format(LanguageManager.GetWord("RuneView_700"));
            }
            float nextRatio = Singleton<RuneMode>.Instance.getRuneAttrAddRatio(nextLv);
            this.FindInChild<UILabel>("lv_next/num").text = string.Format("{0}%", nextRatio * 100);

        }

        /// <summary>
        /// 1-based number of the selected hole, used to filter the bag rune list.
        /// </summary>
        private int curHoleFive = 1;
        private void showOwnRune()
        {
            int i = 0;
            // Hides every cell first; matching runes then reuse cells in order, and the leftovers
            // stay hidden.
            for (i = 0; i < runeGrid.transform.childCount; i++)
            {
                runeGrid.transform.GetChild(i).gameObject.SetActive(false);
            }
            // Stays empty when no equipment is selected, so no rune passes the filter.
            List<byte> canUseRuneSubTypeList = new List<byte>();
            PCustomDataType.PGoods equip = Singleton<RoleMode>.Instance.getEquipById(curSelectEquipId);
            if (equip != null)
            {
                SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(equip.goodsId);
                if (equipVo != null)
                {
                    canUseRuneSubTypeList = Singleton<RuneMode>.Instance.getCanUseRuneSubType(equipVo.pos, curHoleFive);
                    
                }
            }

            // Sorts allRune in place, which also sets the order getOneKeyInfo walks later.
            allRune.Sort(RuneMode.runeSort);
            this.runeIcList = new ItemContainer[allRune.Count];
            GameObject go;
            SysItemVo item;
            int runeCount = 0;
            for (i = 0; i < allRune.Count; i++)
            {
                PCustomDataType.PGoods temp = allRune[i];
                if (!canUseRuneSubTypeList.Contains((byte)BaseDataMgr.instance.GetDataById<SysItemVo>(temp.goodsId).subtype))
                {
                    continue;
                }
                item = BaseDataMgr.instance.GetDataById<SysItemVo>(temp.goodsId);
                // Reuses existing cells and clones the template only when more runes match than
                // there are cells.
                if (runeCount < runeGrid.transform.childCount)
                {
                    go = runeGrid.transform.GetChild(runeCount).gameObject;
                }
                else
                {
                    go = Object.Instantiate(runeGridItemBase) as GameObject;
                    go.transform.parent = runeGrid.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = runeGridItemBase.transform.localScale;
                }
                // The cell name carries the goods instance id, which onOwnRuneSelectChange parses
                // to look the rune up.
                go.name = temp.id.ToString();
                go.SetActive(true);
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
                // Leaves any existing highlight active and drops the container's reference to it.
                if (ic.highLight != null)
                {
                    NGUITools.SetActive(ic.highLight, true);
                }
                ic.highLight = null;
                ic.setTipsActive(false);
                ic.setGoods(temp.goodsId, temp.id);
                ic.setItemCount(temp.count);
                ic.updateGoodsSprite();
                runeIcList[runeCount] = ic;
                go.GetComponent<UIToggle>().onStateChange = onOwnRuneSelectChange;
                runeCount++;
            }
            // Resets the scroll position before repositioning, so a shorter list is not left
            // scrolled past its end.
            runeScrollView.ResetPosition();
            runeGrid.Reposition();
        }

        private void onRuneIconClick(GameObject go)
        {
            // Handles a click on an inlaid rune icon: it clears any bag rune selection and opens
            // the tips in inlaid mode with the item id.
            curEquipRune = go.GetComponent<ItemContainer>();
            if (curUnEquipRune != null)
            {
                curUnEquipRune.value = false;
                curUnEquipRune = null;
            }
            if (curEquipRune != null)
            {
                showRuneTips(curEquipRune.GoodsId, true);
                // Also turns on the hole that contains the icon (the icon's parent toggle).
                curEquipRune.gameObject.transform.parent.GetComponent<UIToggle>().value = true;
                
            }

        }

        private void onRuneHoleStateChange(bool state)
        {
            if (state)
            {
                // Finds the firing hole by object identity and stores its 1-based number before
                // refreshing the rune list.
                for (int i = 0; i < runeHoleList.Length; i++)
                {
                    if (runeHoleList[i] == UIToggle.current.gameObject)
                    {
                        curHoleFive = i + 1;
                        showOwnRune();
                        break;
                    }
                }
            }
        }

        private void onOwnRuneSelectChange(bool state)
        {
            if (state)
            {
                curUnEquipRune = UIToggle.current;
                curEquipRune = null;
                // A bag rune was picked; the cell name is its goods instance id.
                showRuneTips(uint.Parse(UIToggle.current.name));
            }
        }

        /// <summary>
        /// isUesd false means id is a bag goods instance id; true means id is an item id of an
        /// inlaid rune. The mode picks the lookup and the operate button's label.
        /// </summary>
        private void showRuneTips(uint id,bool isUesd=false)
        {
            tipsObj.SetActive(true);
            SysItemVo item ;
            PCustomDataType.PGoods rune;
            if (!isUesd)
            {
                rune = Singleton<GoodsMode>.Instance.GetPGoodsById(id);
                item = BaseDataMgr.instance.GetDataById<SysItemVo>(rune.goodsId);
                icTips.setGoods(rune.goodsId, rune.id);
                btnOprate.label.text = LanguageManager.GetWord("RuneView_800");
            }
            else
            {
                rune=null;
                item = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
                icTips.setGoods((uint)item.id);
                btnOprate.label.text = LanguageManager.GetWord("RuneView_900");
            }
            icTips.setItemCount(0,false);
            icTips.updateGoodsSprite();
            txtTipsRuneName.text = ColorUtils.GetEquipColor(item.color, item.name);
            int[] arr = StringUtils.GetArrayStringToInt(item.attr);
            txtTipsRuneAttr.text = string.Format("{0}：+{1}", VoUtils.GetRoleAttr(arr[0]), arr[1]);
            // Runes of level 10 or higher show the max text and hide the upgrade button and
            // effect.
            if (item.lvl >= 10)
            {
                txtTipsRuneDesc.text = LanguageManager.GetWord("RuneView_1000");
                btnUp.SetActive(false);
                if (effectGo) effectGo.SetActive(false);
            }
            else
            {
                btnUp.SetActive(true);
                var compositeRelations = BaseDataMgr.instance.getCompositeRelations();
                if (compositeRelations.ContainsKey((uint)item.id))
                {
                    SysItemVo upgradeItem = BaseDataMgr.instance.GetDataById<SysItemVo>(compositeRelations[(uint)item.id]);
                    // num counts this item in the bag only.
                    int num = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)item.id);
                    int formulaNum = StringUtils.GetArrayStringToInt(upgradeItem.formula)[1];
                    // An inlaid rune counts as one of its own merge sources, so one fewer copy is
                    // needed in the bag. Example: formula 3, inlaid, 2 in bag gives green.
                    string mStr = ColorUtils.GetColorText(num >= (isUesd ? formulaNum - 1 : formulaNum) ? "[03cc04]" : "[db0d0d]", item.name + " X" + formulaNum);
                    int mMoney = (int)MeVo.instance.gold;
                    // other holds the gold cost of one merge into upgradeItem.
                    int mNeedMoney = int.Parse(upgradeItem.other);
                    string rStr = ColorUtils.GetColorText(mMoney >= mNeedMoney ? "[03cc04]" : "[db0d0d]", LanguageManager.GetWord("RuneView_1100") + mNeedMoney);
                    txtTipsRuneDesc.text = string.Format(LanguageManager.GetWord("RuneView_1200"),mStr,rStr);
                    // The effect on the upgrade button plays only when both the item count and the
                    // gold are enough.
                    if ((isUesd ? formulaNum - 1 : formulaNum) <= num && mNeedMoney <= mMoney)
                    {
                        showEffect(true);
                    }
                    else
                    {
                        showEffect(false);
                    }
                }
                else
                {
                    // A rune with no merge target shows no cost text and no effect.
                    txtTipsRuneDesc.text = string.Empty;
                    showEffect(false);
                }
            }
        }

        private void onTipsCloseClick(GameObject go1)
        {
            tipsObj.SetActive(false);
            curEquipRune = null;
            if (curUnEquipRune != null)
            {
                // optionCanBeNone lets a grouped toggle switch off, so no bag rune stays selected
                // after closing.
                curUnEquipRune.optionCanBeNone = true;
                curUnEquipRune.value = false;
                curUnEquipRune = null;
            }
        }

        private void onBtnOprateClick(GameObject go)
        {
            // For a bag rune, inlaying is refused with a message when the same item id is already
            // inlaid in this equipment; otherwise request14_21 gets the rune's instance id.
            if (curUnEquipRune != null)
            {
                ItemContainer ic = curUnEquipRune.GetComponent<ItemContainer>();
                if(Singleton<RoleMode>.Instance.getEquipById(curSelectEquipId).equip[0].gemList.Contains(ic.GoodsId))
                {
                    MessageManager.ShowError(LanguageManager.GetWord("RuneView_1300"));
                    return ;
                }
                Singleton<RuneControl>.Instance.request14_21(curSelectEquipId, ic.Id);
            }
            else if (curEquipRune != null)
            {
                // For an inlaid rune, request14_22 gets the equipment id and the rune's item id.
                Singleton<RuneControl>.Instance.request14_22(curSelectEquipId, curEquipRune.GoodsId);
            }
        }

        private void onBtnUpClick(GameObject go)
        {
            ItemContainer ic = null;
            var compositeRelations = BaseDataMgr.instance.getCompositeRelations();
            
            uint newUi;
            SysItemVo item;
            // For a bag rune, one merge into its composite target goes through GoodsControl.
            if (curUnEquipRune != null)
            {
                ic = curUnEquipRune.GetComponent<ItemContainer>();
                if (ic != null)
                {
                    item = BaseDataMgr.instance.GetDataById<SysItemVo>(ic.GoodsId);
                    if (compositeRelations.ContainsKey((uint)item.id))
                    {
                        newUi = compositeRelations[(uint)item.id];
                        Singleton<GoodsControl>.Instance.combineGoods(newUi,1);
                    }
                }        
            }
            else if (curEquipRune!= null)
            {
                // For an inlaid rune, request14_23 gets the equipment, the current item id and the
                // target item id.
                ic = curEquipRune;
                if (ic != null)
                {
                    item = BaseDataMgr.instance.GetDataById<SysItemVo>(ic.GoodsId);
                    if (compositeRelations.ContainsKey((uint)item.id))
                    {
                        newUi = compositeRelations[(uint)item.id];
                        Singleton<RuneControl>.Instance.request14_23(curSelectEquipId, ic.GoodsId, newUi);
                    }
                }        
            }
        }

        /// <summary>
        /// Gives a guide the first equipment row's Button.
        /// </summary>
        public Button GetGuideEquip()
        {
            if (equipObjList.Length > 0)
            {
                return equipObjList[0].GetComponent<Button>();
            }
            return null;
        }
        /// <summary>
        /// Returns the first filled rune cell, skipping the null tail left by showOwnRune.
        /// </summary>
        public ItemContainer GetGuideRune()
        {
            if (runeIcList.Length > 0)
            {
                for (int i = 0; i < runeIcList.Length; i++)
                {
                    if (runeIcList[i] != null)
                    {
                        return runeIcList[i];
                    }
                }
                
            }
            return null;
        }

        /// <summary>
        /// Adds a Button to hole 1 when it has none, so the guide gets one whenever a hole exists.
        /// </summary>
        public Button GetGuideRuneHole()
        {
            Button btnGo = null;
            if (runeHoleList.Length > 0)
            {
                btnGo = runeHoleList[0].GetComponent<Button>();
                if (btnGo == null)
                {
                    btnGo = runeHoleList[0].AddComponent<Button>(); ;
                }
            }
            return btnGo;
        }
    }
}
