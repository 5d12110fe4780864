/*
 * Shows a month of sign-in rewards as a grid of 30 cells, four milestone rewards along the bottom,
 * a progress slider and a rotating model of the month's featured companion. Init reads the sign
 * table and builds the cells once, and opening the view loads the model and calls ApplySignInfo on
 * LoginAwardMode. Everything that depends on the player's progress is applied in updateSignHandler
 * when the mode raises dataUpdated. On UPDATE_SIGN the cells are rebuilt and reset, then tagged as
 * claimed, claimable or catch-up from SignDay and the status. Clicking a glowing cell asks for the
 * claim, and the claim reply shows the reward popup for the remembered cell.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using com.game.consts;
using com.game.data;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.UICommon;
using com.game.vo;
using Com.Game.Module.Tips;
using UnityEngine;
using com.game.manager;
using com.u3d.bases.display.character;
using com.game.utils;
using com.game.module.fight.vo;
using Com.Game.Module.Trump;
using Proto;
using com.u3d.bases.display;
using CommonNewItemsAlert = Com.Game.Module.CommonNewItemsAlert;

namespace com.game.module.LoginAward
{
    public class LoginAwardView : BaseView<LoginAwardView>
    {
        /// <summary>
        /// Days needed to fill the slider and to reach the last milestone: milestone slot i counts
        /// as reached at 7*i days, so the fourth slot needs 28.
        /// </summary>
        public const byte signAwardDayMax = 28;

        //当月1号的值
        private UILabel currentMonthLabel;

        private UILabel petName;

        private UIScrollView scrollView;

        //奖励物品
        private UIGrid signItemGrid;

        private UnityEngine.GameObject signItem;

        private UISprite spriteOutGlow;

        private UISlider slider;
        private UILabel txtSlider;

        /// <summary>
        /// Thirty cloned cells in day order, where index i holds day i+1. The index is also written
        /// into each cell's name so the click handlers can recover it.
        /// </summary>
        private List<ItemContainer> signItemContainerList;

        /// <summary>
        /// Copy of LoginAwardMode.SignDay, taken on each sign update. It is used as a count of
        /// signed days and also as a cell index: times-1 for the catch-up cell and times for the
        /// next day.
        /// </summary>
        private byte times;

        //0.还未开始签到，1。补签 2 本月签到 3 已签到
        public int currentState = 0;

        /// <summary>
        /// Cell whose claim was requested last; read when UPDATE_GETSIGNREAWARD arrives to build
        /// the reward popup.
        /// </summary>
        private ItemContainer currentSignItem;

        public Button btn_close;

        private SpinWithMouse modelSpin;

        /// <summary>
        /// The item granted on the seventh day of the current month's block; its icon is reused for
        /// all four milestone slots.
        /// </summary>
        private SysItemVo sysPetItem;

        private TrumpVo trumpModelVo;//用于设置模型获得经脉等参数接口，不作任何实际意义

        /// <summary>
        /// Loaded companion model; null until onTrumpModelLoadBack accepts a display, and null
        /// again after destoryMode.
        /// </summary>
        private PetDisplay petDisplay;

        public override string url
        {
            get { return "UI/LoginAward/LoginAwardView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            // Order matters: initView needs trumpModelVo and sysPetItem from initData, and
            // setEverySignItemInfo clones the template cell that initView finds.
            initData();
            initView();
            setEverySignItemInfo();
        }

        private void initData()
        {
            // Sign rows come in blocks of 30 per month, chosen by the time field of the row whose
            // id is signInfo.times. For time 2 the block covers ids 31 to 60 and the seventh row
            // is 37. The first goods value of that row is the featured item, and that item's first
            // other value is the trump id.
            SysSignVo sysSignVo = BaseDataMgr.instance.GetDataById<SysSignVo>(Singleton<LoginAwardMode>.Instance.signInfo.times);
            uint goodsSysId = (uint)((sysSignVo.time - 1) * 30 + 7);
            uint awardGoodsId = (uint)StringUtils.GetStringToInt(BaseDataMgr.instance.GetDataById<SysSignVo>(goodsSysId).goods)[0];
            uint TrumpId = (uint)StringUtils.GetStringToInt(BaseDataMgr.instance.GetDataById<SysItemVo>(awardGoodsId).other)[0];
            sysPetItem = BaseDataMgr.instance.GetDataById<SysItemVo>(awardGoodsId);
            trumpModelVo = TrumpLogic.CreateTrumpVo(TrumpId);
        }

        private void initView()
        {
            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = (UnityEngine.GameObject obj) =>
            {
                CloseView();
            };
            currentMonthLabel = FindInChild<UILabel>("currentMonthLabel");
            scrollView = FindInChild<UIScrollView>("content");

            signItemGrid = FindInChild<UIGrid>("content/grid");
            signItemContainerList = new List<ItemContainer>();

            // item_0 is the template cell: it gets an ItemContainer and is then hidden, and the
            // visible cells are clones of it.
            signItem = this.FindChild("content/grid/item_0");

            modelSpin = FindInChild<SpinWithMouse>("right/modebg");

            slider = FindInChild<UISlider>("bottom/slider");
            slider.value = 0;
            txtSlider = NGUITools.FindInChild<UILabel>(slider.gameObject, "label");
            txtSlider.text = string.Empty;


            ItemContainer ic = signItem.AddComponent<ItemContainer>();
            signItem.SetActive(false);
            initBottomGrid();

            FindInChild<UILabel>("right/petName").text = string.Format("[FED600]{0}[-]", trumpModelVo.Name);

        }
        private void initBottomGrid()
        {
            UISprite spb;
            UISprite spf;
            UILabel txt;
            PCustomDataType.PTrump pt;
            int gl;
            // All four milestone slots use the featured item's icon, while each slot's frame color
            // follows its slot number.
            for (int i = 1; i <= 4; i++)
            {
                spb = FindInChild<UISprite>("bottom/Grid/" + i.ToString() + "/icon");
                spf = FindInChild<UISprite>("bottom/Grid/" + i.ToString() + "/pzk");
                txt = FindInChild<UILabel>("bottom/Grid/" + i.ToString() + "/txt");
                spb.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                spb.spriteName = sysPetItem.icon.ToString();
                spf.spriteName = UIUtils.getItemFrameNameByColor(i);
                if (i == 1)
                {
                    txt.text = LanguageManager.GetWord("SingView.bottom1", trumpModelVo.Name);
                }
                else
                {
                    txt.text = LanguageManager.GetWord("SingView.bottom" + i.ToString());

                }
                // pt is a ShallowCopy of trumpModelVo.pTrump, made for each slot. It goes to
                // SetPTrumpInfo with gl and the slot number and is then registered as the tip of
                // that slot's button. gl is 1 for the first slot and 10*i for the others, giving
                // 1, 20, 30, 40.
                pt = trumpModelVo.pTrump.ShallowCopy();
                if (i != 1)
                {
                    gl = 10 * i;
                }
                else
                {
                    gl = i;
                }
                TrumpMode.SetPTrumpInfo(pt, gl, i);
                Singleton<TipsManager>.Instance.regisetTipsByTrump(pt, this.FindInChild<Button>("bottom/Grid/" + i), PopupRule.A_AutoRule);
            }

        }
        protected override void HandleAfterOpenView()
        {
            // Progress-dependent state is not set here; it is applied only by updateSignHandler.
            loadTrumpModel();
            Singleton<LoginAwardMode>.Instance.ApplySignInfo();
        }

        protected override void HandleBeforeCloseView()
        {
            destoryMode();
        }

        private void setTips()
        {
            // State 3 opens the tip for the goods of the signInfo.times row, anchored on the last
            // signed cell. States 1 and 2 clear onPress on the cell that glows for claiming:
            // times-1 for catch-up and times for the next day.
            if (currentState == 3)
            {
                SysSignVo nextSignVo = BaseDataMgr.instance.GetDataById<SysSignVo>(Singleton<LoginAwardMode>.Instance.signInfo.times);
                string[] goods = StringUtils.GetValueListFromString(nextSignVo.goods, ',');
                uint itemId = uint.Parse(goods[0]);
                Singleton<TipsManager>.Instance.openTipsByGoodsId(itemId, signItemContainerList[times - 1], PopupRule.A_AutoRule);
            }
            else if (currentState == 1)
            {
                signItemContainerList[times - 1].onPress = null;
            }
            else if (currentState == 2)
            {
                signItemContainerList[times].onPress = null;
            }
        }

        private void setBottomGrid()
        {
            byte day = Singleton<LoginAwardMode>.Instance.SignDay;
            bool boo = false;
            UISprite sp;
            UILabel txt;
            UISprite spget;
            for (int i = 1; i <= 4; i++)
            {
                // Slot i counts as gained once day reaches 7*i. With SignDay 15, slots 1 and 2 get
                // the gray atlas, gray text and the get mark, while slots 3 and 4 stay normal.
                boo = day >= i * 7;
                sp = FindInChild<UISprite>("bottom/Grid/" + i.ToString() + "/icon");
                txt = FindInChild<UILabel>("bottom/Grid/" + i.ToString() + "/txt");
                spget = FindInChild<UISprite>("bottom/Grid/" + i.ToString() + "/get");
                sp.atlas = Singleton<AtlasManager>.Instance.GetAtlas(boo == true ? "CommonIcon_Gray" : "CommonIcon");
                txt.color = boo == true ? ColorConst.GRAY_COLOR : ColorConst.WHITE_COLOR;
                NGUITools.SetActive(spget, boo);
            }

        }

        private void setCurrentMonthDay()
        {
        }

        //生成签到物品
        private void setEverySignItemInfo()
        {
            UnityEngine.GameObject obj;
            ItemContainer itemContainer;
            // Cells are cloned only the first time; later updates reuse the same 30 cells.
            if (signItemContainerList.Count <= 0)
            {
                for (int i = 0; i < 30; i++)
                {
                    obj = NGUITools.AddChild(signItemGrid.gameObject, signItem.gameObject);
                    itemContainer = NGUITools.AddMissingComponent<ItemContainer>(obj);
                    signItemContainerList.Add(itemContainer);
                }
            }

            // Day i+1 of the month reads row (i+1)+(time-1)*30, so with time 3 the first cell
            // reads row 61 and the last reads row 90. A missing row hides its cell, so a month can
            // have fewer than 30 days configured.
            byte time = (byte)BaseDataMgr.instance.GetDataById<SysSignVo>(Singleton<LoginAwardMode>.Instance.signInfo.times).time;
            for (int i = 0; i < signItemContainerList.Count; i++)
            {
                itemContainer = signItemContainerList[i];
                itemContainer.SetActive(true);
                // Zero-padded index such as 04; signItmeOnClick and GetVipValue turn it back into
                // a number with int.Parse.
                itemContainer.name = string.Format("{0:D2}", i);
                SysSignVo signSysVo = BaseDataMgr.instance.GetDataById<SysSignVo>((uint)(i + 1) + (time - 1u) * 30u);
                if (signSysVo != null)
                {
                    setEveryItemInfo(itemContainer, signSysVo);
                }
                else
                {
                    itemContainer.SetActive(false);
                }
            }

            // The scroll is reset here, and SetScrollViewPos later shifts it from this reset
            // position.
            scrollView.ResetPosition();
            signItemGrid.Reposition();

        }

        //生成物品信息
        private void setEveryItemInfo(ItemContainer signItemContainer, SysSignVo signVo)
        {
            // After GetValueString, the goods text is split on commas: the first value is the item
            // id and the second is the count shown on the cell.
            string goodsId = StringUtils.GetValueString(signVo.goods);
            string[] goods = StringUtils.GetValueListFromString(goodsId, ',');
            //物品id
            uint itemId = uint.Parse(goods[0]);
            //物品数量
            int itemNumber = int.Parse(goods[1]);
            signItemContainer.initContainer();
            signItemContainer.setGoods(itemId, 0, true);
            signItemContainer.setItemCount((uint)itemNumber, true);
            signItemContainer.updateGoodsSprite();
            setEveryItemTag(signItemContainer, signVo, itemNumber);
            signItemContainer.onClick = signItmeOnClick;
            // All three state sprites start off. setOverDueItem, setCurrentNextItem and
            // setAfterItem turn them on after a sign update, so every rebuild clears the old tags
            // first.
            UISprite outGlow = NGUITools.FindInChild<UISprite>(signItemContainer.gameObject, "outGlow");
            UISprite tagGet = NGUITools.FindInChild<UISprite>(signItemContainer.gameObject, "getTag");
            UISprite maskTag = NGUITools.FindInChild<UISprite>(signItemContainer.gameObject, "maskTag");
            //物品状态
            NGUITools.SetActive(outGlow, false);
            NGUITools.SetActive(maskTag, false);
            NGUITools.SetActive(tagGet, false);

        }

        //每个物品的tag
        private void setEveryItemTag(ItemContainer itemContainer, SysSignVo signVo, int count)
        {
            Transform trans = NGUITools.FindInChild<Transform>(itemContainer.gameObject, "vipTag");
            UILabel num = NGUITools.FindInChild<UILabel>(itemContainer.gameObject, "vipTag/vipNum");
            // A vip of 0 means the row has no VIP requirement. Otherwise the badge shows V, then
            // the level, then a localized suffix.
            if (signVo.vip != 0)
            {
                trans.gameObject.SetActive(true);
                num.text = "V" + signVo.vip + LanguageManager.GetWord("LoginAwardView_100");
            }
            else
            {
                trans.gameObject.SetActive(false);
                num.text = string.Empty;
            }
        }

        private void signItmeOnClick(UnityEngine.GameObject go)
        {
            ItemContainer ic = go.GetComponent<ItemContainer>();
            uint goodsId = ic.GoodsId;
            // The cell's name is its zero-based index, so day 5 has the name 04 and parses to 4.
            int name = int.Parse(ic.name);
            UnityEngine.GameObject goTag = ic.gameObject;
            UISprite spGlow = NGUITools.FindInChild<UISprite>(goTag, "outGlow");
            int vip = GetVipValue(ic);
            // The catch-up cell (index times-1 in state 1) is blocked when the player's VIP is
            // below the row's vip. An alert naming the needed VIP is shown and no claim is sent.
            if (times == name + 1 && currentState == 1 && MeVo.instance.vip < vip)
            {
                string str = LanguageManager.GetWord("LoginAwardView_200") + "[db0d0d]VIP" + vip + "[-]" + LanguageManager.GetWord("LoginAwardView_300");
                ConfirmMgr.Instance.ShowOkAlert(str, "OK", null, string.Empty);
                return;
            }
            // Only a glowing cell can be claimed. The glow is turned on only by setCurrentNextItem
            // and setAfterItem.
            if (spGlow.gameObject.activeSelf == true)
            {
                getOnClick();
                currentSignItem = ic;
            }
        }

        private int GetVipValue(ItemContainer item)
        {
            byte time = (byte)BaseDataMgr.instance.GetDataById<SysSignVo>(Singleton<LoginAwardMode>.Instance.signInfo.times).time;
            SysSignVo sv = BaseDataMgr.instance.GetDataById<SysSignVo>((uint.Parse(item.name) + 1u) + (time - 1u) * 30u);
            return sv.vip;
        }

        private void getOnClick()
        {
            Singleton<LoginAwardMode>.Instance.ApplyGetSignAward();
        }

        private void setOverDueItem()
        {
            ItemContainer itemContainer;
            // Marks the first times cells as claimed: glow off, get and mask on. setAfterItem runs
            // after this and reopens cell times-1 as catch-up, so the call order in
            // updateSignHandler matters.
            for (int i = 0; i < times; i++)
            {
                itemContainer = signItemContainerList[i];
                bool state = false;
                setTagState(itemContainer, state, true);
            }
        }

        private void setCurrentNextItem()
        {
            // In state 2 the next unsigned day, at index times, becomes claimable; with times 0
            // that is the first cell.
            if (currentState == 2)
            {
                ItemContainer itemContainer = signItemContainerList[times];
                bool state = true;
                setTagState(itemContainer, state, true);
            }
        }

        private void setAfterItem()
        {
            if (currentState == 1)
            {
                ItemContainer signItemContainer = signItemContainerList[times - 1];
                bool state = true;
                setTagState(signItemContainer, state);
            }
        }

        //设置tag状态
        private void setTagState(ItemContainer signItemContainer, bool state, bool addTips = true)
        {
            UnityEngine.GameObject goTag = signItemContainer.gameObject;
            UISprite spGlw = NGUITools.FindInChild<UISprite>(goTag, "outGlow");
            UISprite spGet = NGUITools.FindInChild<UISprite>(goTag, "getTag");
            UISprite spMask = NGUITools.FindInChild<UISprite>(goTag, "maskTag");
            NGUITools.SetActive(spGlw, state);
            NGUITools.SetActive(spGet, !state);
            NGUITools.SetActive(spMask, !state);
            // The effect holder child is added at once, so a second call on the same cell sees
            // childCount 1 and does not load the effect again. The load callback checks IsOpened
            // because the view may have closed before the asset arrives.
            if (spGlw && spGlw.transform.childCount == 0)
            {
                GameObject effObj = NGUITools.AddChild(spGlw.gameObject);
                string url = UrlUtils.GetUIEffectUrl("30039");
                AssetManager.Instance.LoadAsset<GameObject>(url, (UnityEngine.GameObject obj1) =>
                {
                    if (IsOpened && obj1 != null)
                    {
                        GameObject obj = GameObject.Instantiate(obj1) as GameObject;
                        CommonEffectControler.DoGameObject(obj, url);
                        obj.SetActive(false);
                        // The prefab's scale is saved before reparenting and written back
                        // afterwards, so the effect keeps its own size under the UI hierarchy.
                        Vector3 localScale = obj.transform.localScale;
                        obj.transform.parent = effObj.transform;
                        obj.transform.localPosition = Vector3.zero;
                        obj.transform.localScale = localScale;
                        obj.transform.localEulerAngles = Vector3.zero;
                        obj.SetActive(true);
                    }
                }, null, true);
            }
        }

        /// <summary>
        /// Paired with CancelUpdateHandler; both use the same method reference, so the unsubscribe
        /// removes this handler.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<LoginAwardMode>.Instance.dataUpdated += updateSignHandler;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<LoginAwardMode>.Instance.dataUpdated -= updateSignHandler;
        }

        private void updateSignHandler(object sender, int code)
        {
            if (code == Singleton<LoginAwardMode>.Instance.UPDATE_SIGN)
            {
                GiftSignInfoMsg_29_3 msg = Singleton<LoginAwardMode>.Instance.signInfo;
                setCurrentMonthDay();

                // All cells are rebuilt and reset before times and currentState are updated. The
                // tagging calls below rely on this order, and setTips must come after them because
                // it reads the same cell indexes.
                setEverySignItemInfo();
                times = Singleton<LoginAwardMode>.Instance.SignDay;
                currentState = msg.status;
                setOverDueItem();
                setCurrentNextItem();
                setAfterItem();
                setTips();

                setBottomGrid();
                // With times 14 the label reads 14/28 and the slider is at 0.5; the label caps the
                // count at 28.
                txtSlider.text = string.Format("{0}/{1}", Math.Min(times, signAwardDayMax), signAwardDayMax);
                slider.value = times / (float)signAwardDayMax;

                SetScrollViewPos();
            }
            else if (code == Singleton<LoginAwardMode>.Instance.UPDATE_GETSIGNREAWARD)
            {
                if (currentSignItem != null)
                {
                    int vip = GetVipValue(currentSignItem);
                    uint val = currentSignItem.itemCount();
                    uint id = currentSignItem.GoodsId;
                    // The count is doubled only when the cell has a vip requirement, the player
                    // meets it and the status is 2; a catch-up claim in state 1 shows the base
                    // count. Example: count 5, row vip 3, player vip 4 gives 10.
                    if (vip > 0 && MeVo.instance.vip >= vip && currentState == 2)
                    {
                        val *= 2;
                    }
                    Singleton<CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(id, val);
                    Singleton<CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.setTitle(LanguageManager.GetWord("LoginAwardView_400"));
                    Singleton<CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete();
                }
                // times and currentState are not changed here; they are refreshed on the next
                // UPDATE_SIGN.
                setBottomGrid();
                setTips();
            }
        }

        private void SetScrollViewPos()
        {
            // Counts the rows needed to show the day after SignDay. With SignDay 20 and 7 per
            // line, ceil(21/7)=3 and there is no shift. With SignDay 27, ceil(28/7)=4, so the view
            // shifts by (4-3+1)*cellHeight, which is two rows.
            int rowCount = Mathf.CeilToInt((Singleton<LoginAwardMode>.Instance.SignDay + 1) / (float)signItemGrid.maxPerLine);
            if (rowCount > 3)
            {
                int disparity = (int)((rowCount - 3 + 1) * signItemGrid.cellHeight);
                Vector2 clipOffset = scrollView.panel.clipOffset;
                Vector3 localPos = scrollView.transform.localPosition;
                // The panel moves up and the clip offset moves down by the same amount, which
                // scrolls the content while the clip region stays in place on screen.
                localPos.y += disparity;
                clipOffset.y -= disparity;
                scrollView.panel.clipOffset = clipOffset;
                scrollView.transform.localPosition = localPos;
            }
        }

        public override void Clear()
        {
            // The model is disposed before the base cleanup, the same as when the view closes.
            destoryMode();
            base.Clear();
        }

        private void destoryMode()
        {
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
        }

        private void loadTrumpModel()
        {
            // Any earlier model is dropped before a new one is requested.
            destoryMode();
            trumpModelVo.ModelLoadCallBack += onTrumpModelLoadBack;
            PetDisplay.CreatePet(trumpModelVo);
        }

        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            // If the view closed during the load, the loaded display is disposed and not attached.
            if (!IsOpened)
            {
                go.Dispose();
                return;
            }
            trumpModelVo.ModelLoadCallBack -= onTrumpModelLoadBack;
            // Only the first display to arrive is kept.
            if (petDisplay == null)
            {
                petDisplay = (PetDisplay)go;
                setModel();
            }
        }

        private void setModel()
        {
            // The spin rotates GoBase's first child, so the rotation set below on GoBase itself
            // stays as the base pose.
            modelSpin.target = petDisplay.GoBase.transform.GetChild(0);
            modelSpin.speed = 3.0f;
            float transformValue = TrumpView.ModelDisplayScale(((TrumpVo)petDisplay.GetVo()).trumpId);
            petDisplay.GoBase.transform.parent = this.FindChild("right/modeContianer").transform;
            petDisplay.GoBase.transform.localPosition = Vector3.zero;
            petDisplay.GoBase.transform.localRotation = Quaternion.Euler(petDisplay.GoBase.transform.localEulerAngles.x, trumpModelVo.SysTrump.show_angle,
                petDisplay.GoBase.transform.localEulerAngles.z);
            // The final scale is model_radio multiplied by the per-trump factor from
            // ModelDisplayScale, applied on all three axes.
            petDisplay.GoBase.transform.localScale = new Vector3(trumpModelVo.SysTrump.model_radio * transformValue, trumpModelVo.SysTrump.model_radio * transformValue, trumpModelVo.SysTrump.model_radio * transformValue); ;
            // The model is moved to the Mode layer and its collider is turned off, so clicks on
            // the panel do not hit it.
            NGUITools.SetLayer(petDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            petDisplay.BoxCollider.enabled = false;
        }

    }
}
