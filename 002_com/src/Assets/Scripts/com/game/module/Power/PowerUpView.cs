/*
 * Shows the upgrade screen for one power. The left side shows its name, quality, level, experience
 * bar, attributes and suit bonuses. The right side lists other bag powers in a grid that the
 * player can pick as material. Picked grid indices go into selectGoIndex; GetExpAdd totals the
 * experience they would give, and calcExpAdd replays that total level by level to preview the
 * result and to refuse picks that pass a limit. Confirm sends the picked ids and counts to
 * PowerControl.request6. Refreshed data returns through DataUpdated, which reloads the power and
 * redraws both sides.
 */
using System.Collections.Generic;
using Com.Game.Module.Manager;
using com.game.data;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using com.game.utils;
using Assets.Scripts.com.game.module.Alchemy.Medicine;

namespace Assets.Scripts.com.game.module.Power
{
    class PowerUpView : BaseView<PowerUpView>
    {
        public override string url
        {
            get { return "UI/Power/PowerUpView.assetbundle"; }
        }
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        /// <summary>
        /// Returning true lets the base view destroy this UI on close instead of keeping it cached.
        /// </summary>
        public override bool isDestroy
        {
            get { return true; }
        }

        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject gridItemTemplate;
        /// <summary>
        /// Grid cells are created lazily and reused but never removed, so this list only grows. A
        /// cell's position here equals the index of the powerList entry it displays.
        /// </summary>
        private List<ItemContainer> icList = new List<ItemContainer>();
        /// <summary>
        /// Material candidates built by prepareData, in display order. Indices into this list are
        /// shared with icList and selectGoIndex.
        /// </summary>
        private List<PPower> powerList = new List<PPower>();
        /// <summary>
        /// Indices of the currently ticked grid cells. GetExpAdd, the auto choice and the confirm
        /// request all read from this list, so it must be cleared whenever the grid content is
        /// rebuilt.
        /// </summary>
        private List<int> selectGoIndex = new List<int>();

        private Button btnClose;
        private Button btnAutoChoice;
        private Button btnConfirm;

        private UILabel txtName;
        private UILabel txtQuality;
        private UILabel txtLv;
        private UILabel txtBaseAttr;
        private UILabel txtSuitDesc;
        private UILabel txtExp;
        private UISlider expSlider;
        private ItemContainer ic;
        /// <summary>
        /// Five fixed slots that show the pieces of the power's suit.
        /// </summary>
        private ItemContainer[] ic_suit;

        /// <summary>
        /// The power being upgraded, its static config row, and whether it is set in a blood. All
        /// three are set in OpenView before the view opens.
        /// </summary>
        PPower pPower;
        SysPower sysPower;
        bool isEmbed;
        protected override void Init()
        {
            txtName = gameObject.FindInChild<UILabel>("left/top/name");
            txtQuality = gameObject.FindInChild<UILabel>("left/top/quality");
            txtLv = gameObject.FindInChild<UILabel>("left/top/level");
            txtBaseAttr = gameObject.FindInChild<UILabel>("left/attr/baseAttr/txt");
            txtSuitDesc = gameObject.FindInChild<UILabel>("left/attr/suitAttr");
            expSlider = gameObject.FindInChild<UISlider>("left/top/exp");
            txtExp = gameObject.FindInChild<UILabel>("left/top/exp/txt");
            // initContainer is called once on each container that is set up here. Later code only
            // rebinds goods on these containers.
            ic = NGUITools.FindChild(gameObject, "left/top/item").AddMissingComponent<ItemContainer>().initContainer();

            ic_suit = new ItemContainer[5];
            for (int i = 0; i < ic_suit.Length; i++)
            {
                ic_suit[i] = FindChild("left/attr/suit/" + (i + 1)).AddMissingComponent<ItemContainer>().initContainer();
            }

            scrollView = FindInChild<UIScrollView>("right/ScrollView");
            // Loads more rows when a drag ends near the bottom. It does this only while some data
            // is still hidden. It redraws without resetting the scroll position and without
            // rebuilding powerList. grid is assigned below, but the handler only runs after Init
            // has finished.
            scrollView.onDragFinished = delegate()
            {
                if (showCount < powerList.Count)
                {                   
                    if (scrollView.panel.clipOffset.y -138 <= -(showCount / 5) * grid.cellHeight) 
                    {
                        // Reveals five more rows. Because showCount starts at maxPerLine * 5, it
                        // always stays a multiple of maxPerLine.
                        showCount += grid.maxPerLine * 5;
                        UpdateBag(false,false);
                        UpdateTopExpInfo();
                    }
                }
            };
            grid = FindInChild<UIGrid>("right/ScrollView/Grid");
            gridItemTemplate = FindChild("right/ScrollView/Grid/item");
            // The template gets its ItemContainer before it is hidden, so every clone made from it
            // in UpdateBag already carries one.
            gridItemTemplate.AddMissingComponent<ItemContainer>().initContainer();
            gridItemTemplate.SetActive(false);
            btnAutoChoice = FindInChild<Button>("right/btn_auto_choice");
            btnConfirm = FindInChild<Button>("right/btn_eat");

            btnClose = FindInChild<Button>("btn_close");

            btnAutoChoice.onClick = onBtnAutoChoice;
            btnConfirm.onClick = onConfirmClick;
			btnClose.onClick = onCloseClick;
        }

        /// <summary>
        /// Stores the power and its config before base.OpenView, because HandleAfterOpenView reads
        /// pPower and sysPower. isEmbed is true only when the blood list holds a power with the
        /// same id.
        /// </summary>
        public void OpenView(PCustomDataType.PPower data)
        {
            pPower = data;
            isEmbed = (Singleton<PowerMode>.Instance.GetBloodPowerById(pPower.id) != null);

            sysPower = BaseDataMgr.instance.GetDataById<SysPower>(pPower.powerId);
            base.OpenView();
        }

        int showCount;
        protected override void HandleAfterOpenView()
        {
            // Each time the view opens, the visible window goes back to five rows and the previous
            // selection is dropped.
            showCount = grid.maxPerLine * 5;//一次5排
            selectGoIndex.Clear();
            UpdateBag();
            UpdateLeftView();
        }

        protected override void HandleBeforeCloseView()
        {
            selectGoIndex.Clear();
        }


        public override void RegisterUpdateHandler()
        {
            Singleton<PowerMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PowerMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Handles only this model's two update codes. The power is looked up again from the bag or
        /// the blood list, depending on repos, so the left side shows the server's new level and
        /// experience. The bag is rebuilt but keeps its scroll position.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<PowerMode>.Instance)
            {
                if (code == Singleton<PowerMode>.Instance.UPDATE_CODE_1
                    || code == Singleton<PowerMode>.Instance.UPDATE_CODE_1_2)
                {
                    if (pPower.repos == 0)
                    {
                        pPower = Singleton<PowerMode>.Instance.GetBagPowerById(pPower.id);
                    }
                    else
                    {
                        pPower = Singleton<PowerMode>.Instance.GetBloodPowerById(pPower.id);
                    }
                    UpdateBag( false);
                    UpdateLeftView();
                }
            }
        }

        /// <summary>
        /// Builds the material list from the bag. It skips the power being upgraded and every entry
        /// isDeDris accepts. A config of type 99 is split into one copy per unit, so a stack of 3
        /// becomes three cells of count 1 that can be picked one by one. Other types stay as a
        /// single cell holding the whole stack.
        /// </summary>
        void prepareData()
        {
            powerList.Clear();
            foreach (var item in Singleton<PowerMode>.Instance.bagList)
            {
                if (pPower.id == item.id)
                {
                    continue;
                }
                SysPower sp = BaseDataMgr.instance.GetDataById<SysPower>(item.powerId);
                int type = sp.type;
                if (Singleton<PowerMode>.Instance.isDeDris(sp))
                {
                    continue;
                }
                else
                {                    
                    if (type == 99)
                    {
                        for (int i = 0; i < item.count; i++)
                        {
                            PPower p = item.ShallowCopy();
                            p.count = 1;
                            powerList.Add(p);
                        }
                    }
                    else
                    {
                        powerList.Add(item);
                    }
                }
            }
            // Sorting changes indices, so this must finish before any cell index is stored.
            powerList.Sort(sortFunc);
        }

        /// <summary>
        /// Ranks each config by category: isPowerItem gives 1, isDeDris gives 2, isExpItem gives 3,
        /// and anything else gives 0. The category gap is weighted by 10000, so higher categories
        /// sort first while quality and color differences stay small. For example, an exp item (3)
        /// compared with a power item (1) gives (1 - 3) * 10000 = -20000, so the exp item comes
        /// first.
        /// </summary>
        int sortFunc(PPower a, PPower b)
        {
            SysPower spa = BaseDataMgr.instance.GetDataById<SysPower>(a.powerId);
            SysPower spb = BaseDataMgr.instance.GetDataById<SysPower>(b.powerId);
            int order_a = 0;
            if (Singleton<PowerMode>.Instance.isPowerItem(spa))
            {
                order_a = 1;
            }
            else if (Singleton<PowerMode>.Instance.isDeDris(spa))
            {
                order_a = 2;
            }
            else if (Singleton<PowerMode>.Instance.isExpItem(spa))
            {
                order_a = 3;
            }

            int order_b = 0;
            if (Singleton<PowerMode>.Instance.isPowerItem(spb))
            {
                order_b = 1;
            }
            else if (Singleton<PowerMode>.Instance.isDeDris(spb))
            {
                order_b = 2;
            }
            else if (Singleton<PowerMode>.Instance.isExpItem(spb))
            {
                order_b = 3;
            }

            // When the left item is a power item, quality and then color break ties in ascending
            // order; in every other case they break ties in descending order.
            if (order_a == 1)//极魂
            {
                return (order_b - order_a) * 10000 + (spa.quality - spb.quality) * 100 + (spa.color - spb.color);
            }
            else //其它
            {
                return (order_b - order_a) * 10000 + (spb.quality - spa.quality) * 100 + (spb.color - spa.color);
            }

        }

        /// <summary>
        /// Redraws the material grid. reGetData rebuilds powerList first, and needReposition
        /// scrolls back to the top. Any redraw drops the current selection and hides every tick
        /// mark, so the selection cannot point at moved indices.
        /// </summary>
        private void UpdateBag( bool needReposition = true,bool reGetData = true)
        {
            if (reGetData)
            {
                prepareData();
            }

            selectGoIndex.Clear();
            int usenum = showCount;
            if (usenum >= powerList.Count)
            {
                // Once every entry fits in the window, two extra rows of empty cells are added.
                // With maxPerLine 5, showCount 25 and 12 entries, usenum becomes 25 + 10 - 0 = 35.
                usenum += grid.maxPerLine * 2 - (usenum % grid.maxPerLine);//往后多滚动10个空格子
            }
           
            while (icList.Count < usenum)
            {
                GameObject continer = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
                // The zero-padded index becomes the cell's name, for example "0007". onItemClick
                // and itemSelectConfirm parse it back to find the powerList entry.
                continer.name = string.Format("{0:D4}", icList.Count);
                continer.transform.localScale = gridItemTemplate.transform.localScale;
                ItemContainer itemCon = continer.GetComponent<ItemContainer>();
                icList.Add(itemCon);
            }

            ItemContainer itemContainer;
            for (int i = 0, maxCount = icList.Count; i < maxCount; i++)
            {
                itemContainer = icList[i];
                itemContainer.gameObject.FindChild("yes").SetActive(false);
                UILabel lv = NGUITools.FindInChild<UILabel>(itemContainer.gameObject, "lv");
                NGUITools.SetActive(lv, false);
                // Cells past the window are hidden but kept for reuse. Cells inside the window but
                // past the data show an empty icon with no click handler, which is what the auto
                // choice relies on to skip them.
                if (i >= usenum)
                {//综合实际数量和当前显示数量
                    itemContainer.SetActive(false);
                }
                else if (i >= powerList.Count)
                {//空格子
                    itemContainer.SetActive(true);
                    Singleton<ItemManager>.Instance.InitItem(itemContainer, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
                    itemContainer.buttonType = Button.ButtonType.Simple;
                    itemContainer.setItemCount(0);
                    itemContainer.GoodsId = 0;
                    itemContainer.onClick = null;
                }
                else
                {
                    var data = powerList[i];
                    itemContainer.SetActive(true);
                    // A stack count appears only when it is above 1, so split type 99 cells show
                    // no number.
                    if (data.count > 1)
                    {
                        itemContainer.FindInChild<UILabel>("num").text = "" + data.count;
                    }
                    else
                    {
                        itemContainer.FindInChild<UILabel>("num").text = "";
                    }
                    itemContainer.setGoods(data.powerId);
                    itemContainer.setItemCount(data.count);
                    itemContainer.updateGoodsSprite();
                    itemContainer.buttonType = Button.ButtonType.Confirm;
                    itemContainer.onClick = onItemClick;
                    // The level badge is reset to hidden at the top of the loop, so cells reused
                    // from higher-level items do not keep a stale "+n".
                    if (data.level > 0)
                    {
                        NGUITools.SetActive(lv, true);
                        lv.text = "+" + data.level;
                    }
                }
            }
          
            if (needReposition)
            {
                scrollView.ResetPosition();
            }
            
            grid.Reposition();
        }

        /// <summary>
        /// Refreshes the whole left side. The header and attributes come from UpdateTopExpInfo,
        /// then the suit slots and suit bonus text are drawn.
        /// </summary>
        void UpdateLeftView()
        {
            UpdateTopExpInfo();
            int i = 0;
            string desc = string.Empty;

            ///////属性/////////
            SysPowerSuit sps = BaseDataMgr.instance.GetDataById<SysPowerSuit>((uint)sysPower.suit);
            // The suit's group string is parsed into goods ids, one for each of the five slots, by
            // position.
            int[] embedSuits = StringUtils.GetStringToInt(sps.group);
            List<uint> emIds = new List<uint>();
            // A power that is not set in a blood has an empty embedded list, so every suit slot is
            // drawn with the gray atlas.
            if (isEmbed)
            {
                emIds = Singleton<PowerMode>.Instance.GetBloodEmbedIdList(Singleton<PowerView>.Instance.selectBloodId);
            }
            for (i = 0; i < ic_suit.Length; i++)
            {
                ic_suit[i].setTipsActive(false);
                ic_suit[i].setGoods((uint)embedSuits[i]);
                ic_suit[i].updateGoodsSprite();
                if (!emIds.Contains((uint)embedSuits[i]))
                {
                    ic_suit[i].spriteIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon_Gray");
                    ic_suit[i].spriteEffectBackground.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon_Gray");
                    emIds.Remove((uint)embedSuits[i]);
                }
            }

            txtSuitDesc.text = string.Empty;
            // The number of suit pieces reached in the selected blood; this is zero when the power
            // is not embedded.
            int emCount = isEmbed ? Singleton<PowerMode>.Instance.CalcSuitAchieveCount((uint)sps.id, Singleton<PowerView>.Instance.selectBloodId) : 0;
            // Each suit effect entry has a threshold key and a list of attribute id and value
            // pairs. Each entry is rendered as one line, with pairs joined by a full-width comma.
            List<StringUtils.SingleKeyAndKeyPairArrayData> sss = StringUtils.GetGetSingleKeyAndKeyPairArrayList(sps.effect);
            for (i = 0; i < sss.Count; i++)
            {
                desc = string.Empty;
                desc += string.Format(LanguageManager.GetWord("PowerUpView_100"),sss[i].key);
                 
                for (int j = 0; j < sss[i].kvList.Count; j++)
                {
                    desc += string.Format("{0} +{1}",VoUtils.GetRoleAttr( int.Parse(sss[i].kvList[j].Key)), int.Parse(sss[i].kvList[j].Value));
                    if (j < sss[i].kvList.Count - 1)
                    {
                        desc += "，";
                    }
                }
                if (i < sss.Count - 1)
                {
                    desc += "\n";
                }

                // NGUI color markup: a tier whose threshold is at most the reached piece count
                // gets one color, and the other tiers get the gray one. For example, with emCount
                // 3, tiers 2 and 3 are marked as reached and tier 4 is not.
                if (isEmbed && int.Parse(sss[i].key) <= emCount)
                {
                    desc = string.Format("[03cc04]{0}[-]", desc);
                }
                else
                {
                    desc = string.Format("[a3a3a3]{0}[-]", desc);
                }
                txtSuitDesc.text += desc;
            }
        }

        /// <summary>
        /// 当前血脉中的这个极魂的经验等级
        /// 血脉经验药影响到当前极魂.所以实时更新血脉
        /// </summary>
        void UpdateTopExpInfo()
        {
            ushort lv = pPower.level;
            uint lvexp = pPower.exp;

            // The blood's medicine level decides which base attributes are active. It falls back
            // to 1 when the blood has no medicine entry.
            PMedicine medVo = Singleton<MedicineMode>.Instance.GetMedicineByType(Singleton<PowerView>.Instance.selectBloodId);
            int tarBloodLv = medVo != null ? medVo.lvl : 1;
            // Previews the level and experience that the current selection would give. The return
            // code is ignored here; itemSelectConfirm and onBtnAutoChoice already refuse picks
            // that fail.
            calcExpAdd(GetExpAdd(), true, out lv, out lvexp);


            var pow = BaseDataMgr.instance.GetDataById<SysPower>(pPower.powerId);
            txtName.text = ColorUtils.GetEquipColor(pow.color, pow.name);
            txtQuality.text = string.Format(LanguageManager.GetWord("PowerUpView_200"), pow.quality);
            txtLv.text = string.Format(LanguageManager.GetWord("PowerUpView_300"), lv);
            int needexp = Singleton<PowerMode>.Instance.getPowerUpLvNeedExp(lv, pPower.powerId);
            // The bar shows the previewed experience against the requirement of the previewed
            // level, not the stored level.
            expSlider.value = (lvexp * 1f / needexp);
            txtExp.text = string.Format("{0}/{1}", lvexp, needexp);

            ic.setTipsActive(false);
            ic.setGoods(pPower.powerId);
            ic.updateGoodsSprite();

            // The attr string is read in groups of four: attribute id, base value, growth per
            // level, and the blood level needed to activate it.
            int[] arrAttr = StringUtils.GetArrayStringToInt(pow.attr);
            string desc = string.Empty;
            for (int i = 0; i < arrAttr.Length; i+=4)
            {
                // With the group 5,100,20,3 at previewed level 4, the value is 100 + 20 * 4 = 180.
                // It is shown as active only when the power is embedded and the blood level is at
                // least 3.
                int val = arrAttr[i + 1] + arrAttr[i + 2] * lv;
                int needBloodLvToActivate = arrAttr[i + 3];
                if (isEmbed && tarBloodLv >= needBloodLvToActivate)
                {
                    desc += string.Format("[03cc04]{0}[-]", string.Format("{0}：{1}",VoUtils.GetRoleAttr(arrAttr[i]), val));
                }
                else
                {
                    desc += string.Format("[a3a3a3]{0}[-]", string.Format(LanguageManager.GetWord("PowerUpView_400"),VoUtils.GetRoleAttr(arrAttr[i]), val,needBloodLvToActivate));
                }
                desc += "\n";
            }
            txtBaseAttr.text = desc;
        }

        /// <summary>
        /// Ticking a power item of higher quality than the target first asks for confirmation, and
        /// the selection only happens on OK. Unticking, and ticking any other item, go straight to
        /// itemSelectConfirm.
        /// </summary>
        void onItemClick(GameObject go)
        {
            GameObject sel = go.FindChild("yes");
            bool active = sel.activeSelf;

            int index = int.Parse(go.name);
            if (!active)
            {
                SysPower spForCheck = BaseDataMgr.instance.GetDataById<SysPower>(pPower.powerId);
                SysPower spItemForCheck = BaseDataMgr.instance.GetDataById<SysPower>(powerList[index].powerId);
                if (Singleton<PowerMode>.Instance.isPowerItem(spItemForCheck)
                    && spForCheck.quality < spItemForCheck.quality)
                {
                        ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("PowerUpView_500"), "Power_Up", delegate()
                        {
                            itemSelectConfirm(go);
                        });

                }
                else
                {
                    itemSelectConfirm(go);
                }
            }
            else
            {
                itemSelectConfirm(go);
            }
        }

        /// <summary>
        /// Toggles one cell. Unticking removes its index. Ticking first simulates the experience of
        /// the current selection plus this cell's self_exp, and reverts the tick if the total would
        /// pass a limit. Either way, the header then shows the new preview.
        /// </summary>
        void itemSelectConfirm(GameObject go)
        {
            GameObject sel = go.FindChild("yes");
            bool active = sel.activeSelf;

            sel.SetActive(!active);
            int index = int.Parse(go.name);
            if (active)
            {
                selectGoIndex.Remove(index);
            }
            else
            {
                // realAdd is false, so the out targets get back the stored level and experience
                // unchanged; only the return code is used.
                int ret = calcExpAdd(GetExpAdd() + (int)icList[index].PowerVo.self_exp, false, out pPower.level, out pPower.exp);
                if (ret == -1)
                {//升级需要的经验为nil
                    sel.SetActive(false);
                    MessageManager.ShowError(LanguageManager.GetWord("PowerUpView_600"));
                    return;
                }
                else if (ret == -2)
                {
                    sel.SetActive(false);
                    MessageManager.ShowError(LanguageManager.GetWord("PowerUpView_700"));
                    return;
                }

                selectGoIndex.Add(index);
            }
            UpdateTopExpInfo();
        }

        /// <summary>
        /// Replaces the selection by trying the first six cells in order. A cell with goods is
        /// ticked, and the loop stops at the first cell whose experience would pass a limit. Empty
        /// cells have GoodsId 0 and are skipped. Unlike a manual click, no quality confirmation is
        /// shown.
        /// </summary>
        void onBtnAutoChoice(GameObject go)
        {
            foreach (var idx in selectGoIndex)
            {
                icList[idx].FindChild("yes").SetActive(false);
            }
            selectGoIndex.Clear();
            for (int i = 0; i < 6; i++)//空的不用判断.空的没数据自动越过
            {
                if (icList[i].GoodsId > 0)
                {
                    int ret = calcExpAdd(GetExpAdd() + (int)icList[i].PowerVo.self_exp, false, out pPower.level, out pPower.exp);
                    if (ret < 0)
                    {
                        break;
                    }

                    icList[i].FindChild("yes").SetActive(true);
                    selectGoIndex.Add((i));
                }
            }
            UpdateTopExpInfo();
        }

        /// <summary>
        /// Builds the material list for the request as pairs of power id and count. Split type 99
        /// cells share one id, so each repeat of an id adds 1 to its count. The first cell for an
        /// id contributes that cell's count, which is the full stack for a type that is not split.
        /// Nothing is sent when no cell is ticked.
        /// </summary>
        void onConfirmClick(GameObject go)
        {
            List<PKeyValue> lst = new List<PKeyValue>();
            bool exit = false;
            foreach (var idx in selectGoIndex)
            {
                exit = false;
                for (int i = 0; i < lst.Count; i++)
                {
                    if (lst[i].key == powerList[idx].id)
                    {
                        lst[i].val += 1;
                        exit = true;
                        break;
                    }
                }
                if (!exit)
                {
                    PKeyValue kv = new PKeyValue();
                    kv.key = powerList[idx].id;
                    kv.val = (uint)powerList[idx].count;
                    lst.Add(kv);
                }
            }
            if (lst.Count <= 0)
            {
                return;
            }
            // The blood id is passed only when the power is embedded, and 0 otherwise. The grid
            // refreshes when the model later raises its update code.
            Singleton<PowerControl>.Instance.request6(
                isEmbed ? Singleton<PowerView>.Instance.selectBloodId : (byte)0,
                pPower.id,lst );
        }

        /// <summary>
        /// 预算的增加的经验
        /// </summary>
        int GetExpAdd()
        {
            // For each selected item, the total is the experience that item has already absorbed
            // plus what it gives itself. For an item at level 2 with needs 100 at level 0 and 200
            // at level 1, current exp 50 and self_exp 30, the item adds 100 + 200 + 50 + 30 = 380.
            int exp = 0;
            foreach (var idx in selectGoIndex)
            {
                for (int i = powerList[idx].level-1; i >= 0; i--)
                {
                    exp += Singleton<PowerMode>.Instance.getPowerUpLvNeedExp(i,powerList[idx].powerId);
                }
                exp += (int)(powerList[idx].exp);
                // self_exp is read from the grid cell at the same index as the powerList entry.
                exp += (int)icList[idx].PowerVo.self_exp;
            }
            return exp;
        }

        /// <summary>
        /// -2到最大限制等级
        /// -1升级所需经验为nil.
        /// </summary>
        int calcExpAdd(int addExp, bool realAdd, out ushort lv, out uint exp)
        {
            // Simulation always starts from the stored level and experience of pPower.
            lv = pPower.level;
            exp = pPower.exp;

            SysPower sp = BaseDataMgr.instance.GetDataById<SysPower>(pPower.powerId);
            ushort curLv = lv;
            uint curExp = exp;
            // Spends the experience level by level. Here need is what remains to finish the
            // current level. Only experience strictly greater than need causes a level-up, so an
            // exact amount leaves a full bar at the same level. From level 3 with exp 40, a need
            // of 100 and 150 added: 150 - 60 leaves 90, the power reaches level 4, and if level 4
            // needs 200 it ends at level 4 with exp 90.
            while (addExp > 0)
            {
                int need = Singleton<PowerMode>.Instance.getPowerUpLvNeedExp(curLv, pPower.powerId) - (int)(curExp);
                if (addExp > need)
                {
                    addExp -= need;
                    curLv += 1;
                    curExp = 0;
                    // Reaching the player's level is allowed only when nothing is left over;
                    // leftover experience at that level returns -2.
                    if (curLv >= MeVo.instance.Level && addExp > 0)
                    {
                        return -2;
                    }
                    // -1 is returned when the new level has no growth config row and experience is
                    // still left over.
                    if (BaseDataMgr.instance.GetDataById<SysPowerGrowUp>(curLv) == null && addExp > 0)
                    {
                        return -1;
                    }
                }
                else
                {
                    curExp += (uint)addExp;
                    addExp = 0;
                }
            }
            // Only the preview call writes the simulated values out. Otherwise the outputs keep
            // the starting values.
            if (realAdd)
            {
                lv = curLv;
                exp = curExp;
            }
            // 1 means the whole amount fits; this includes a zero or negative addExp, which never
            // enters the loop.
            return 1;
        }

        /// <summary>
        /// 关闭
        /// </summary>
        private void onCloseClick(GameObject go)
        {
            // The selection is cleared in HandleBeforeCloseView during the close.
            CloseView();
        }
    }
}
