/*
 * Shows one ranking category inside the top-list window. The right column lists one row per PRank,
 * plus the player's own position and a refresh time. The left panel shows the selected player's 3D
 * model, level, name, VIP, fight point and ten equipment slots. SetRank is the public entry point
 * and needs Init to have run first: it stores the message in RankMsg, fills pooled rows and
 * selects row 0 when the category changes. Rows are named with their zero-padded index, and click
 * handlers parse that name back into an index into RankMsg.info. Tips look the selected player up
 * again through TopListView.rankInfoDataList, using type and selectedPos.
 */
namespace Com.Game.Module.TopList
{
    using System.Collections.Generic;
    using Assets.Scripts.com.game.module.Tips;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module;
    using com.game.module.effect;
    using com.game.module.test;
    using com.game.Public.UICommon;
    using com.game.utils;
    using Com.Game.Module.Manager;
    using Com.Game.Module.Role;
    using Com.Game.Module.Tips;
    using Com.Game.Module.Waiting;
    using PCustomDataType;
    using UnityEngine;
    using SystemData = com.game.module.SystemData;

    internal class RoleRankView : BaseView<RoleRankView>
    {
        /// <summary>
        /// Pooled row objects: entry i is the row for info[i]. The list grows but never shrinks,
        /// and rows are only hidden by disableAllRankInfo.
        /// </summary>
        private List<GameObject> rankInfoList;
        private GameObject self;
        private GameObject selected;
        /// <summary>
        /// Index of the highlighted row within the current message's info; ShowLeftTips reads it to
        /// find the selected player's goods.
        /// </summary>
        private int selectedPos;
        private GameObject left;
        private GameObject role;
        private SpinWithMouse spin;
        private GameObject rightObj;
        private GameObject itemMode;
        private GameObject addMore;
        private UIGrid grid;
        private UIScrollView scrollView;
        private List<ItemContainer> equipList;
        /// <summary>
        /// Last player shown on the left. SetSelectedRoleInfo compares it by reference, so clicking
        /// the same row again skips rebuilding the model and slots.
        /// </summary>
        private PRank currentPRank;
        private UILabel name;
        private UILabel vip;
        private UILabel zhanli;
        private UILabel timeLabel;
        /// <summary>
        /// Ranking category now shown. Init sets it to 0, so the first SetRank with any nonzero
        /// type counts as a category change.
        /// </summary>
        private ushort type;
        /// <summary>
        /// Whether the scroll view has been reset once after the first non-empty page.
        /// </summary>
        private bool init;
        private Proto.RankInfoMsg_20_1 RankMsg;
        /// <summary>
        /// Set on a category change so that the next non-empty page selects row 0.
        /// </summary>
        private bool isNew;
        private readonly int RankNum = 10;

        public RoleRankView()
        {
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// Looks up every widget by hierarchy path. It hides the template row, the selection marker
        /// and the left panel until data arrives, then builds the ten equipment slots.
        /// </summary>
        protected override void Init()
        {
            this.init = false;
            this.type = 0;
            this.rankInfoList = new List<GameObject>();
            this.grid = base.FindInChild<UIGrid>("right/container/oncenter");
            this.scrollView = base.FindInChild<UIScrollView>("right/container");
            this.itemMode = base.FindChild("right/container/oncenter/0");
            // itemMode is cloned for each row; it is hidden so the template itself never appears
            // as a row.
            this.itemMode.SetActive(false);
            this.addMore = base.FindChild("right/container/oncenter/z");
            this.addMore.GetComponent<UIWidgetContainer>().onClick = new UIWidgetContainer.VoidDelegate(this.AddMore);
            this.self = base.FindChild("right/self");
            this.left = base.FindChild("left");
            this.left.SetActive(false);
            this.selected = base.FindChild("right/select");
            this.selected.SetActive(false);
            this.rightObj = base.FindChild("right");
            this.name = base.FindInChild<UILabel>("left/name");
            this.vip = base.FindInChild<UILabel>("left/vipLabel");
            this.zhanli = base.FindInChild<UILabel>("left/zl");
            this.timeLabel = base.FindInChild<UILabel>("right/Time");
            this.spin = base.FindInChild<SpinWithMouse>("left/modelbg");
            this.equipList = new List<ItemContainer>();
            this.GetLeftItemList();
        }

        private void AddMore(GameObject obj)
        {
            Singleton<TopListView>.Instance.AddMore();
        }

        /// <summary>
        /// Resets every slot: empty icon, localized position label ("Equip.Pos1" to "Equip.Pos10"),
        /// no strength text, no tips. Goods id 0 makes ShowLeftTips ignore the slot.
        /// </summary>
        private void InitDefalutEquipItem()
        {
            int index = 1;
            foreach (ItemContainer container in this.equipList)
            {
                Singleton<ItemManager>.Instance.InitItem(container, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.Equip);
                container.FindInChild<UILabel>("pos").text = LanguageManager.GetWord("Equip.Pos" + index.ToString());
                container.FindInChild<UILabel>("stren").text = string.Empty;
                container.setTipsActive(false);
                container.setGoods(0, 0, true);
                index++;
            }
        }

        /// <summary>
        /// Creates slots from left/item1 through left/item10 in order, so equipList[k] is slot k+1.
        /// SetEquipInfo relies on this to index by equipment pos minus one.
        /// </summary>
        private void GetLeftItemList()
        {
            int i = 1;
            ItemContainer item = null;
            while (i <= 10)
            {
                item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("left/item" + i)).initContainer();
                item.onClick = new UIWidgetContainer.VoidDelegate(this.ShowLeftTips);
                item.highLight = FindInChild<UISprite>("left/item" + i + "/hightlight");
                this.equipList.Add(item);
                i++;
            }
            this.InitDefalutEquipItem();
        }

        /// <summary>
        /// Clears all slots first, so slots without goods return to empty. Each goods then goes to
        /// the slot given by its configured pos: pos 3 lands in equipList[2], and a pos outside 1
        /// to 10 makes the index throw.
        /// </summary>
        private void SetEquipInfo(List<PGoods> equipInfoList)
        {
            this.InitDefalutEquipItem();
            foreach (PGoods goods in equipInfoList)
            {
                SysEquipVo dataById = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
                ItemContainer container = this.equipList[dataById.pos - 1];
                container.setGoods(goods.goodsId, goods.id, true);
                container.setEquipEffect(goods);
                container.FindInChild<UILabel>("pos").text = string.Empty;
                Singleton<ItemManager>.Instance.InitItem(container, goods.goodsId, ItemType.Equip);
                // Shows "+N" only when the first equip entry has positive strength; otherwise the
                // label gets null.
                container.FindInChild<UILabel>("stren").text = (goods.equip[0].stren > 0) ? ("+" + goods.equip[0].stren) : null;
                container.FindInChild<UISprite>("background").alpha = 1f;
                container.FindInChild<UISprite>("icon").alpha = 1f;
                container.FindInChild<UISprite>("icon").MakePixelPerfect();
                container.FindInChild<UISprite>("pzk").MakePixelPerfect();
                container.isEnabled = true;
                container.buttonType = Button.ButtonType.rankColor;
                container.spriteColorBorder.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                container.spriteColorBorder.spriteName = UIUtils.getItemFrameNameByColor(goods.equip[0].color);
            }
        }

        /// <summary>
        /// Finds the selected player through TopListView.rankInfoDataList, at type minus one and
        /// selectedPos, rather than through RankMsg. It then opens tips for the first goods whose
        /// id matches the clicked slot; empty slots do nothing.
        /// </summary>
        private void ShowLeftTips(GameObject go)
        {
            ItemContainer component = go.GetComponent<ItemContainer>();
            PRank rank = Singleton<TopListView>.Instance.rankInfoDataList[this.type - 1].info[this.selectedPos];
            List<PGoods> goodsList = rank.goodsList;
            if (component.GoodsId != 0)
            {
                PGoods goods = null;
                foreach (PGoods candidate in goodsList)
                {
                    if (candidate.goodsId == component.GoodsId)
                    {
                        goods = candidate;
                        break;
                    }
                }
                if (goods != null)
                {
                    Singleton<EquipmentTipsView>.Instance.achemyShow = false;
                    Singleton<EquipmentTipsView>.Instance.openViewByGoodsId(goods, PopupRule.Right, 0f, 0f);
                }
            }
        }

        /// <summary>
        /// Sets the value-column header for the category; a type not listed here leaves the
        /// previous header text.
        /// </summary>
        private void SetRankTitle(ushort type)
        {
            if (type == 2)
            {
                base.FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_100");
            }
            else if (type == 1)
            {
                base.FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_200");
            }
            else if (type == 4)
            {
                base.FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_300");
            }
            else if (type == 5)
            {
                base.FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_400");
            }
            else if (type == 0x51)
            {
                base.FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_410");
            }
            else if (type == 0x52)
            {
                base.FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_411");
            }
            else if (type == 0x53)
            {
                base.FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_412");
            }
        }

        /// <summary>
        /// Creates rows lazily from the template and refills every row up to the message's count.
        /// Each new row is named "{0:d4}", so index 7 becomes "0007", which int.Parse turns back
        /// into 7 in the click handlers.
        /// </summary>
        private void SetRankInfo(ushort type, Proto.RankInfoMsg_20_1 msg)
        {
            List<PRank> info = msg.info;
            int count = info.Count;
            for (int i = 0; i < count; i++)
            {
                if (i >= this.rankInfoList.Count)
                {
                    this.rankInfoList.Add(NGUITools.AddChild(this.grid.gameObject, this.itemMode));
                    this.rankInfoList[i].name = string.Format("{0:d4}", i);
                    this.rankInfoList[i].GetComponent<UIWidgetContainer>().onClick = new UIWidgetContainer.VoidDelegate(this.OnRoleRankInfoClick);
                }
                this.setSingleRankInfo(this.rankInfoList[i], info[i], i);
            }
            this.grid.Reposition();
            this.setSelfRankInfo(msg);
            // When TopListView flags its data as kaifu data the time label stays blank; otherwise
            // it is formatted from the server timestamp.
            if (Singleton<TopListView>.Instance.isKaifuData)
            {
                this.timeLabel.text = string.Empty;
            }
            else
            {
                this.timeLabel.text = string.Format(LanguageManager.GetWord("RoleRankView_500"), TimeUtil.GetTime(SystemData.ServerTime.Instance.Timestamp));
            }
        }

        private void setSelfRankInfo(Proto.RankInfoMsg_20_1 msg)
        {
            // Position 0 means the player is not on the list, so the localized out-of-rank text is
            // shown instead of a number.
            if (msg.pos != 0)
            {
                NGUITools.FindInChild<UILabel>(this.self, "numvalue").text = msg.pos.ToString();
            }
            else
            {
                NGUITools.FindInChild<UILabel>(this.self, "numvalue").text = LanguageManager.GetWord("TopListVIew.OutRank");
            }
        }

        private void setSingleRankInfo(GameObject obj, PRank rank, int index)
        {
            UILabel component = NGUITools.FindInChild<UILabel>(obj, "name");
            // "[u]" and "[-]" are NGUI markup that underline the name; resizing the collider makes
            // the click area match the new text width.
            component.text = "[u]" + rank.role[0].name + "[-]";
            component.ResizeCollider();
            component.GetComponent<UIWidgetContainer>().onClick = new UIWidgetContainer.VoidDelegate(this.onNameClick);
            // For type 4, data[0] is an id looked up in SysLevelVo and shown as its level name;
            // other types show the raw value.
            if (this.type == 4)
            {
                NGUITools.FindInChild<UILabel>(obj, "zhanli").text = BaseDataMgr.instance.GetDataById<SysLevelVo>(rank.data[0]).lvl_name;
            }
            else
            {
                NGUITools.FindInChild<UILabel>(obj, "zhanli").text = "" + rank.data[0];
            }
            NGUITools.FindInChild<UILabel>(obj, "vipLabel").text = rank.role[0].vip.ToString();
            NGUITools.SetActive(NGUITools.FindInChild<UILabel>(obj, "vipLabel"), rank.role[0].vip > 0);
            UILabel numLabel = NGUITools.FindInChild<UILabel>(obj, "num");
            UISprite sprite = NGUITools.FindInChild<UISprite>(obj, "background");
            // Rows 0 to 2 show a medal sprite with an effect instead of a number; row 3 onward
            // shows index plus one, so index 3 shows "4".
            switch (index)
            {
                case 0:
                case 1:
                case 2:
                    // Inactive and childless means the medal has not been set up yet. Pooled rows
                    // keep their sprite and effect, so each top row loads them only once. Index 0
                    // asks GetRankSpriteName for 1, and each row's effect key is the base key
                    // minus its index.
                    if (!sprite.gameObject.activeSelf && (sprite.gameObject.gameObject.transform.childCount == 0))
                    {
                        sprite.spriteName = UIUtils.GetRankSpriteName((byte) (index + 1));
                        int key = 0x754b - index;
                        string url = UrlUtils.GetUIEffectUrl(key.ToString());
                        // The asset loads asynchronously; checking IsOpened stops the effect being
                        // attached after the view has closed.
                        AssetManager.Instance.LoadAsset<GameObject>(url, delegate (GameObject obj1) {
                            if ((obj1 != null) && base.IsOpened)
                            {
                                CommonEffectControler.DoGameObject(NGUITools.AddChild(sprite.gameObject, obj1), url);
                            }
                        }, null, true, true);
                        NGUITools.SetActive(sprite, true);
                    }
                    NGUITools.SetActive(numLabel, false);
                    break;

                default:
                    numLabel.text = (index + 1).ToString();
                    NGUITools.SetActive(numLabel, true);
                    NGUITools.SetActive(sprite, false);
                    break;
            }
            obj.SetActive(true);
            // In TW_CHECK mode VIP labels are hidden after being set.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                NGUITools.SetActive(NGUITools.FindInChild<UILabel>(obj, "vipLabel"), false);
            }
        }

        /// <summary>
        /// The name label is a child of the row, so the row's padded name gives the index into
        /// RankMsg.info. Opening the player's info closes the whole top list.
        /// </summary>
        private void onNameClick(GameObject go)
        {
            int index = int.Parse(go.transform.parent.name);
            PRank rank = this.RankMsg.info[index];
            Singleton<OtherInfoView>.Instance.OpenView(rank.role[0].userid);
            Singleton<TopListView>.Instance.CloseView();
        }

        /// <summary>
        /// Scrolls back to the top and hides every pooled row, so rows from the previous category
        /// do not show under a shorter new list.
        /// </summary>
        private void disableAllRankInfo()
        {
            this.scrollView.ResetPosition();
            foreach (GameObject item in this.rankInfoList)
            {
                item.SetActive(false);
            }
        }

        /// <summary>
        /// Reparents the marker under the row so it scrolls with it. selectedPos is stored before
        /// the left panel is refreshed.
        /// </summary>
        private void SetSelectedPos(int pos)
        {
            this.selected.transform.parent = this.rankInfoList[pos].transform;
            this.selected.transform.localPosition = Vector3.zero;
            this.selected.SetActive(true);
            this.selectedPos = pos;
            this.SetSelectedRoleInfo(pos);
        }

        /// <summary>
        /// Builds the appearance from the goods. Pos 1 fills the body only while none is set, while
        /// pos 7 always overrides it with its strength, so a pos 7 item wins in either order. Pos 8
        /// gives weapon and strength; pos 9 gives wing and refine.
        /// </summary>
        private void SetSelectedRoleInfo(int pos)
        {
            PRank rank = this.RankMsg.info[pos];
            if (this.currentPRank != rank)
            {
                uint bodyId = 0;
                uint weaponId = 0;
                uint wingId = 0;
                byte bodyStren = 0;
                byte weaponStren = 0;
                byte wingRefine = 0;
                if (rank.goodsList.Count >= 0)
                {
                    foreach (PGoods goods in rank.goodsList)
                    {
                        SysEquipVo dataById = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
                        if ((dataById.pos == 1) && (bodyId == 0))
                        {
                            bodyId = (uint) dataById.id;
                        }
                        else if (dataById.pos == 7)
                        {
                            bodyId = (uint) dataById.id;
                            bodyStren = goods.equip[0].stren;
                        }
                        else if (dataById.pos == 8)
                        {
                            weaponId = (uint) dataById.id;
                            weaponStren = goods.equip[0].stren;
                        }
                        else if (dataById.pos == 9)
                        {
                            wingId = (uint) dataById.id;
                            wingRefine = goods.equip[0].refine;
                        }
                    }
                }
                // Model creation calls back with the loaded object, and LoadRoleImage places it.
                RoleDisplay roleModel = new RoleDisplay();
                roleModel.CreateRole(rank.role[0].job, bodyId, bodyStren, weaponId, weaponStren, wingId, wingRefine, new ModelControl(delegate (GameObject obj) {
                    this.LoadRoleImage(roleModel, obj);
                }));
                this.name.text = "Lv." + rank.role[0].lvl + rank.role[0].name;
                this.zhanli.text = rank.role[0].fightpoint.ToString();
                this.vip.text = rank.role[0].vip.ToString();
                NGUITools.SetActive(this.vip, rank.role[0].vip > 0);
                if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
                {
                    NGUITools.SetActive(this.vip, false);
                }
                this.SetEquipInfo(rank.goodsList);
            }
            // Stored even when unchanged, so a repeated click on the same rank stays a no-op.
            this.currentPRank = rank;
        }

        /// <summary>
        /// Destroys the previous model before placing a new one; if the view closed meanwhile the
        /// new model is disposed instead. It turns the model 180 degrees about the Y axis,
        /// multiplies its scale by 0.7, points the spin control at its first child and disables the
        /// cloth collider.
        /// </summary>
        private void LoadRoleImage(RoleDisplay RoleModel, GameObject obj)
        {
            if (this.role != null)
            {
                Object.Destroy(this.role);
                this.role = null;
            }
            if (base.IsOpened)
            {
                this.role = obj;
                this.role.transform.parent = base.FindChild("left/modelContianer").transform;
                this.role.transform.localPosition = Vector3.zero;
                this.role.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
                this.role.transform.localScale *= 0.7f;
                this.spin.target = this.role.transform.GetChild(0);
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                RoleModel.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1);
            }
            else
            {
                RoleModel.Dispose();
            }
        }

        /// <summary>
        /// The row's padded name is parsed back into its index.
        /// </summary>
        private void OnRoleRankInfoClick(GameObject obj)
        {
            int pos = int.Parse(obj.name);
            this.SetSelectedPos(pos);
        }

        /// <summary>
        /// A changed type marks the data as new and hides old rows. A null message hides add-more,
        /// asks TopListView for more data and shows the waiting view. Add-more stays visible while
        /// page is below pageSum: page 2 of 3 shows it, page 3 of 3 hides it.
        /// </summary>
        public void SetRank(ushort type, Proto.RankInfoMsg_20_1 msg)
        {
            if (this.type != type)
            {
                this.isNew = true;
                this.disableAllRankInfo();
            }
            this.RankMsg = msg;
            this.type = type;
            if (this.RankMsg == null)
            {
                this.addMore.SetActive(false);
                Singleton<TopListView>.Instance.AddMore();
                Singleton<WaitingView>.Instance.OpenView();
            }
            else
            {
                this.addMore.SetActive(this.RankMsg.page < this.RankMsg.pageSum);
                this.spin.gameObject.SetActive(true);
                this.left.SetActive(true);
                this.rightObj.SetActive(true);
                Singleton<TopListView>.Instance.noneObj.SetActive(false);
                this.SetRankTitle(type);
                this.SetRankInfo(type, this.RankMsg);
                // Row 0 is selected only on the first non-empty page after a category change;
                // later pages of the same type keep the selection.
                if (this.RankMsg.info.Count > 0)
                {
                    if (this.isNew)
                    {
                        this.SetSelectedPos(0);
                        this.isNew = false;
                    }
                    if (!this.init)
                    {
                        this.init = true;
                        this.scrollView.ResetPosition();
                    }
                }
                else
                {
                    this.spin.gameObject.SetActive(false);
                    this.left.SetActive(false);
                    this.rightObj.SetActive(false);
                    this.selected.SetActive(false);
                    Singleton<TopListView>.Instance.noneObj.SetActive(true);
                }
            }
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                NGUITools.SetActive(this.vip, false);
            }
        }
    }
}
