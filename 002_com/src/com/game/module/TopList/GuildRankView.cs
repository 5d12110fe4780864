/*
 * Shows one ranking in the top list: a scrolling list of ranked entries on the right, and on the
 * left the chosen entry's role model, name, guild, fight point, VIP level and ten equipment slots.
 * SetRank is the entry point; it takes a rank type and a RankInfoMsg_20_1, reuses or clones row
 * objects from a hidden template, and picks row 0 when the type has changed. Choosing a row fills
 * the equipment slots and starts an async model build, which LoadRoleImage attaches under the
 * model container in place of the previous model. Row names hold their zero-padded index, which
 * the click handlers parse back into an index into RankMsg.info.
 */
using Assets.Scripts.com.game.module.Tips;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using Com.Game.Module.Waiting;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.vo;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.TopList
{
    class GuildRankView : BaseView<GuildRankView>
    {
        #region Mono

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        /// <summary>
        /// Row objects cloned from itemMode, kept and reused across refreshes; element i always
        /// shows rank i + 1.
        /// </summary>
        List<GameObject> rankInfoList;
        GameObject self;
        GameObject selected;
        /// <summary>
        /// Index of the highlighted row; ShowLeftTips uses it together with type to read
        /// TopListView's stored rank data.
        /// </summary>
        int selectedPos;

        GameObject left;
        GameObject role;
        SpinWithMouse spin;
        GameObject rightObj;
        GameObject itemMode;
        GameObject addMore;
        UIGrid grid;
        UIScrollView scrollView;
        List<ItemContainer> equipList;

        /// <summary>
        /// Last entry shown on the left, compared by reference so that choosing the same entry
        /// again skips rebuilding the model and slots.
        /// </summary>
        private PCustomDataType.PRank currentPRank;

        private UILabel name;
        private UILabel guildName;
        private UILabel vip;
        private UILabel zhanli;
        private UILabel timeLabel;
        /// <summary>
        /// Current rank type, 0 after Init so the first SetRank with a nonzero type counts as a
        /// change; type 4 shows a level name instead of the raw value.
        /// </summary>
        private ushort type;
        private readonly int RankNum = 10;
        /// <summary>
        /// Makes the scroll view reset only once, on the first non-empty message.
        /// </summary>
        private bool init;
        private Proto.RankInfoMsg_20_1 RankMsg;
        /// <summary>
        /// Set on a type change and cleared once row 0 has been selected, so selection waits until
        /// a message with entries arrives.
        /// </summary>
        private bool isNew;
        protected override void Init()
        {
            init = false;
            type = 0;
            rankInfoList = new List<GameObject>();
            grid = FindInChild<UIGrid>("right/list/container/oncenter");
            scrollView = FindInChild<UIScrollView>("right/list/container");
            itemMode = FindChild("right/list/container/oncenter/0");
            // Template row kept hidden; only its clones are shown, and setSingleRankInfo activates
            // them.
            itemMode.SetActive(false);
            addMore = FindChild("right/list/container/oncenter/z");
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMore;
            self = FindChild("right/self");
            left = FindChild("left");
            // Left panel and selection marker stay hidden until SetRank gets entries.
            left.SetActive(false);
            selected = FindChild("right/select");
            selected.SetActive(false);
            rightObj = FindChild("right");
            name = FindInChild<UILabel>("left/name");
            guildName = FindInChild<UILabel>("left/guildName");
            vip = FindInChild<UILabel>("left/vipLabel");
            zhanli = FindInChild<UILabel>("left/zl");
            timeLabel = FindInChild<UILabel>("right/Time");
            spin = FindInChild<SpinWithMouse>("left/modelbg");
            equipList = new List<ItemContainer>();
            #region 左边道具列表
            // Must run after equipList is created, since it fills that list.
            GetLeftItemList();
            #endregion
        }

        private void AddMore(GameObject obj)
        {
            TopListView.Instance.AddMore();
        }

        /// <summary>
        /// Resets every slot to the empty icon with position label "Equip.Pos1" to "Equip.Pos10" in
        /// slot order; setGoods(0, 0) clears the goods id so ShowLeftTips ignores clicks on empty
        /// slots.
        /// </summary>
        private void InitDefalutEquipItem()
        {
            int j = 1;
            foreach (ItemContainer item in equipList)
            {
                ItemManager.Instance.InitItem(item, ItemManager.Instance.EMPTY_ICON, ItemType.Equip);
                item.FindInChild<UILabel>("pos").text = LanguageManager.GetWord("Equip.Pos" + j);
                item.FindInChild<UILabel>("stren").text = string.Empty;
                item.setTipsActive(false);
                item.setGoods(0, 0, true);
                j++;
            }
        }

        private void GetLeftItemList()
        {
            // Slots item1 to item10 go into equipList in order, so slot index i - 1 matches
            // equipment pos i.
            for (int i = 1; i <= 10; i++)
            {
                ItemContainer item = FindChild("left/item" + i).AddMissingComponent<ItemContainer>().initContainer();
                item.onClick = ShowLeftTips;
                item.highLight = FindInChild<UISprite>("left/item" + i + "/hightlight");
                equipList.Add(item);
            }
            InitDefalutEquipItem();
        }
        /// <summary>
        /// Clears all slots, then puts each goods into slot pos - 1 (pos 3 goes to equipList[2]);
        /// if two goods share a pos the later one wins. Strength shows as "+5" for 5 and blank for
        /// 0, and the border colour comes from equip[0].color.
        /// </summary>
        private void SetEquipInfo(List<PCustomDataType.PGoods> equipInfoList)
        {
            InitDefalutEquipItem();
            foreach (PCustomDataType.PGoods goods in equipInfoList)
            {
                var equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
                var item = equipList[(int)(equipVo.pos - 1)];
                item.setGoods(goods.goodsId, goods.id, true);
                item.setEquipEffect(goods);
                item.FindInChild<UILabel>("pos").text = string.Empty;
                ItemManager.Instance.InitItem(item, goods.goodsId, ItemType.Equip);
                item.FindInChild<UILabel>("stren").text = goods.equip[0].stren > 0 ? "+" + goods.equip[0].stren : null;
                item.FindInChild<UISprite>("background").alpha = 1;
                item.FindInChild<UISprite>("icon").alpha = 1;
                item.FindInChild<UISprite>("icon").MakePixelPerfect();
                item.FindInChild<UISprite>("pzk").MakePixelPerfect();
                item.isEnabled = true;
                item.buttonType = Button.ButtonType.Drag;
                item.spriteColorBorder.atlas = AtlasManager.Instance.GetAtlas("common");
                item.spriteColorBorder.spriteName = UIUtils.getItemFrameNameByColor(goods.equip[0].color);
            }
        }

        private void ShowLeftTips(GameObject go)
        {
            var item = go.GetComponent<ItemContainer>();
            // Reads from TopListView.rankInfoDataList at type - 1 rather than RankMsg, so that
            // list is indexed by rank type starting from 1.
            PCustomDataType.PRank roleRankInfo = TopListView.Instance.rankInfoDataList[type - 1].info[selectedPos];
            List<PCustomDataType.PGoods> equipInfoList = roleRankInfo.goodsList;
            // Shows tips for the first goods in the entry's list whose template id matches the
            // slot.
            if (item.GoodsId != 0)
            {
                PCustomDataType.PGoods tempGoods = null;
                foreach (PCustomDataType.PGoods goods in equipInfoList)
                {
                    if (goods.goodsId == item.GoodsId)
                    {
                        tempGoods = goods;
                        break;
                    }
                }
                if (tempGoods != null)
                {
                    EquipmentTipsView.Instance.achemyShow = false;
                    EquipmentTipsView.Instance.openViewByGoodsId(tempGoods, PopupRule.RuleNearTarget);
                }
            }
        }


        /// <summary>
        /// Rows are cloned only when the message holds more entries than rankInfoList; existing
        /// rows are overwritten, and rows past the message's count are left as they are. Index 7 is
        /// named "0007", which int.Parse turns back into 7.
        /// </summary>
        private void SetRankInfo(UInt16 type, RankInfoMsg_20_1 msg)
        {
            List<PCustomDataType.PRank> infoList = msg.info;
            for (int i = 0, len = infoList.Count; i < len; i++)
            {
                if (i >= rankInfoList.Count)
                {
                    rankInfoList.Add(NGUITools.AddChild(grid.gameObject, itemMode));
                    rankInfoList[i].name = string.Format("{0:d4}", i);
                    rankInfoList[i].GetComponent<UIWidgetContainer>().onClick = OnRoleRankInfoClick;
                }
                setSingleRankInfo(rankInfoList[i], infoList[i], i);
            }
            grid.Reposition();
            setSelfRankInfo(msg);
            // Opening-event data shows no time; otherwise the label is formatted with the current
            // server time.
            if (TopListView.Instance.isKaifuData)
            {
                timeLabel.text = string.Empty;
            }
            else
            {
                timeLabel.text = string.Format(LanguageManager.GetWord("GuildRankView_100"), TimeUtil.GetTime(ServerTime.Instance.Timestamp));
            }
        }

        /// <summary>
        /// A pos of 0 means the player is not ranked; the text then depends on whether the player
        /// has a guild (guildId &gt; 0).
        /// </summary>
        private void setSelfRankInfo(RankInfoMsg_20_1 msg)
        {
            if (msg.pos != 0)
            {
                NGUITools.FindInChild<UILabel>(self, "numvalue").text = msg.pos.ToString();
            }
            else
            {
                if (MeVo.instance.guildId > 0)
                {
                    NGUITools.FindInChild<UILabel>(self, "numvalue").text = LanguageManager.GetWord("TopListVIew.OutRank");
                }
                else
                {
                    NGUITools.FindInChild<UILabel>(self, "numvalue").text = LanguageManager.GetWord("GuildRankView_200");
                }
            }
        }

        private void setSingleRankInfo(GameObject obj, PCustomDataType.PRank rank, int index)
        {
            var label = NGUITools.FindInChild<UILabel>(obj, "name");
            // NGUI underline markup; ResizeCollider keeps the click area matching the new text.
            label.text = "[u]" + rank.role[0].name + "[-]";
            label.ResizeCollider();
            label.GetComponent<UIWidgetContainer>().onClick = onNameClick;
            NGUITools.FindInChild<UILabel>(obj, "guildName").text = rank.guildName;
            // For type 4, data[0] is a SysLevelVo id whose lvl_name is shown.
            if (type == 4)
            {
                NGUITools.FindInChild<UILabel>(obj, "zhanli").text = BaseDataMgr.instance.GetDataById<SysLevelVo>(rank.data[0]).lvl_name;
            }
            else
            {
                NGUITools.FindInChild<UILabel>(obj, "zhanli").text = rank.data[0].ToString();
            }
            var num = NGUITools.FindInChild<UILabel>(obj, "num");
            var spNum = NGUITools.FindInChild<UISprite>(obj, "background");
            // The top three rows get a rank sprite and an effect: index 0 uses sprite 1 and effect
            // 30027, index 2 uses sprite 3 and effect 30025. The check on an inactive background
            // with no children stops a second effect from being added on refresh, and the load
            // callback attaches only while the view is open. Other rows show index + 1 as text and
            // hide the background.
            switch (index)
            {
                case 0:
                case 1:
                case 2:
                    if(!spNum.gameObject.activeSelf && spNum.gameObject.gameObject.transform.childCount == 0)
                    {
                        spNum.spriteName = UIUtils.GetRankSpriteName((Byte)(index + 1));
                        var effid = 30027 - index;
                        var url = UrlUtils.GetUIEffectUrl(effid.ToString());
                        AssetManager.Instance.LoadAsset<GameObject>(url,(obj1)=>
                        {
                            if(obj1 != null && IsOpened)
                            {
                                CommonEffectControler.DoGameObject(NGUITools.AddChild(spNum.gameObject,obj1),url);
                            }
                        });
                        NGUITools.SetActive(spNum, true);
                    }
                    NGUITools.SetActive(num, false);
                    break;
                default:
                    num.text = (index + 1).ToString();
                    NGUITools.SetActive(num, true);
                    NGUITools.SetActive(spNum, false);
                    break;

            }

            // Clones copy the hidden template, so they start inactive.
            obj.SetActive(true);
        }

        private void onNameClick(GameObject go)
        {
            // The label's parent is the row, whose name is its zero-padded index into
            // RankMsg.info.
            int index = int.Parse(go.transform.parent.name);
            PCustomDataType.PRank data = RankMsg.info[index];
            OtherInfoView.Instance.OpenView(data.role[0].userid);
            TopListView.Instance.CloseView();
        }

        private void disableAllRankInfo()
        {
            // Scroll position is reset before the old rows are hidden for a new type.
            scrollView.ResetPosition();
            foreach (var item in rankInfoList)
            {
                item.SetActive(false);
            }
        }

        private void SetSelectedPos(int pos)
        {
            // The marker is reparented under the chosen row at its origin, so it scrolls with that
            // row.
            selected.transform.parent = rankInfoList[pos].transform;
            selected.transform.localPosition = Vector3.zero;
            selected.SetActive(true);
            selectedPos = pos;
            SetSelectedRoleInfo(pos);

        }

        private void SetSelectedRoleInfo(int pos)
        {
            PCustomDataType.PRank roleRankInfo = RankMsg.info[pos];
            if (currentPRank != roleRankInfo)
            {
                uint weaponId = 0;
                uint helmetId = 0;
                uint jewerlyId = 0;
                byte stren = 0;
                byte stren1 = 0;
                byte refine = 0;
             
                // Weapon id comes from pos 1 only if none is set yet, while pos 7 always overrides
                // it and adds strength. Pos 7 therefore wins in either order: with pos 7 first,
                // pos 1 is skipped because weaponId is nonzero; with pos 1 first, pos 7 replaces
                // it. Pos 8 gives the helmet and strength, and pos 9 the jewelry and refine.
                if (roleRankInfo.goodsList.Count >= 0)
                {
                    foreach (PCustomDataType.PGoods goods in roleRankInfo.goodsList)
                    {
                        var equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);

                        if (equipVo.pos == 1 && weaponId == 0)
                        {
                            weaponId = (uint)equipVo.id;
                        }
                        else if (equipVo.pos == 7)
                        {
                            weaponId = (uint)equipVo.id;

                            stren = goods.equip[0].stren;
                        }
                        else if (equipVo.pos == 8)
                        {
                            helmetId = (uint)equipVo.id;

                            stren1 = goods.equip[0].stren;
                        }
                        else if (equipVo.pos == 9)
                        {
                            jewerlyId = (uint)equipVo.id;
                            refine = goods.equip[0].refine;
                        }           
                    }
                }
                // The model is built asynchronously; on quick reselection each callback replaces
                // the previous model, so the last one to finish is the one shown.
                var RoleModel = new RoleDisplay();
                RoleModel.CreateRole(roleRankInfo.role[0].job, weaponId, stren, helmetId, stren1, jewerlyId, refine, (obj) =>
                {
                    LoadRoleImage(RoleModel, obj);
                }
                    );
                name.text = "Lv." + roleRankInfo.role[0].lvl + roleRankInfo.role[0].name;
                guildName.text = roleRankInfo.guildName + LanguageManager.GetWord("GuildRankView_300");

                zhanli.text = roleRankInfo.role[0].fightpoint.ToString();
                vip.text = roleRankInfo.role[0].vip.ToString();
                NGUITools.SetActive(vip, roleRankInfo.role[0].vip > 0);
                SetEquipInfo(roleRankInfo.goodsList);
            }
            // Updated whether or not the panel was rebuilt.
            currentPRank = roleRankInfo;
        }

        private void LoadRoleImage(RoleDisplay RoleModel, GameObject obj)
        {
            // The old model is destroyed before the open check, so a callback that arrives after
            // closing leaves no model and disposes its own RoleDisplay.
            if (role != null)
            {
                UnityEngine.Object.Destroy(role);
                role = null;
            }
            if (!this.IsOpened)
            {
                RoleModel.Dispose();
                return;
            }
            role = obj;
            role.transform.parent = FindChild("left/modelContianer").transform;
            role.transform.localPosition = Vector3.zero;
            // Rotated 180 degrees about the Y axis and scaled to 70%; spin drives the first child,
            // so mouse drags turn the model.
            role.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            role.transform.localScale *= 0.7f;
            spin.target = role.transform.GetChild(0);

            RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            RoleModel.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1);  //调用站立动作

        }

        private void OnRoleRankInfoClick(GameObject obj)
        {
            // Row names are zero-padded indices, for example "0003" becomes 3.
            int pos = int.Parse(obj.name);
            SetSelectedPos(pos);
        }



        #endregion
        /// <summary>
        /// On a type change, row 0 is queued for selection and old rows are hidden. A null message
        /// hides the add-more row, asks TopListView for data and opens the waiting view. Otherwise
        /// add-more shows while page &lt; pageSum (page 1 of 3 shows it), and an empty info list
        /// hides both panels and shows TopListView's noneObj.
        /// </summary>
        public void SetRank(ushort type, RankInfoMsg_20_1 msg)
        {
            if (this.type != type)
            {
                isNew = true;
                disableAllRankInfo();
            }
            this.RankMsg = msg;
            this.type = type;
            if (RankMsg == null)
            {
                addMore.SetActive(false);
                TopListView.Instance.AddMore();
                WaitingView.Instance.OpenView();
            }
            else
            {
                addMore.SetActive(RankMsg.page < RankMsg.pageSum);
                spin.gameObject.SetActive(true);
                left.SetActive(true);
                rightObj.SetActive(true);
                TopListView.Instance.noneObj.SetActive(false);
                SetRankInfo(type, RankMsg);
                if (RankMsg.info.Count > 0)
                {
                    if (isNew)
                    {
                        SetSelectedPos(0);
                        isNew = false;
                    }
                    if (!init)
                    {
                        init = true;
                        this.scrollView.ResetPosition();
                    }
                }
                else
                {
                    spin.gameObject.SetActive(false);
                    left.SetActive(false);
                    rightObj.SetActive(false);
                    selected.SetActive(false);
                    TopListView.Instance.noneObj.SetActive(true);
                }
            }
            // Runs last, so in TW_CHECK mode the VIP label stays hidden even when
            // SetSelectedRoleInfo has turned it on.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                NGUITools.SetActive(vip, false);
            }
        }
    }
}
