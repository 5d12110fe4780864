/*
 * Lets the player fill the slots of a group layout, each slot holding at most one lingbao plus a
 * list of trumps, chosen from two clickable lists on the right. Init builds the lingbao and trump
 * lists, then the slot items from groupVO.group, then selects the first slot. Clicks on a list
 * entry equip or unequip it in the selected slot, keep each container's selected flag in step, and
 * recompute the active suits for that slot. Slot callbacks for unequipping flow back into the same
 * bookkeeping. In RENT mode the trump list is replaced by rented trumps, either taken from
 * groupVO.theirTrumpDic or requested and delivered through DataUpdated, and only one rented trump
 * may be placed at a time.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Com.Game.Module.Manager;
using PCustomDataType;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.game.data;
using com.game.manager;
using com.game;
using Com.Game.Module.Boss;

namespace Com.Game.Module.Trump
{
    public class LingBaoGroupView : SimpleView
    {
        /// <summary>
        /// Read throughout Init for titles, layout and HP lookups, so it has to be assigned before
        /// Init runs.
        /// </summary>
        public TRUMP_GROUP_TYPE groupType;
        /// <summary>
        /// Supplies the slot layout read by initGroupItem, so it also has to be set before Init.
        /// </summary>
        public LingBaoGroupVO groupVO;
        /// <summary>
        /// Indexed as [row][slot], mirroring groupVO.group; Init selects itemGroup[0][0], so the
        /// first row needs at least one slot.
        /// </summary>
        List<List<LingBaoGroupItem>> itemGroup = new List<List<LingBaoGroupItem>>();

        private LingBaoViewType _lingBaoViewType;
        private UISprite selectBox;
        /// <summary>
        /// Stays null until the first open slot is selected; both click handlers return early while
        /// it is null.
        /// </summary>
        private LingBaoGroupItem currSelectGroupItem;
        private UIWidgetContainer btnPrevView;

        private GameObject lingbaoTemplate;
        private GameObject trumpTemplate;

        private UIGrid group1Grid;
        private UIGrid group2Grid;
        private UIGrid lingBaoGrid;
        private UIGrid trumpGrid;
        private UIGrid trumpRentGrid;
        private UILabel txtTotalFightPoint;
        private TrumpSuitTips suitTips;
        public Button guideButton;

        /// <summary>
        /// The three suit indicators; their object names "1", "2" and "3" are parsed into suit
        /// indexes by the press and click handlers.
        /// </summary>
        List<GameObject> TrumpSuitObjs = new List<GameObject>();
        /// <summary>
        /// Active suits for the selected slot, rebuilt by updateSuits and indexed by the suit
        /// indicators.
        /// </summary>
        List<SysTrumpSuit> suits = new List<SysTrumpSuit>();

        /// <summary>
        /// Own trump containers keyed by pTrump.id; resetTrumpVisible uses this in normal mode.
        /// </summary>
        private Dictionary<uint, TrumpContainer> trumpDic = new Dictionary<uint, TrumpContainer>();
        /// <summary>
        /// Rented trump containers keyed by pTrump.id; rebuilt by resetRentTrumpList and used
        /// instead of trumpDic in RENT mode.
        /// </summary>
        private Dictionary<uint, TrumpContainer> trumpRentDic = new Dictionary<uint, TrumpContainer>();
        /// <summary>
        /// Lingbao containers keyed by pTrump.id; slots look their lingbao up here by lingbaoID.
        /// </summary>
        private Dictionary<uint, TrumpContainer> lingBaoDic = new Dictionary<uint, TrumpContainer>();

        private GameObject lingbaoGroupTemp;
        private List<PTrump> rentList = new List<PTrump>();
        /// <summary>
        /// Id of the rented trump currently placed in a slot, 0 meaning none; a non-zero value
        /// blocks placing another and grays the rent list.
        /// </summary>
        private uint currRentTrumpID = 0;

        protected override void Init()
        {
            // Must run before initLingBaoList and initTrumpList read lingbaoVoList and
            // trumpVoList.
            LingBaoGroupMode.Instance.initAllVO();
            selectBox = FindInChild<UISprite>("select");
            lingBaoGrid = FindInChild<UIGrid>("right/lingbao/ScrolView/grid");
            trumpGrid = FindInChild<UIGrid>("right/fabao/ScrolView/grid");
            trumpRentGrid = FindInChild<UIGrid>("right/fabao/ScrolView/rent");

            // Templates are hidden so only their clones appear in the grids.
            lingbaoTemplate = FindChild("right/lingbao/ScrolView/grid/item");
            lingbaoTemplate.SetActive(false);
            trumpTemplate = FindChild("right/fabao/ScrolView/grid/item");
            trumpTemplate.SetActive(false);

            txtTotalFightPoint = FindInChild<UILabel>("fightPoint");
            if (txtTotalFightPoint != null)
            {
                NGUITools.SetActive(txtTotalFightPoint, true);
                txtTotalFightPoint.text = string.Empty;
            }

            group1Grid = FindInChild<UIGrid>("group1");
            group2Grid = FindInChild<UIGrid>("group2");

            lingbaoGroupTemp = FindChild("group1/lingbaoItemTemp");
            lingbaoGroupTemp.SetActive(false);

            suitTips = new TrumpSuitTips(FindChild("tipsTaozhuang"));
            suitTips.SetAcitve(false);

            TrumpSuitObjs.Add(FindChild("taozhuang/1"));
            TrumpSuitObjs.Add(FindChild("taozhuang/2"));
            TrumpSuitObjs.Add(FindChild("taozhuang/3"));

            Button obj;
            for (int i = 0; i < TrumpSuitObjs.Count; i++)
            {
                obj = TrumpSuitObjs[i].GetComponent<Button>();
                obj.onPress = onSuitPress;
                obj.onClick = onSuitClick;
            }

            btnPrevView = FindInChild<UIWidgetContainer>("right/lab_yulan");
            btnPrevView.onClick = onTotalAttrClick;
            btnPrevView.SetActive(false);

            // For the two ZiFu group types the third title replaces the first two and group1 sits
            // 34 units lower (y 116 instead of 150).
            bool b = groupType == TRUMP_GROUP_TYPE.ZiFuAttack || groupType == TRUMP_GROUP_TYPE.ZiFuDefense;//自复
            FindChild("title1").SetActive(!b);
            FindChild("title2").SetActive(!b);
            FindChild("title3").SetActive(b);
            if (b) 
            {
                FindInChild<UILabel>("title3/hh").text = groupType == TRUMP_GROUP_TYPE.ZiFuAttack ? LanguageManager.GetWord("LingBaoGroupView_100") : LanguageManager.GetWord("LingBaoGroupView_200");
                group1Grid.transform.localPosition = new Vector3(-180, 116, 0);
            }
            else 
            {
                group1Grid.transform.localPosition = new Vector3(-180, 150, 0);
            }
            
            // Order matters: lingBaoDic must be filled before initGroupItem marks or grays the
            // lingbao already placed in each slot.
            initLingBaoList();
            initTrumpList();
            initGroupItem();

            // The box stays hidden unless the first slot is open, because OnGroupItemSelect
            // returns early for closed slots.
            NGUITools.SetActive(selectBox, false);
            OnGroupItemSelect(itemGroup[0][0]);
        }

        /// <summary>
        /// Selects the first row's second slot when it has no lingbao and exposes the first
        /// unselected lingbao container as guideButton; otherwise guideButton keeps its previous
        /// value.
        /// </summary>
        public void GuideAutoSelect() 
        {
            if (itemGroup[0][1].vo != null && itemGroup[0][1].vo.lingbaoID == 0)
            {
                OnGroupItemSelect(itemGroup[0][1]);
                foreach (TrumpContainer item in lingBaoDic.Values) 
                {
                    if (item != null && !item.selected) 
                    {
                        guideButton = item;
                        return;
                    }
                }
            }
        }
        protected override void OnRegiest() 
        {
            TrumpChoiceMode.Instance.dataUpdated += DataUpdated;
        }
        protected override void OnRemove() 
        {
            TrumpChoiceMode.Instance.dataUpdated -= DataUpdated;
        }
        /// <summary>
        /// Reacts only to code 100 from TrumpChoiceMode while in RENT mode, replacing rentList and
        /// rebuilding the rent grid.
        /// </summary>
        public void DataUpdated(object sender, int code) 
        {
            if (sender == TrumpChoiceMode.Instance && code == 100 && _lingBaoViewType == LingBaoViewType.RENT) 
            {
                rentList = TrumpChoiceMode.Instance.rentList;
                resetRentTrumpList();
            }
        }

        /// <summary>
        /// Setting this switches the right-hand list; both grids are hidden first, and in RENT mode
        /// the rent grid becomes visible only when resetRentTrumpList runs.
        /// </summary>
        public LingBaoViewType lingBaoViewType
        {
            get 
            {
                return _lingBaoViewType;
            }
            set 
            {
                _lingBaoViewType = value;
                trumpRentGrid.SetActive(false);
                trumpGrid.SetActive(false);
                if (_lingBaoViewType == LingBaoViewType.RENT)
                {
                    
                    // DOU_ZHAN_FA_CHANG groups that already carry rented trumps build the list
                    // locally; every other case sends a request and waits for DataUpdated.
                    if (groupVO.groupType == TRUMP_GROUP_TYPE.DOU_ZHAN_FA_CHANG && groupVO.theirTrumpDic.Count > 0)
                    {
                        rentList = new List<PTrump>();
                        foreach (PTrump trump in groupVO.theirTrumpDic.Values)
                        {
                            rentList.Add(trump);
                        }
                        resetRentTrumpList();
                    }
                    else
                    {
                        TrumpChoiceControl.Instance.SendRequest38_15();
                    }
                    
                }
                else
                {
                    trumpGrid.SetActive(true);
                    resetTrumpVisible();
                }
            }
        }

        /// <summary>
        /// Builds one LingBaoGroupItem per entry of groupVO.group and wires its callbacks back into
        /// this view.
        /// </summary>
        private void initGroupItem() 
        {
            List<List<LingBaoGroupItemVO>> grounpData = groupVO.group;
            for (int i = 0; i < grounpData.Count; i++)
            {
                itemGroup.Add(new List<LingBaoGroupItem>());
                
                for (int j = 0; j < grounpData[i].Count; j++)
                {

                    // A prebuilt child is reused when present; for row 0, slot 2 the path is
                    // "group1/lingbaoItem3". A missing one is cloned from the hidden template and
                    // the grid is repositioned.
                    GameObject temp = FindChild(string.Format("group{0}/lingbaoItem{1}", i + 1,j + 1));
                    if (temp == null) 
                    {
                        UIGrid grid = FindInChild<UIGrid>(string.Format("group{0}", i + 1));
                        temp = NGUITools.AddChild(grid.gameObject, lingbaoGroupTemp);
                        temp.SetActive(true);
                        grid.Reposition();
                    }

                    LingBaoGroupItem item = new LingBaoGroupItem();
                    item.buildView(temp);
                    item.OnSelectHandler = OnGroupItemSelect;
                    item.OnLingBaoDownHandler = OnLingBaoDownHandler;
                    item.OnTrumpDownHandler = OnTrumpDownHandler;
                    item.OnFightPointChange = UpdateTotalFightPoint;
                    item.setInfo(grounpData[i][j]);
                    
                    itemGroup[i].Add(item);

                    // A slot whose lingbao has HP keeps it, and its list entry is marked selected;
                    // at zero HP the entry is grayed and the lingbao is taken out of the slot.
                    if (item.vo.lingbaoID != 0 && lingBaoDic.ContainsKey(item.vo.lingbaoID))
                    {
                        if (LingBaoGroupMode.Instance.getPetHp(groupType, item.vo.lingbaoID) != 0)
                        {
                            lingBaoDic[item.vo.lingbaoID].selected = true;
                        }
                        else
                        {
                            lingBaoDic[item.vo.lingbaoID].SetSpriteGray(true);
                            item.LingBaoDown();
                        }
                    }
                }
            }

            //执行刷新，更新战斗力高亮的装备文字
            UpdateTotalFightPoint();
        }

        /// <summary>
        /// Asks every slot to refresh its own fight value, then refreshes the total label.
        /// </summary>
        public void UpdateGroupFightPoint() 
        {
            int i = itemGroup.Count;
            while (--i > -1)
            {
                List<LingBaoGroupItem> grounpData = itemGroup[i];
                int j = grounpData.Count;
                while (--j > -1)
                {
                    LingBaoGroupItem item = grounpData[j];
                    item.UpdateFightPoint();
                }
            }
            //执行刷新，更新战斗力高亮的装备文字
            UpdateTotalFightPoint();
        }

        /// <summary>
        /// Only the two ZiFu group types show a total: the sum of getFight over every slot,
        /// formatted with a localized template inside an NGUI color tag. Other types clear the
        /// label.
        /// </summary>
        public void UpdateTotalFightPoint() 
        {
            if (txtTotalFightPoint == null) return;

            if (groupType == TRUMP_GROUP_TYPE.ZiFuAttack || groupType == TRUMP_GROUP_TYPE.ZiFuDefense)
            {
                uint fightPoint = 0;
                int i = itemGroup.Count;
                while (--i > -1)
                {
                    List<LingBaoGroupItem> grounpData = itemGroup[i];
                    int j = grounpData.Count;
                    while (--j > -1)
                    {
                        LingBaoGroupItem item = grounpData[j];
                        fightPoint += item.vo.getFight();
                    }
                }
                txtTotalFightPoint.text = string.Format("[FED600]{0}[-]", string.Format(LanguageManager.GetWord("LingBaoGroupView_300"),fightPoint));
            }
            else 
            {
                txtTotalFightPoint.text = string.Empty;
            }
            
        }

        /// <summary>
        /// Creates one lingbao container per lingbaoVoList entry, showing HP as a bar and graying
        /// entries at zero HP.
        /// </summary>
        private void initLingBaoList() 
        {
            List<TrumpVo> voLit = LingBaoGroupMode.Instance.lingbaoVoList;
            for (int i = 0; i < voLit.Count; i++)
            {
                TrumpVo vo = voLit[i];

                GameObject go = NGUITools.AddChild(lingBaoGrid.gameObject, lingbaoTemplate);
                go.transform.localScale = lingbaoTemplate.transform.localScale;
                go.SetActive(true);

                TrumpContainer skillButton = NGUITools.AddMissingComponent<TrumpContainer>(go).initContainer(0.5f);
                
                skillButton.setTrumpVO(vo,true);
                // HP is on a 10000 scale, so 5000 gives a rate of 0.5 and 0 gives an empty, grayed
                // entry.
                uint hp = LingBaoGroupMode.Instance.getPetHp(groupType, (uint)vo.Id);
                skillButton.setHpRate((float)hp / 10000f);
                skillButton.SetSpriteGray(hp == 0);
                skillButton.onClick = OnLingBaoClick;
                // Dictionary.Add throws on a duplicate pTrump.id.
                lingBaoDic.Add(vo.pTrump.id, skillButton);
            }
            lingBaoGrid.Reposition();
        }

        /// <summary>
        /// Clones are not activated here; resetTrumpVisible activates every container and
        /// repositions the grid.
        /// </summary>
        private void initTrumpList()
        {
            List<TrumpVo> voLit = LingBaoGroupMode.Instance.trumpVoList;
            for (int i = 0; i < voLit.Count; i++)
            {
                TrumpVo vo = voLit[i];

                GameObject go = NGUITools.AddChild(trumpGrid.gameObject, trumpTemplate);
                go.transform.localScale = trumpTemplate.transform.localScale;

                TrumpContainer item = NGUITools.AddMissingComponent<TrumpContainer>(go).initContainer(0.5f); 

                item.setTrumpVO(vo,true);
                item.onClick = OnTrumpClick;
                trumpDic.Add(vo.pTrump.id, item);
            }
        }

        /// <summary>
        /// Rebuilds the rent list from rentList, pooling the containers created by earlier calls.
        /// </summary>
        private void resetRentTrumpList()
        {

            trumpRentGrid.SetActive(true);
            // The old containers are copied out before the dictionary is cleared, then hidden, so
            // they can be handed out again by index.
            List<TrumpContainer> tcList = trumpRentDic.Values.ToList();
            trumpRentDic.Clear();
            foreach (TrumpContainer tc in tcList)
            {
                tc.SetActive(false);
            }

            List<PTrump> itemList = rentList;
            for (int i = 0; i < itemList.Count; i++)
            {
                TrumpVo vo = TrumpLogic.CreateTrumpVo(itemList[i]);

                GameObject go = NGUITools.AddChild(trumpRentGrid.gameObject, trumpTemplate);
                go.transform.localScale = trumpTemplate.transform.localScale;

                TrumpContainer item = null;

                // The first tcList.Count rented trumps reuse pooled containers; later ones get a
                // new container on the freshly cloned object.
                if (i < tcList.Count)
                {
                    item = tcList[i];
                }
                else
                {
                    item = NGUITools.AddMissingComponent<TrumpContainer>(go).initContainer(0.5f); 
                }
                
                item.SetActive(true);
                item.setTrumpVO(vo, true);
                item.onClick = OnTrumpClick;
                trumpRentDic.Add(vo.pTrump.id, item);
            }
            resetTrumpVisible();
        }

        /// <summary>
        /// Toggles a lingbao in the selected slot; a selected entry is removed from whichever slot
        /// holds it, not necessarily the selected one.
        /// </summary>
        private void OnLingBaoClick(GameObject go)
        {
            if (currSelectGroupItem == null)
            {
                return;
            }

            TrumpContainer container = go.GetComponent<TrumpContainer>();

            if (container.selected)
            {
                LingBaoGroupItem groupItem = GetItemByVO(container.trumpVo);
                groupItem.LingBaoDown();
            }
            else
            {

                // A lingbao at zero HP cannot be placed.
                if (LingBaoGroupMode.Instance.getPetHp(groupType, (uint)container.trumpVo.Id) == 0)
                {
                    MessageManager.ShowError(LanguageManager.GetWord("TrumpChoiceView_400"));
                    return;
                }

                // The slot's previous lingbao is released in the list before the new one replaces
                // it.
                if (currSelectGroupItem.vo.lingbaoID != 0)
                {
                    lingBaoDic[currSelectGroupItem.vo.lingbaoID].selected = false;
                }
                currSelectGroupItem.ResetLingBao(container.trumpVo);
            }

            // Flipped after either branch, so the entry ends selected only when it was just
            // placed.
            container.selected = !container.selected;
            updateSuits();
            
        }

        /// <summary>
        /// Toggles a trump: a selected entry is removed from the slot holding it, an unselected one
        /// is offered to the selected slot.
        /// </summary>
        private void OnTrumpClick(GameObject go)
        {
            if (currSelectGroupItem == null)
            {
                return;
            }

            TrumpContainer container = go.GetComponent<TrumpContainer>();

            if (container.selected)
            {
                LingBaoGroupItem groupItem = GetItemByVO(container.trumpVo);
                groupItem.TrumpDown(container.trumpVo);
                container.selected = false;

                // Removing the placed rented trump clears the rent lock and ungrays the rent list.
                if (currRentTrumpID == container.trumpVo.Id)
                {
                    currRentTrumpID = 0;
                    RentTrumpStateUpdate();

                }

            }
            else
            {
                if (lingBaoViewType == LingBaoViewType.RENT)
                {
                    // Only one rented trump may be placed at a time.
                    if (currRentTrumpID != 0)
                    {
                        MessageManager.ShowError(LanguageManager.GetWord("TrumpChoiceView_200"));
                        return;
                    }

                    // A rented trump is refused when the selected slot already reports that
                    // trumpId through CheckTrumpID.
                    if (currSelectGroupItem.CheckTrumpID(container.trumpVo.trumpId))
                    {
                        MessageManager.ShowError(LanguageManager.GetWord("TrumpChoiceView_300"));
                        return;
                    }
                }

                // The slot decides through TrumpUp whether it accepts the trump; the entry is
                // marked selected only when it does.
                bool canSet = currSelectGroupItem.TrumpUp(container.trumpVo);
                if (canSet) 
                {
                    container.selected = true;

                    if (lingBaoViewType == LingBaoViewType.RENT)
                    {
                        currRentTrumpID = (uint)container.trumpVo.Id;
                        RentTrumpStateUpdate();
                    }
                }
            }
            updateSuits();
        }

        /// <summary>
        /// Grays every rented entry while any rented trump is placed, including the placed one, and
        /// ungrays all when none is.
        /// </summary>
        private void RentTrumpStateUpdate()
        {
            foreach (TrumpContainer tc in trumpRentDic.Values)
            {
                tc.SetSpriteGray(currRentTrumpID != 0);
            }
        }
        /// <summary>
        /// Called by a slot asking to drop its lingbao; the lingbaoDic indexer throws if the slot's
        /// lingbaoID is not a key.
        /// </summary>
        private void OnLingBaoDownHandler(LingBaoGroupItem item) 
        {
            TrumpContainer container = lingBaoDic[item.vo.lingbaoID];
            container.selected = false;
            item.LingBaoDown();
            updateSuits();
        }

        /// <summary>
        /// Called by a slot that removed a trump; own trumps are checked first, and a rented one
        /// also clears the rent lock. An unknown id only refreshes suits.
        /// </summary>
        private void OnTrumpDownHandler(uint trumpID) 
        {
            TrumpContainer container = null;
            if (trumpDic.ContainsKey(trumpID))
            {
                container = trumpDic[trumpID];
            }
            else if (trumpRentDic.ContainsKey(trumpID))
            {
                container = trumpRentDic[trumpID];

                currRentTrumpID = 0;
                RentTrumpStateUpdate();
            }
            
            if (container != null) 
            {
                container.selected = false;
            }
            updateSuits();
        }

        /// <summary>
        /// Closed slots and the already selected slot are ignored; otherwise the selection moves,
        /// the box follows the slot's world position, and list marks and suits are refreshed.
        /// </summary>
        private void OnGroupItemSelect(LingBaoGroupItem item) 
        {

            if (!item.vo.config.isOpen)
            {
                return;
            }


            if (currSelectGroupItem == item)
            {
                return;
            }

            if (currSelectGroupItem != null)
            {
                currSelectGroupItem.selected = false;
            }
            
            currSelectGroupItem = item;
            currSelectGroupItem.selected = true;

            NGUITools.SetActive(selectBox, true);
            
            selectBox.transform.position = currSelectGroupItem.view.transform.position;

            resetTrumpVisible();
            updateSuits();
        }

        /// <summary>
        /// Finds the slot holding a trump, scanning rows and slots from last to first.
        /// SysTrump.control picks lingbao matching against lingbaoID, otherwise trumpIDList is
        /// searched. Returns null when no slot holds it.
        /// </summary>
        private LingBaoGroupItem GetItemByVO(TrumpVo vo) 
        {
            int i = itemGroup.Count;
            while (--i > -1)
            {
                List<LingBaoGroupItem> grounpData = itemGroup[i];
                int j = grounpData.Count;
                while (--j > -1)
                {
                    LingBaoGroupItem item = grounpData[j];
                    if (vo.SysTrump.control)
                    {
                        if (item.vo.lingbaoID == vo.pTrump.id)
                        {
                            return item;
                        }
                    }
                    else 
                    {
                        if (item.vo.trumpIDList.IndexOf(vo.pTrump.id) != -1) 
                        {
                            return item;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Works on the dictionary and grid of the current mode, showing every container and
        /// marking as selected each one found in any slot's trumpIDList.
        /// </summary>
        private void resetTrumpVisible() 
        {
            Dictionary<uint, TrumpContainer> dic = trumpDic;
            UIGrid grid = trumpGrid;
            if (lingBaoViewType == LingBaoViewType.RENT) 
            {
                dic = trumpRentDic;
                grid = trumpRentGrid;
            }
            // This pass only sets flags to true; entries are unmarked by the click and down
            // handlers.
            foreach (TrumpContainer container in dic.Values)
            {
                container.SetActive(true);
            }

            int i = itemGroup.Count;
            while (--i > -1)
            {
                List<LingBaoGroupItem> grounpData = itemGroup[i];
                int j = grounpData.Count;
                while (--j > -1)
                {
                    LingBaoGroupItem item = grounpData[j];

                    if (item.vo.trumpIDList != null)
                    {
                        int k = item.vo.trumpIDList.Count;
                        while (--k > -1)
                        {
                            uint trumpID = item.vo.trumpIDList[k];
                            if (dic.ContainsKey(trumpID))
                            {
                                TrumpContainer container = dic[trumpID];
                                container.selected = true;
                            }
                        }
                    }
                }
            }

            grid.Reposition();
        }

        /// <summary>
        /// Names "1" to "3" map to indexes 0 to 2. While pressed, an active suit's tips show 75
        /// units above the indicator. With one active suit, pressing "2" gives index 1 and shows
        /// nothing.
        /// </summary>
        private void onSuitPress(GameObject go,bool boo)
        {
            if (boo)
            {
                int index = int.Parse(go.name) - 1;
                if (index < suits.Count)
                {
                    suitTips.show(suits[index]);
                    suitTips.gameObect.transform.localPosition = new Vector2(suitTips.gameObect.transform.localPosition.x, go.transform.localPosition.y + 75);
                }
            }
            else
            {
                suitTips.hide();
            }
            
        }

        /// <summary>
        /// Only an indicator with no active suit behind it opens the full suit view.
        /// </summary>
        private void onSuitClick(GameObject go)
        {
            int index = int.Parse(go.name) - 1;
            if (index >= suits.Count)
            {
                TrumpSuitView.Instance.OpenView(suits);
            }
        }

        private void onTotalAttrClick(GameObject go)
        {
            TrumpTotalAttrTips.Instance.ShowView(getTrumpAndPetIdList());
        }

        /// <summary>
        /// Active suits are computed from the selected slot only; filled indicators show the suit
        /// icon and hide their label, empty ones clear the sprite and show the label.
        /// </summary>
        private void updateSuits() 
        {

            suits = TrumpChoiceMode.Instance.getActiveSuits(getTrumpAndPetIdList(), false, groupType);

            UISprite icon;
            UILabel label;
            for (int i = 0; i < TrumpSuitObjs.Count; i++)
            {
                icon = NGUITools.FindInChild<UISprite>(TrumpSuitObjs[i], "icon");
                label = NGUITools.FindInChild<UILabel>(TrumpSuitObjs[i], "label");

                if (suits.Count > i)
                {
                    icon.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
                    icon.spriteName = suits[i].icon.ToString();
                    NGUITools.SetActive(label, false);
                }
                else
                {
                    icon.atlas = AtlasManager.Instance.GetAtlas("common");
                    icon.spriteName = null;
                    NGUITools.SetActive(label, true);
                }
            }

            // The total-attribute preview is offered only when the selected slot holds a lingbao
            // or at least one trump.
            btnPrevView.SetActive(currSelectGroupItem.vo.lingbaoID != 0 || currSelectGroupItem.vo.trumpIDList.Count > 0);
        }

        /// <summary>
        /// Lingbao first, when set, followed by the slot's trumps, all from the selected slot only.
        /// </summary>
        private List<uint> getTrumpAndPetIdList()
        {
            List<uint> trumpList = new List<uint>();

            //灵宝
            if (currSelectGroupItem.vo.lingbaoID != 0) trumpList.Add(currSelectGroupItem.vo.lingbaoID);

            //法宝列表
            trumpList.AddRange(currSelectGroupItem.vo.trumpIDList);

            return trumpList;
        }

        /// <summary>
        /// groupVO is nulled here, so it has to be assigned again before the view is initialized
        /// anew.
        /// </summary>
        public override void Clear() 
        {
            base.Clear();
            TrumpSuitObjs.Clear();
            trumpDic.Clear();
            lingBaoDic.Clear();
            currRentTrumpID = 0;
            groupVO = null;
            if (suitTips != null) 
            {
                suitTips.destroy();
            }
        }
    }
}
