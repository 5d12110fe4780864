/*
 * Shows the daily-activity panel: a horizontally scrolling grid of activity entries filtered by
 * left-side tabs, plus a liveness progress bar with reward markers placed along it. Init loads the
 * activity list once (only activities whose function is open), sorts it, and wires the widgets.
 * HandleAfterOpenView then selects a tab, and OnStateChange either refills the grid or hands the
 * right side to the wild-boss or weekly-schedule subview. Update eases the scrollbar toward the
 * target set by the arrow buttons and refreshes items and tab red dots once per second.
 * ExperienceMode dataUpdated events refresh the liveness value, reward markers and coin label.
 */
using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.fight.arpg;
using com.game.module.map;
using com.game.module.SystemData;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using com.game.module.effect;
using com.game.module.test;
using com.game.module.WildBoss;
using com.game.Public.Message;
using System.Linq;
using Assets.Scripts.com.game.module.Week;

public class ExperienceView : BaseView<ExperienceView>
{
    private const int SPEED = 1000;

    public List<ExperienceItem> items;

    private UIScrollView _itemsScrollview;
    private GameObject itemModel;
	public UIToggle togRCHD;
	public UIToggle togXSHD;
    public UIToggle togJJKQ;
    public UIToggle togWildBoss;
    public UIToggle togSchedule;
    /// <summary>
    /// Activities whose function is open, filtered and sorted once in Init; every tab is filled
    /// from this list.
    /// </summary>
    private List<SysDailyActivityVo> datas;
    private UIGrid grid;

    /// <summary>
    /// Full scale of the liveness bar (set to 120 in Init); the slider value and the marker
    /// positions are both divided by it.
    /// </summary>
    private int allLivenessNum;
    private UISlider slider;
    private UILabel labLiveness;
    private UILabel LabMoneyValue;
    private GameObject none;
    private GameObject tips1;
    private GameObject tips2;

    private UIScrollView scrollView;
    private UIScrollBar scrollBar;
    private Button leftArrowBtn;
    private Button rightArrowBtn;
    /// <summary>
    /// Target scrollbar value for the arrow-button tween; Update moves scrollBar.value toward it
    /// while NeedTween is set.
    /// </summary>
    private float scrollBarValue;

    GameObject liveNess;

    ExperienceViewType subType = ExperienceViewType.DAILY_ACTIVE;
    /// <summary>
    /// Set by arrow clicks; cleared when a drag starts or when the tween arrives, so a manual drag
    /// overrides a pending arrow move.
    /// </summary>
    bool NeedTween = false;
    /// <summary>
    /// Number of entries shown in the current grid tab; it drives both arrow visibility and the
    /// arrow step size.
    /// </summary>
    int itemCount = 0;
    int index;
    public override string url
    {
        get { return "UI/Experience/ExperienceView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    protected override void Init()
    {
        //设置关闭按钮点击事件
        FindInChild<Button>("btn_close").onClick = onCloseClick;
        _itemsScrollview = FindInChild<UIScrollView>("right");
        items = new List<ExperienceItem>();
        // The sort reads player level and progress at this moment, so the order is not recomputed
        // while the view stays open.
        datas = RemoveCloseItem(BaseDataMgr.instance.GetDataListByType<SysDailyActivityVo>());
        datas.Sort(SortCompare);
        none = FindChild("none");
        grid = FindInChild<UIGrid>("right/Grid");
        // Repositioning the grid also resets the scroll view, so a newly filled tab starts
        // scrolled to its beginning.
        grid.onReposition = _itemsScrollview.ResetPosition;
        // Template for cloning entries; it is also slot "0" itself, since grid slots are named by
        // their index.
        itemModel = FindChild("right/Grid/0");
        togRCHD = FindInChild<UIToggle>("left/ckb_rchd");
		togXSHD = FindInChild<UIToggle>("left/ckb_xshd");
        togJJKQ = FindInChild<UIToggle>("left/ckb_jjkq");
        togWildBoss = FindInChild<UIToggle>("left/ckb_boss");
        togSchedule = FindInChild<UIToggle>("left/ckb_schedule");
        tips1 = FindChild("left/ckb_rchd/tips");
        tips2 = FindChild("left/ckb_xshd/tips");
		// All five tabs share one handler, which tells them apart through UIToggle.current.
		togRCHD.onStateChange = togXSHD.onStateChange = togJJKQ.onStateChange = togWildBoss.onStateChange = togSchedule.onStateChange = OnStateChange;


        //进度条
        allLivenessNum = 120;
        slider = FindInChild<UISlider>("liveness/slider");
        liveNess = FindChild("liveness");
        #region 设置活跃度
        // Fraction of the full scale, e.g. liveness 60 gives 60 / 120 = 0.5.
        slider.value = (float)Singleton<ExperienceMode>.Instance.CurLivenessValue / allLivenessNum;
        labLiveness = FindInChild<UILabel>("liveness/slider/th/hh");
        labLiveness.text = Singleton<ExperienceMode>.Instance.CurLivenessValue.ToString();
        LabMoneyValue = FindInChild<UILabel>("liveness/moneyValue");
        LabMoneyValue.text = MeVo.instance.livenessCoin.ToString();
        FindInChild<Button>("liveness/join").onClick = gameObject =>
        {
            Singleton<com.game.module.Mall.MallShopView>.Instance.OpenView(com.game.module.Mall.MallShopView.OpenType.Conversion, StoreShopConst.StoreType.SHOPTYPE_LIVENESS);
        };
        #endregion

        #region 设置左右箭头
        scrollView = this.FindInChild<UIScrollView>("right");
        scrollView.onDragProcess = delta =>
        {
            NeedTween = false;
            UpdateArrow();
        };
        scrollBar = this.FindInChild<UIScrollBar>("arrow");
        leftArrowBtn = this.FindInChild<Button>("arrow/btn_prev");
        leftArrowBtn.onClick = OnPrevClick;
        rightArrowBtn = this.FindInChild<Button>("arrow/btn_next");
        rightArrowBtn.onClick = OnNextClick;
        // Start the target at the current value so Update has nothing to tween at first.
        scrollBarValue = scrollBar.value;
        #endregion

        #region 设置活跃度奖励
        // true: the first reward marker reuses the existing child "0" instead of being looked up
        // by its threshold name.
        RetSetLivenessReward(true);
        #endregion

        UpdateArrow();

        // The subview singletons are bound to existing children of this view and closed at once,
        // so they stay hidden until their tab is chosen.
        Singleton<WildBossViewGuide>.Instance.gameObject = FindChild("wildboss");
        Singleton<WildBossViewGuide>.Instance.CloseView();
        var wd = FindChild("week");
        Singleton<WeekView>.Instance.gameObject = wd;
        Singleton<WeekView>.Instance.CloseView();

    }

    public override void Destroy()
    {
        // Closes the subviews too, because they live on children of this view.
        base.Destroy();
        Singleton<WildBossViewGuide>.Instance.CloseView();
        Singleton<WeekView>.Instance.CloseView();
    }

    /// <summary>
    /// Returns a new list that keeps, in their original order, only the entries whose id passes
    /// GameConfig.isFuncOpen.
    /// </summary>
    private List<SysDailyActivityVo> RemoveCloseItem(List<SysDailyActivityVo> datas)
    {
        List<SysDailyActivityVo> temp = new List<SysDailyActivityVo>();
        for (int i = 0; i < datas.Count; i++)
        {
            if (GameConfig.isFuncOpen(datas[i].id))
            {
                temp.Add(datas[i]);
            }
        }
        return temp;
    }

    #region 箭头点击
    void OnPrevClick(GameObject go)
    {
        // Each click moves the target by 1 / (itemCount - 4), e.g. 8 entries give a step of 0.25,
        // clamped to [0, 1]. The arrows are hidden when there are 4 or fewer entries.
        scrollBarValue = scrollBar.value - 1f / (itemCount - 4);
        if (scrollBarValue < 0)
        {
            scrollBarValue = 0;
        }
        NeedTween = true;

    }
    void OnNextClick(GameObject go)
    {
        scrollBarValue = scrollBar.value + 1f / (itemCount - 4);
        if (scrollBarValue > 1)
        {
            scrollBarValue = 1;
        }
        NeedTween = true;
    }
    #endregion

    #region 设置左右箭头显示
    void UpdateArrow()
    {
        // Arrows show only with more than 4 entries and when the bar is not within 1/itemCount of
        // an end, e.g. with 10 entries the left arrow shows above 0.1 and the right arrow below
        // 0.9.
        leftArrowBtn.SetActive(itemCount > 4 && scrollBar.value > 1f / (itemCount));
        rightArrowBtn.SetActive(itemCount > 4 && scrollBar.value < 1 - 1f / (itemCount));
    }
    #endregion

    #region 设置活跃度奖励
    /// <summary>
    /// Places one marker per SysLivenessVo along the bar. On the first call the first marker reuses
    /// child "0". Every other marker is found by its threshold name, or is cloned from the previous
    /// marker when missing. Each marker is renamed to its threshold, so later calls with isFirst
    /// false find all of them by name.
    /// </summary>
    private void RetSetLivenessReward(bool isFirst)
    {
        GameObject obj = null;
        var list = BaseDataMgr.instance.GetDataListByType<SysLivenessVo>();
        // The bar spans the background width divided by 0.6, centred on 0. E.g. a width of 300
        // gives barWidth 500 and left -250, so a threshold of 60 sits at -250 + 500 * 60 / 120 =
        // 0.
        float barWidth = slider.backgroundWidget.width / 0.6f;
        float left = -barWidth * 0.5f;
        for (int i = 0; i < list.Count; i++)
        {
            var vo = list[i];

            // 第一个储存数据，后面的生成新物体
            if (isFirst && obj == null)
            {
                obj = FindChild("liveness/slider/items/0");
            }
            else
            {
                GameObject reward = FindChild("liveness/slider/items/" + vo.unikey);
                if (reward == null)
                {
                    // The clone goes under the same parent as the previous marker.
                    obj = (GameObject)NGUITools.AddChild(obj.transform.parent.gameObject, obj);
                }
                else
                {
                    obj = reward;
                }
            }
            obj.name = vo.unikey.ToString();
            // The reward string is parsed to ints: the first is the goods id and the second is the
            // count.
            int[] values = com.game.utils.StringUtils.GetStringToInt(vo.reward);
            ItemContainer item = obj.AddMissingComponent<ItemContainer>().initContainer();
            item.setGoods((uint)values[0], 0);
            item.setItemCount((uint)values[1]);
            item.updateGoodsSprite();
            obj.GetComponentInChildren<UILabel>().text = vo.unikey + LanguageManager.GetWord("ExperienceView_100");
            Vector3 pos = obj.transform.localPosition;
            pos.x = left + barWidth * vo.unikey / allLivenessNum;
            obj.transform.localPosition = pos;
            SetRewardEffect(item);
        }
    }
    #endregion
    /// <summary>
    /// Sort order, by priority: entries passing CheckIsOpen come first, then unfinished before
    /// finished (CheckIsEnd). Next come entries unlocked at the player's level before locked ones,
    /// with locked ones by ascending open level. Then entries whose info is "0" come first, and
    /// finally ascending order.
    /// </summary>
    private int SortCompare(SysDailyActivityVo l, SysDailyActivityVo r)
    {
        bool left = ExperienceItem.CheckIsOpen(l.id);
        bool right = ExperienceItem.CheckIsOpen(r.id);
        if (left)
        {
            if (!right)
                return -1;
        }
        else
        {
            if (right)
                return 1;
        }

        if (CheckIsEnd(l) && !CheckIsEnd(r))
        {
            return 1;
        }

        if (CheckIsEnd(r) && !CheckIsEnd(l))
        {
            return -1;
        }

        int leftlevel = OpenLevelLimitManager.GetOpenLevel(l.id);
        int rightlevel = OpenLevelLimitManager.GetOpenLevel(r.id);
        if (leftlevel > MeVo.instance.Level)
        {
            if (rightlevel > MeVo.instance.Level)
            {
                return leftlevel.CompareTo(rightlevel);
            }
            return 1;
        }
        else if (rightlevel > MeVo.instance.Level)
        {
            return -1;
        }

        if (l.info == "0")
        {
            if (r.info != "0")
                return -1;
        }
        else
        {
            if (r.info == "0")
            {
                return 1;
            }
        }

        return l.order.CompareTo(r.order);
    }


    /// <summary>
    /// Finished means a server record exists and either count has reached limit or value has
    /// reached max; a zero limit or max disables that check. E.g. limit 3 with count 3 is finished.
    /// With no record, the entry is never finished.
    /// </summary>
    private bool CheckIsEnd(SysDailyActivityVo vo)
    {
        if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vo.id))
        {
            PCustomDataType.PLiveness info = Singleton<ExperienceMode>.Instance.Infos[(uint)vo.id];
            int count = info.count;
            int value = info.value;
            if (vo.limit > 0 && info.count >= vo.limit)
            {
                return true;
            }
            if (vo.max > 0 && info.value >= vo.max)
            {
                return true;
            }
        }
        return false;
    }
    #region 活跃度相关


    /// <summary>
    /// The marker's name is its threshold (set in RetSetLivenessReward). It is claimable when
    /// liveness has reached the threshold and RewardInfo has no entry for it. The icon is grayed
    /// while the threshold is unreached, the effect background is grayed unless the marker is
    /// claimable, and a click handler is attached only while it is claimable.
    /// </summary>
    private void SetRewardEffect(ItemContainer ic)
    {
        if (ic == null) return;

        ushort id = ushort.Parse(ic.name);
        bool showEffect = (id <= Singleton<ExperienceMode>.Instance.CurLivenessValue &&
            !Singleton<ExperienceMode>.Instance.RewardInfo.ContainsKey(id));
        if (ic.spriteIcon != null) NGUITools.SetSpriteGray(ic.spriteIcon, (id > Singleton<ExperienceMode>.Instance.CurLivenessValue));
        if (ic.spriteEffectBackground != null) NGUITools.SetSpriteGray(ic.spriteEffectBackground, !showEffect);

        var eff = NGUITools.FindChild(ic.gameObject, "r_effect");
        if (eff != null)
        {
            eff.SetActive(showEffect);
        }
        else if (showEffect)
        {
            // 如果不存在该特效，则加载该特效添加到奖励容器上
            var url = UrlUtils.GetUIEffectUrl("30054"); //获取特效地址
            // The load is asynchronous, so the callback checks for "r_effect" again in case it was
            // added in the meantime. It applies the showEffect value captured when the load
            // started.
            AssetManager.Instance.LoadAsset<GameObject>(url, (obj1) =>
            {
                eff = NGUITools.FindChild(ic.gameObject, "r_effect");
                if (eff != null)
                {
                    eff.SetActive(showEffect);
                }
                else
                {
                    if (obj1 != null)
                    {
                        eff = GameObject.Instantiate(obj1) as GameObject;
                        CommonEffectControler.DoGameObject(eff, url);
                        eff.SetActive(false);
                        // The scale is saved before reparenting and restored afterwards; Unity
                        // keeps the world transform when the parent changes, which would otherwise
                        // alter the local scale.
                        Vector3 scale = eff.transform.localScale;
                        eff.transform.parent = ic.transform;
                        eff.transform.localPosition = Vector3.zero;
                        eff.transform.localScale = scale;
                        eff.transform.localEulerAngles = Vector3.zero;
                        eff.SetActive(true);
                        eff.name = "r_effect";
                    }
                }
            }, null);
        }
        if (showEffect)
        {
            ic.onClick = OnClickReward;
        }
        else
        {
            ic.onClick = null;
        }
    }

    private void OnClickReward(GameObject obj)
    {
        // The marker's name is its threshold, which serves as the reward id to claim.
        Singleton<ExperienceControl>.Instance.GetReward(ushort.Parse(obj.name));
    }

    #endregion

    /// <summary>
    /// Reacts only to a tab turning on. Tabs 1–3 refill the grid; tabs 4 and 5 only switch to their
    /// subview and return. Tab 3 also lists every activity whose open level is above the player's
    /// level, whatever its type.
    /// </summary>
    private void OnStateChange(bool state)
    {
        if (state)
        {
            int type = 1;
            if (UIToggle.current == togRCHD)
            {
                type = 1;
                showPanel(type);
            }
			else if (UIToggle.current == togXSHD)
			{
			    type = 2;
                showPanel(type);
			}
            else if (UIToggle.current == togJJKQ)
            {
                type = 3;
                showPanel(type);
            }
            else if (UIToggle.current == togWildBoss)
            {
                type = 4;
                showPanel(type);
                return;
            }
            else if (UIToggle.current == togSchedule)
            {
                type = 5;
                showPanel(type);
                return;
            }
            int index = 0;
            itemCount = 0;
            items.Clear();
            // The loop runs on after the data ends until every existing slot has been visited, so
            // leftover slots are hidden. E.g. with 5 slots and 3 matches, after the data runs out
            // slots "3" and "4" are hidden. Slots are reused by their index name, and missing ones
            // are cloned from the template.
            for (int i = 0; i < datas.Count || index < grid.transform.childCount; i++)
            {
                // 小于日常活动数量生成日常活动
                if (i < datas.Count)
                {
                    SysDailyActivityVo vo = datas[i];
                    int level = OpenLevelLimitManager.GetOpenLevel(vo.id);
                    if ((level <= MeVo.instance.Level && vo.type == type) || (level > MeVo.instance.Level && type == 3))
                    {
                        var obj = NGUITools.FindChild(grid.gameObject, index.ToString());
                        if (obj == null)
                        {
                            obj = NGUITools.AddChild(grid.gameObject, itemModel);
                            obj.name = index.ToString();
                        }
                        obj.SetActive(true);
                        ExperienceItem item = new ExperienceItem(datas[i], obj);
                        items.Add(item);
                        index++;
                        itemCount++;
                    }
                }
                else
                {
                    NGUITools.FindChild(grid.gameObject, index.ToString()).SetActive(false);
                    index++;
                }
            }
            // showPanel has just turned "none" on for tabs 1–3; this line corrects it to show only
            // when the tab has no entries.
            none.SetActive(items.Count == 0);
            grid.Reposition();
            UpdateArrow();
            // Resetting the timer makes the next Update refresh the new items and red dots at
            // once.
            updateTime = 0f;
        }
    }

    public override void Clear()
    {
        base.Clear();
        Singleton<WeekView>.Instance.Clear();
    }

    /// <summary>
    /// Both subviews are closed first so that only one panel is ever shown. Tabs 1–3 show the
    /// liveness bar, grid and scrollbar; tabs 4 and 5 hide them and open their subview.
    /// </summary>
    private void showPanel(int type)
    {
        Singleton<WildBossViewGuide>.Instance.CloseView();
        Singleton<WeekView>.Instance.CloseView();
        var bl = (type == 1 || type == 2 || type == 3);
        liveNess.SetActive(bl);
        none.SetActive(bl);
        scrollBar.SetActive(bl);
        FindChild("right").SetActive(bl);
        if (type == 4)
        {
            Singleton<WildBossViewGuide>.Instance.OpenView();
        }
        else if (type == 5)
        {
            Singleton<WeekView>.Instance.OpenView();
        }
    }

    private void onCloseClick(GameObject go)
    {
        CloseView();
    }

    protected override void HandleAfterOpenView()
    {
        // Picks the starting tab from the subType set by OpenView; any other type opens the daily
        // tab.
        if (subType == ExperienceViewType.WILD_BOSS)
        {
            togWildBoss.value = true;
        }
        else if (subType == ExperienceViewType.SHCHEDULE)
        {
            togSchedule.value = true;
        }
        else
        {
            togRCHD.value = true;
        }
    }

    public void OpenView(ExperienceViewType type)
    {
        // subType must be set before base.OpenView so that HandleAfterOpenView selects the right
        // tab.
        subType = type;
        base.OpenView();
    }

    float updateTime = 0f;
    public override void Update()
    {
        #region 滚动条滑动
        if (scrollBarValue != scrollBar.value && NeedTween)
        {
            float delta = scrollBarValue - scrollBar.value;
            if (Math.Abs(delta) < 0.001f)
            {
                scrollBar.value = scrollBarValue;
                NeedTween = false;
            }
            else
            {
                // Ease-out: each frame covers delta * deltaTime * 20 of the remaining distance,
                // about a third at 60 fps. It snaps to the target once within 0.001.
                scrollBar.value += delta * Time.deltaTime * 20f;
            }
            UpdateArrow();
        }
        #endregion

        // Runs at most once per second. It refreshes each item, then lights the tab-1 and tab-2
        // red dots when any activity of that type passes CheckIsOpen.
        if (Time.time > updateTime)
        {
            foreach (var item in items)
            {
                item.Update();
            }
            #region 红点
            bool isOpen1 = false;
            bool isOpen2 = false;
            foreach (var data in datas)
            {
                if (ExperienceItem.CheckIsOpen(data.id))
                {
                    if (data.type == 1)
                    {
                        isOpen1 = true;
                    }
                    else if (data.type == 2) isOpen2 = true;
                }
            }
            tips1.SetActive(isOpen1);
            tips2.SetActive(isOpen2);
            #endregion
            updateTime = Time.time + 1f;
        }

    }

    public void ItemOnClick(ExperienceItem item)
    {
        Singleton<ExperienceMode>.Instance.OpenExperieItem(item.id);
    }

    /// <summary>
    /// Scrolls the grid so the given item is centred, then calls onFinished. If 3 or fewer items
    /// lie to its left, it calls onFinished at once without scrolling. If the item is among the
    /// last two, it centres the third from the right instead, e.g. with 10 items and f = 9 it uses
    /// vs[7]. The panel is then sprung by the item's offset from the panel centre, in panel-local
    /// space.
    /// </summary>
    public void CenterOnItem(ExperienceItem item, SpringPanel.OnFinished onFinished)
    {
        int f = 0;
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].item.transform.localPosition.x < item.item.transform.localPosition.x)
            {
                f++;
            }
        }
        List<ExperienceItem> vs = new List<ExperienceItem>();
        for (int i = 0; i < items.Count; i++)
        {
            vs.Add(items[i]);
        }
        vs.Sort(SortCenterX);
        if (f <= 3)
        {
            onFinished();
            return;
        }
        else
        {
            if (f >= items.Count - 2)
            {
                item = vs[items.Count - 3];
            }
        }
        // Calculate the panel's center in world coordinates
        Vector3[] corners = scrollView.panel.worldCorners;
        Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;

        Transform target = scrollView.panel.cachedTransform;

        // Figure out the difference between the chosen child and the panel's center in local coordinates
        Vector3 cp = target.InverseTransformPoint(item.gou.transform.position);
        Vector3 cc = target.InverseTransformPoint(panelCenter);
        Vector3 offset = cp - cc;

        // Spring the panel to this calculated position
        if (!scrollView.canMoveHorizontally) offset.x = 0f;
        if (!scrollView.canMoveVertically) offset.y = 0f;
        offset.z = 0f;

        SpringPanel.Begin(scrollView.panel.cachedGameObject, target.localPosition - offset, 8f).onFinished = onFinished;
    }

    /// <summary>
    /// Orders items by ascending world x of their gou transform.
    /// </summary>
    private int SortCenterX(ExperienceItem l, ExperienceItem r)
    {
        if (l.gou.transform.position.x < r.gou.transform.position.x)
        {
            return -1;
        }
        else if (l.gou.transform.position.x > r.gou.transform.position.x)
        {
            return 1;
        }
        return 0;
    }

    public override void RegisterUpdateHandler()
    {
        // Paired with CancelUpdateHandler, which removes the same handler.
        Singleton<ExperienceMode>.Instance.dataUpdated += Instance_dataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<ExperienceMode>.Instance.dataUpdated -= Instance_dataUpdated;
    }

    /// <summary>
    /// Code 2: liveness changed, so the label, slider, items and all markers are refreshed (markers
    /// are found by name). Code 3: a reward was claimed, so only the marker named by GetRewardId is
    /// refreshed. Code 4: the liveness coin changed.
    /// </summary>
    void Instance_dataUpdated(object sender, int code)
    {
        if (code == 2)
        {
            labLiveness.text = Singleton<ExperienceMode>.Instance.CurLivenessValue.ToString();
            slider.value = (float)Singleton<ExperienceMode>.Instance.CurLivenessValue / allLivenessNum;
            foreach (var item in items)
            {
                item.UpdateLiveness();
            }
            RetSetLivenessReward(false);
        }
        else if (code == 3)
        {
            #region 活跃度相关

            SetRewardEffect(FindInChild<ItemContainer>("liveness/slider/items/" + Singleton<ExperienceMode>.Instance.GetRewardId));

            #endregion
        }
        else if (code == 4)
        {
            LabMoneyValue.text = MeVo.instance.livenessCoin.ToString();
        }
    }

    public override void OnReConnect()
    {
        CloseView();
    }

}
