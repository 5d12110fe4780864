/*
 * Drives the level-progression screen: a left panel that compares the current and next level's
 * title attributes and promotion materials, and a right panel that shows either a map challenge
 * page or a list of up to five reward rows. Opening the view asks StateLevelControl for level data
 * and draws from what StateLevelModel already holds. The model's dataUpdated event then routes
 * server replies through UpdateHandler, which redraws everything, one reward row, or one claim
 * button. Claim clicks show a waiting view and send a request; the matching reply closes it. All
 * level data is read from SysLevelVo config keyed by the model's stateLevelId, with id + 1 taken
 * as the next level.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.vo;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.module.test;
using com.game.Public.Confirm;
using PCustomDataType;
using UnityEngine;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.module.effect;
using com.game.sound;
using com.game.module.hud;
using com.game.module.StateLevel;

namespace Assets.Scripts.com.game.module.StateLevel
{
    /// <summary>
    /// Singleton view built on BaseView. Init resolves every widget once. The update methods only
    /// rewrite the text, visibility and item contents of those cached objects and never rebuild
    /// them.
    /// </summary>
    public class StateLevelView : BaseView<StateLevelView>
    {
        // close界面
        public Button btnClose;
        // 各阶段奖励的滚动列表
        private UIScrollView scrollView;
        /// <summary>
        /// Grid that holds the five reward rows. It is repositioned after rows are shown or hidden
        /// so that hidden rows leave no gaps.
        /// </summary>
        private UIGrid gridRewardItems;
        // 渡劫信息页面
        private GameObject dujieGo;
        // 领取奖励信息界面
        private GameObject lingquGo;
        /// <summary>
        /// Fixed bundle path for the challenge page texture. updateDujiePanel always loads from
        /// this path, whatever map the level config names; only the title and description follow
        /// the config.
        /// </summary>
        private string mapFileName = "MapResource/12000/12000.assetbundle";
        // 雷劫副本图片
        private UITexture copyMap;
        // 副本说明
        private UILabel lblCopyDesc;
        // 副本Title
        private UILabel lblCopyTitle;
        // 战斗
        private Button btnFight;
        // 祈福
        private Button btnQiFu;
        // 祈福标签
        private UILabel priceQiFu;
        // 祈福按钮代价元宝数值
        private String price;
        // 祈福描述
        private UILabel lblLingquDesc;

        // 领取奖励的图标/按钮的父物体
        private GameObject objRewardYuanShenItem;       // 元神
        /// <summary>
        /// The fuwen, danyao, fabao and equip rows are clones of objRewardYuanShenItem made in
        /// Init, so all five rows share the same child layout (btn_get_reward, reward_item,
        /// yes_state, lbl_reward_title).
        /// </summary>
        private GameObject objRewardFuWenItem;          // 符文
        private GameObject objRewardDanYaoItem;         // 丹药
        private GameObject objRewardFaBaoItem;          // 法宝
        private GameObject objRewardEquipItem;          // 装备 


        // 角色信息面板中当前称号指针
        private GameObject curTitleGo;
        // 角色信息面板中下一阶段称号指针
        private GameObject nextTitleGo;

        // 主标题
        private UILabel lblMainTitle;
        // 奖励标题
        private UILabel lblRewardTitle;
        // 奖励对应的战力
        private UILabel lblRewardFightPoint;
        // 晋级材料1的标签
        private UILabel lblMaterialName1;
        // 晋级材料2的标签
        private UILabel lblMaterialName2;

        // 晋级材料1
        private ItemContainer m1Container;
        // 晋级材料2
        private ItemContainer m2Container;

        // 元神奖励Item
        private ItemContainer itemYuanShenContainer;
        // 符文奖励Item
        private ItemContainer itemFuWenContainer;
        // 丹药奖励Item
        private ItemContainer itemDanYaoContainer;
        // 法宝奖励Item
        private ItemContainer itemFaBaoContainer;
        // 装备奖励Item
        private ItemContainer itemEquipContainer;

        // 元神领取按钮
        private Button btnGetRewardYuanshen;
        // 符文领取按钮
        private Button btnGetRewardFuwen;
        // 丹药领取按钮
        private Button btnGetRewardDanyao;
        // 法宝领取按钮
        private Button btnGetRewardFabao;
        // 转移到锻造界面进行打造
        private Button btnGetRewardZhuangbei;

        /// <summary>
        /// Values match the type field of PLevelType entries, the byte sent by requestGetReward,
        /// and the names "1" to "5" given to the grid rows in Init.
        /// </summary>
        private enum RewardType
        {
            TYPE_YUANSHEN = 1,
            TYPE_FUWEN = 2,
            TYPE_DANYAO = 3,
            TYPE_FABAO = 4,
            TYPE_EQUIP = 5
        };
        /// <summary>
        /// Hidden input that, on change, writes its text parsed as a float into
        /// StateLevelModel.testAttrRatio. It is filled from that value when the view initialises.
        /// </summary>
        private UIInput txtTest;
        public StateLevelView()
        {
        }

        /// <summary>
        /// Fixed panel identifier passed to the BaseView framework.
        /// </summary>
        public override int panelID
        {
            get { return 5; }
        }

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

        /// <summary>
        /// Looks up and wires every widget exactly once. The order matters: the four extra reward
        /// rows must be cloned from the yuanshen row before any ItemContainer is added. Otherwise
        /// each clone would copy that component, and the AddComponent calls further down would give
        /// it a second one.
        /// </summary>
        protected override void Init()
        {
            this.txtTest = this.FindInChild<UIInput>("txt_test");
            txtTest.value = StateLevelModel.Instance.testAttrRatio.ToString();
            txtTest.gameObject.SetActive(false);
            this.txtTest.onChange.Add(new EventDelegate(delegate() {
                // float.Parse runs on every change event, so each keystroke is parsed straight
                // into the model value.
                StateLevelModel.Instance.testAttrRatio = float.Parse(this.txtTest.value);
            }));

            this.btnClose = this.FindInChild<Button>("btn_close");
            this.btnClose.onClick = (go) =>
            {
                StateLevelMenuView.Instance.CloseView();
            };
            // dujieGo and lingquGo are the two alternative right-hand pages. updateRightPanel
            // shows exactly one of them.
            this.dujieGo = this.FindChild("right/dujie");
            this.lingquGo = this.FindChild("right/lingqu");
            lblLingquDesc = NGUITools.FindInChild<UILabel>(lingquGo, "desc");
            // 渡劫现信息处理
            copyMap = NGUITools.FindInChild<UITexture>(dujieGo, "map");
            lblCopyDesc = NGUITools.FindInChild<UILabel>(dujieGo, "desc2");
            lblCopyTitle = NGUITools.FindInChild<UILabel>(dujieGo, "title");
            // 战斗处理
            btnFight = NGUITools.FindInChild<Button>(dujieGo, "btn_fight");
            btnFight.onClick = onFightClick;
            // 祈福
            btnQiFu = NGUITools.FindInChild<Button>(dujieGo, "btn_qifu");
            btnQiFu.onClick = onQiFuClick;
            priceQiFu = NGUITools.FindInChild<UILabel>(dujieGo, "btn_qifu/price");
            // 祈福价格计算
            String[] prices = StringUtils.GetValueListFromString(BaseDataMgr.instance.GetDataById<SysPriceVo>(4712).diam, ',');
            price = prices[0];
            priceQiFu.text = price + LanguageManager.GetWord("Money.Diam"); 

            // 领取奖励信息处理
            scrollView = this.FindInChild<UIScrollView>("right/lingqu/scrollview");
            gridRewardItems = this.FindInChild<UIGrid>("right/lingqu/scrollview/grid");
            // The row named "1" already exists in the prefab and serves as the template for the
            // other four reward rows.
            this.objRewardYuanShenItem = this.FindInChild<Transform>("right/lingqu/scrollview/grid/1").gameObject;
            this.lblRewardTitle = this.FindInChild<UILabel>("left/jiangli/lbl_reward_title");
            this.lblMainTitle = this.FindInChild<UILabel>("biaoti/label");
            this.lblRewardFightPoint = this.FindInChild<UILabel>("left/jiangli/title_desc");
            this.lblMaterialName1 = this.FindInChild<UILabel>("left/jiangli/itemNam1");
            this.lblMaterialName2 = this.FindInChild<UILabel>("left/jiangli/itemNam2");
            // NGUITools.AddChild instantiates the template under the grid. Each clone arrives with
            // its own copies of the child widgets, which the lookups below resolve per row.
            this.objRewardFuWenItem = NGUITools.AddChild(gridRewardItems.gameObject, this.objRewardYuanShenItem);
            this.objRewardDanYaoItem = NGUITools.AddChild(gridRewardItems.gameObject, this.objRewardYuanShenItem);
            this.objRewardFaBaoItem = NGUITools.AddChild(gridRewardItems.gameObject, this.objRewardYuanShenItem);
            this.objRewardEquipItem = NGUITools.AddChild(gridRewardItems.gameObject, this.objRewardYuanShenItem);
            
            // The two promotion-material slots get their ItemContainer at runtime. initContainer
            // must run before updateLeftPanel calls setGoods on them.
            this.m1Container = this.FindInChild<Transform>("left/jiangli/item1").gameObject.AddComponent<ItemContainer>();
            this.m2Container = this.FindInChild<Transform>("left/jiangli/item2").gameObject.AddComponent<ItemContainer>();
            m1Container.initContainer();
            m2Container.initContainer();

            // 晋级按钮信息处理
            this.btnGetRewardYuanshen = NGUITools.FindInChild<Button>(this.objRewardYuanShenItem, "btn_get_reward");
            // Every row's click handler checks the button's current label. If it equals a
            // localized redirect word, the player is sent to another feature view instead of
            // claiming. Any other label sends a claim request for that row's RewardType.
            this.btnGetRewardYuanshen.onClick = (go) =>
            {
                if (btnGetRewardYuanshen.label.text == LanguageManager.GetWord("StateLevelView_100"))//"前往修炼"
                {
                    // OpenLevelLimitManager.CheckOpenState gates the redirect. When it returns
                    // false the click does nothing further, and no claim is sent either.
                    if (!OpenLevelLimitManager.CheckOpenState(6, true) )
                    {
                        return;
                    }
                    global::com.game.module.PrimordialSpirit.PracticeMainView.Instance.OpenView(global::com.game.module.PrimordialSpirit.PracticeViewType.PrimordialSpirit);
                    return;
                }
                this.onGetRewardClicked(this.btnGetRewardYuanshen, (byte)RewardType.TYPE_YUANSHEN);
            };
            
            this.btnGetRewardFuwen = NGUITools.FindInChild<Button>(this.objRewardFuWenItem, "btn_get_reward");
            this.btnGetRewardFuwen.onClick = (go) =>
            {
                this.onGetRewardClicked(this.btnGetRewardFuwen, (byte)RewardType.TYPE_FUWEN);
            };
            this.btnGetRewardDanyao = NGUITools.FindInChild<Button>(this.objRewardDanYaoItem, "btn_get_reward");
            this.btnGetRewardDanyao.onClick = (go) =>
            {
                if (this.btnGetRewardDanyao.label.text == LanguageManager.GetWord("StateLevelView_200"))//"前往炼药" 
                {
                    if (!OpenLevelLimitManager.CheckOpenState(3, true) )
                    {
                        return;
                    }
                    global::com.game.module.PrimordialSpirit.PracticeMainView.Instance.OpenView(global::com.game.module.PrimordialSpirit.PracticeViewType.Medicine);
                    return;
                }
                this.onGetRewardClicked(this.btnGetRewardDanyao, (byte)RewardType.TYPE_DANYAO);
            };
            this.btnGetRewardFabao = NGUITools.FindInChild<Button>(this.objRewardFaBaoItem, "btn_get_reward");
            this.btnGetRewardFabao.onClick = (go) =>
            {
                if (this.btnGetRewardFabao.label.text == LanguageManager.GetWord("StateLevelView_300"))//"前往祭练"
                {
                    // The fabao redirect opens its target view with no open-state check, unlike
                    // the yuanshen and danyao rows.
                    Com.Game.Module.Trump.TrumpView.Instance.OpenView();
                    return;
                }
                this.onGetRewardClicked(this.btnGetRewardFabao, (byte)RewardType.TYPE_FABAO);
            };
            this.btnGetRewardZhuangbei = NGUITools.FindInChild<Button>(this.objRewardEquipItem, "btn_get_reward");
            this.btnGetRewardZhuangbei.onClick = (go) =>
            {
                if (this.btnGetRewardZhuangbei.label.text == LanguageManager.GetWord("StateLevelView_400"))//"前往炼器"
                {
                    // The navigation tab has to be set before OpenView so the target view opens on
                    // that tab.
                    Alchemy.AlchemyView.Instance.currentClickNavID = Alchemy.AlchemyView.NAVIGATION_TYPE.NAV_ALCHEMY;
                    Alchemy.AlchemyView.Instance.OpenView();
                    return;
                }
                this.onGetRewardClicked(this.btnGetRewardZhuangbei, (byte)RewardType.TYPE_EQUIP);
            };
            // Renames the clones so that each row's name matches its RewardType value; the
            // template keeps the name "1".
            objRewardFuWenItem.name = "2";
            objRewardDanYaoItem.name = "3";
            objRewardFaBaoItem.name = "4";
            objRewardEquipItem.name = "5";
            // Each row's reward_item child gets an ItemContainer that updateOneStateUpCondition
            // fills with the item id and count parsed from config.
            this.itemYuanShenContainer = NGUITools.FindInChild<Transform>(this.objRewardYuanShenItem, "reward_item").gameObject.AddComponent<ItemContainer>();
            this.itemFuWenContainer = NGUITools.FindInChild<Transform>(this.objRewardFuWenItem, "reward_item").gameObject.AddComponent<ItemContainer>();
            this.itemDanYaoContainer = NGUITools.FindInChild<Transform>(this.objRewardDanYaoItem, "reward_item").gameObject.AddComponent<ItemContainer>();
            this.itemFaBaoContainer = NGUITools.FindInChild<Transform>(this.objRewardFaBaoItem, "reward_item").gameObject.AddComponent<ItemContainer>();
            this.itemEquipContainer = NGUITools.FindInChild<Transform>(this.objRewardEquipItem, "reward_item").gameObject.AddComponent<ItemContainer>();
            this.itemYuanShenContainer.initContainer();
            this.itemFuWenContainer.initContainer();
            this.itemDanYaoContainer.initContainer();
            this.itemFaBaoContainer.initContainer();
            this.itemEquipContainer.initContainer();
        }

        /// <summary>
        /// Draws at once from cached model data and also asks the server for fresh data. The reply
        /// arrives as MSG_GET_LEVEL_INFO, and UpdateHandler redraws with bDataUpdate set.
        /// needOpenUpView is checked in both places, so the level-up view can open from the cached
        /// state or from the reply.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            StateLevelControl.Instance.requestLevelInfo();
            this.updateAll();
            if (StateLevelModel.Instance.needOpenUpView)
            {
                Up.StateLevelUpView.Instance.OpenView();
            }
        }

        /// <summary>
        /// Must stay paired with CancelUpdateHandler. Subscribing twice without cancelling would
        /// run UpdateHandler twice for each model event.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            StateLevelModel.Instance.dataUpdated += UpdateHandler;
        }

        public override void CancelUpdateHandler()
        {
            StateLevelModel.Instance.dataUpdated -= UpdateHandler;
        }

        /// <summary>
        /// 领取奖励按钮点击事件
        /// </summary>
        /// <param name="btn"></param>
        private void onGetRewardClicked(Button btn, byte type)
        {
            Com.Game.Module.Waiting.WaitingView.Instance.DelayOpenView(btn);
            StateLevelControl.Instance.requestGetReward(type);
        }

        /// <summary>
        /// True while the challenge page texture is loading. It stops repeated updateDujiePanel
        /// calls from starting a second load before loadMapTextureCallBack runs.
        /// </summary>
        private bool isloadingMap = false;

        /// <summary>
        /// Dispatches model events by code. A full level-info reply redraws both panels and closes
        /// the waiting view. A single-entry update only redraws the row for
        /// StateLevelModel.currentLevelTypeInfo, without repositioning the grid. A reward reply
        /// flips one row's claim button.
        /// </summary>
        private void UpdateHandler(object sender, int code)
        {
            if (code == StateLevelModel.Instance.MSG_GET_LEVEL_INFO)
            {
                this.updateAll(true);
                Com.Game.Module.Waiting.WaitingView.Instance.CloseView();
                if (StateLevelModel.Instance.needOpenUpView)
                {
                    Up.StateLevelUpView.Instance.OpenView();
                }
            }
            else if (code == StateLevelModel.Instance.MSG_UPDATE_LEVEL_INFO)
            {
                this.updateOneStateUpCondition(StateLevelModel.Instance.currentLevelTypeInfo);
            }
            else if (code == StateLevelModel.Instance.MSG_GET_LEVEL_REWARD)
            {
                onGetRewardHandler();
                Com.Game.Module.Waiting.WaitingView.Instance.CloseView();
            }
        }

        /// <summary>
        /// Sets a row's lbl_reward_title text. A null row is ignored.
        /// </summary>
        private void setRewardMainTitle(GameObject rewardItem, String text)
        {
            if (rewardItem == null)
            {
                return;
            }
            NGUITools.FindInChild<UILabel>(rewardItem, "lbl_reward_title").text = text;
        }

        private void setRewardSubTitle(GameObject rewardItem, String text)
        {
            if (rewardItem == null)
            {
                return;
            }
            NGUITools.FindInChild<UILabel>(rewardItem, "lbl_reward_subtitle").text = text;
        }

        /// <summary>
        /// 判断奖励是否可领；是：true。
        /// </summary>
        /// <param name="typeInfo"></param>
        /// <returns></returns>
        public static Boolean checkIsCanGet(PCustomDataType.PLevelType typeInfo)
        {
            if (typeInfo.state == 1)
            {
                return false;
            }

            // 拿到渡劫段位的具体配置信息
            var currentLevelId = StateLevelModel.Instance.stateLevelId;
            var currentLevelTypeInfo = BaseDataMgr.instance.GetDataById<SysLevelVo>(currentLevelId);  // 需要去的大境界的配置信息数据
            if (currentLevelTypeInfo == null)
            {
                return false;
            }
            // 拿到下一段位的具体配置
            var nextLevelTypeInfo = BaseDataMgr.instance.GetDataById<SysLevelVo>(currentLevelId + 1);
            if (nextLevelTypeInfo == null)
            {
                return false;
            }

            switch ((StateLevelView.RewardType)typeInfo.type)
            {
                case StateLevelView.RewardType.TYPE_YUANSHEN:
                    return currentLevelTypeInfo.spirit <= typeInfo.value;
                case StateLevelView.RewardType.TYPE_FUWEN:
                    return currentLevelTypeInfo.equipment <= typeInfo.value;
                case StateLevelView.RewardType.TYPE_DANYAO:
                    return currentLevelTypeInfo.medicine <= typeInfo.value;
                case StateLevelView.RewardType.TYPE_FABAO:
                    return currentLevelTypeInfo.trump <= typeInfo.value;
                case StateLevelView.RewardType.TYPE_EQUIP:
                    return currentLevelTypeInfo.equip <= typeInfo.value;
                default:
                    return false;
            }

        }

        /// <summary>
        /// 更新单项晋级条件的奖励显示
        /// </summary>
        /// <param name="typeInfo"></param>
        private void updateOneStateUpCondition(PLevelType typeInfo)
        {
            // 根据 typeInfo 的数据更新指定的奖励条件是否可以领取
            // 拿到渡劫段位的具体配置信息
            var currentLevelId = StateLevelModel.Instance.stateLevelId;
            var currentLevelTypeInfo = BaseDataMgr.instance.GetDataById<SysLevelVo>(currentLevelId);
            if (currentLevelTypeInfo == null)
            {
                return;
            }
            
            // 奖励按钮状态刷新
            switch ((StateLevelView.RewardType)typeInfo.type)
            {
                case StateLevelView.RewardType.TYPE_YUANSHEN:
                    // Any state other than 0 counts as claimed; updateRewardState then hides the
                    // button and shows the yes_state mark.
                    this.updateRewardState(StateLevelView.RewardType.TYPE_YUANSHEN, typeInfo.state == 0 ? false : true);
                    this.objRewardYuanShenItem.SetActive(true);
                    // The spirit threshold and the entry's value are both used as SysSpiritVo ids,
                    // so the title shows step names for each rather than raw numbers.
                    SysSpiritVo curSpirit = BaseDataMgr.instance.GetDataById<SysSpiritVo>((uint)currentLevelTypeInfo.spirit);
                    SysSpiritVo nextSpirit = BaseDataMgr.instance.GetDataById<SysSpiritVo>((uint)typeInfo.value);
                    setRewardMainTitle(this.objRewardYuanShenItem, string.Format(LanguageManager.GetWord("StateLevelView_500"), curSpirit.step_name, nextSpirit.step_name));//"元神[ffffff]{0}[-]会达到 [F78600]{1}"
                    
                    // Award strings parse to an int array read as [item id, count]. For example,
                    // [1001, 5] puts item 1001 with a count of 5 into the row's container. An
                    // empty array leaves the container showing whatever it held before.
                    int[] spiritAwards = StringUtils.GetStringToInt(currentLevelTypeInfo.spirit_award);
                    if (spiritAwards.Length > 0)
                    {
                        this.itemYuanShenContainer.setGoods(System.Convert.ToUInt32(spiritAwards[0]));
                        this.itemYuanShenContainer.setItemCount(System.Convert.ToUInt32(spiritAwards[1]));
                        this.itemYuanShenContainer.updateGoodsSprite();
                    }
                    // The label picks the first key while the config threshold is still above the
                    // player's value, and the claim key once it is reached. For example, threshold
                    // 5 against value 3 picks StateLevelView_600, and threshold 3 against value 5
                    // picks StateLevelView_700.
                    this.btnGetRewardYuanshen.label.text = currentLevelTypeInfo.spirit > typeInfo.value ? LanguageManager.GetWord("StateLevelView_600") : LanguageManager.GetWord("StateLevelView_700");//前往修炼 : "领取"
                                        
                    break;
                case StateLevelView.RewardType.TYPE_FUWEN:
                    this.updateRewardState(StateLevelView.RewardType.TYPE_FUWEN, typeInfo.state == 0 ? false : true);
                    this.objRewardFuWenItem.SetActive(true);
                    // The format string receives currentLevelTypeInfo.equipment twice, as both the
                    // first and the third argument.
                    setRewardMainTitle(this.objRewardFuWenItem, //"符文每日产出数量从[ffffff]{0}[-]会达到[F78600]{1}[-]，名额翻倍，上限为[F78600]{2}[-]"
                        string.Format(LanguageManager.GetWord("StateLevelView_800"), currentLevelTypeInfo.equipment, typeInfo.value, currentLevelTypeInfo.equipment));
                    int[] equipmentAwards = StringUtils.GetStringToInt(currentLevelTypeInfo.equipment_award);
                    if (equipmentAwards.Length > 0)
                    {
                        this.itemFuWenContainer.setGoods(System.Convert.ToUInt32(equipmentAwards[0]));
                        this.itemFuWenContainer.setItemCount(System.Convert.ToUInt32(equipmentAwards[1]));
                        this.itemFuWenContainer.updateGoodsSprite();
                    }
                    this.btnGetRewardFuwen.label.text = currentLevelTypeInfo.equipment > typeInfo.value ? LanguageManager.GetWord("StateLevelView_900") : LanguageManager.GetWord("StateLevelView_1000");//"前往打造 : "领取"
                    
                    break;
                case StateLevelView.RewardType.TYPE_DANYAO:
                    this.updateRewardState(StateLevelView.RewardType.TYPE_DANYAO, typeInfo.state == 0 ? false : true);
                    this.objRewardDanYaoItem.SetActive(true);
                    setRewardMainTitle(this.objRewardDanYaoItem, 
                        string.Format(LanguageManager.GetWord("StateLevelView_1100"), currentLevelTypeInfo.medicine, typeInfo.value));
                        //"丹药每日产出数量从[ffffff]{0}[-]级会达到[F78600]{1}[-]，数量提升1倍"
                    int[] medicineAwards = StringUtils.GetStringToInt(currentLevelTypeInfo.medicine_award);
                    if (medicineAwards.Length > 0)
                    {
                        this.itemDanYaoContainer.setGoods(System.Convert.ToUInt32(medicineAwards[0]));
                        this.itemDanYaoContainer.setItemCount(System.Convert.ToUInt32(medicineAwards[1]));
                        this.itemDanYaoContainer.updateGoodsSprite();
                    }
                    this.btnGetRewardDanyao.label.text = currentLevelTypeInfo.medicine > typeInfo.value ? LanguageManager.GetWord("StateLevelView_1200") : LanguageManager.GetWord("StateLevelView_1300");//前往炼药 : "领取"
                    
                    break;
                case StateLevelView.RewardType.TYPE_FABAO:
                    this.updateRewardState(StateLevelView.RewardType.TYPE_FABAO, typeInfo.state == 0 ? false : true);
                    this.objRewardFaBaoItem.SetActive(true);
                    //"上古法宝已解锁,法宝服饰已解锁,[ffffff]{0}[-]级会达到[F78600]{1}[-]级"
                    setRewardMainTitle(this.objRewardFaBaoItem, string.Format(LanguageManager.GetWord("StateLevelView_1400"), currentLevelTypeInfo.trump, typeInfo.value));
                    int[] trumpAwards = StringUtils.GetStringToInt(currentLevelTypeInfo.trump_award);
                    if (trumpAwards.Length > 0)
                    {
                        this.itemFaBaoContainer.setGoods(System.Convert.ToUInt32(trumpAwards[0]));
                        this.itemFaBaoContainer.setItemCount(System.Convert.ToUInt32(trumpAwards[1]));
                        this.itemFaBaoContainer.updateGoodsSprite();
                    }
                    this.btnGetRewardFabao.label.text = currentLevelTypeInfo.trump > typeInfo.value ? LanguageManager.GetWord("StateLevelView_1500") : LanguageManager.GetWord("StateLevelView_1600");//前往祭练 : "领取"
                    
                    break;
                case StateLevelView.RewardType.TYPE_EQUIP:
                    this.updateRewardState(StateLevelView.RewardType.TYPE_EQUIP, typeInfo.state == 0 ? false : true);
                    this.objRewardEquipItem.SetActive(true);
                    setRewardMainTitle(this.objRewardEquipItem, string.Format(LanguageManager.GetWord("StateLevelView_1700"), currentLevelTypeInfo.equip, typeInfo.value));//"装备最高升至[ffffff]{0}[-]级会达到[F78600]{1}[-]级"
                    int[] equipAwards = StringUtils.GetStringToInt(currentLevelTypeInfo.equip_award);
                    if (equipAwards.Length > 0)
                    {
                        this.itemEquipContainer.setGoods(System.Convert.ToUInt32(equipAwards[0]));
                        this.itemEquipContainer.setItemCount(System.Convert.ToUInt32(equipAwards[1]));
                        this.itemEquipContainer.updateGoodsSprite();
                    }
                    this.btnGetRewardZhuangbei.label.text = currentLevelTypeInfo.equip > typeInfo.value ? LanguageManager.GetWord("StateLevelView_1800") : LanguageManager.GetWord("StateLevelView_1900");//炼炉 : 领取
                    
                    break;
            }

        }

        /// <summary>
        /// Redraws both panels. bDataUpdate is passed through only to the reward page, where it
        /// decides whether the pending updateCallback fires.
        /// </summary>
        private void updateAll(bool bDataUpdate = false)
        {
            this.updateLeftPanel();
            this.updateRightPanel(bDataUpdate);
        }

        /// <summary>
        /// Fills the left panel. jingjie1 shows the current level's reward title and attributes.
        /// jingjie2 shows the next level's title, its attributes and the gain per attribute, plus
        /// the two promotion materials from the next level's config. Each title, a missing next
        /// level or a missing title falls back to the column's default label.
        /// </summary>
        private void updateLeftPanel()
        {
            var currentLevelId = StateLevelModel.Instance.stateLevelId;
            var currentLevelTypeInfo = BaseDataMgr.instance.GetDataById<SysLevelVo>(currentLevelId);
            if (currentLevelTypeInfo == null)
            {
                return;
            }

            int i = 0;
            UILabel attrNameLbl, attrValueLbl, attrValueAddLbl, defamellbl;

            // Starts empty so that the gain column for the next title still works when the current
            // level has no title; every gain is then the full next value.
            int[] curTitleAttrs = new int[0];
            var curTitle = BaseDataMgr.instance.GetDataById<SysTitleVo>((uint)currentLevelTypeInfo.reward_title);
            attrNameLbl = this.FindInChild<UILabel>("left/tisheng/jingjie1/attrName");
            attrValueLbl = this.FindInChild<UILabel>("left/tisheng/jingjie1/attrValue");
            defamellbl = this.FindInChild<UILabel>("left/tisheng/jingjie1/defult");
            attrNameLbl.text = string.Empty;
            attrValueLbl.text = string.Empty;

            if (curTitle != null)
            {
                // The title widget is created the first time it is needed and reused after that;
                // later redraws only toggle it and set its title id.
                if (curTitleGo == null)
                {
                    curTitleGo = HudView.Instance.AddTitleUI(this.FindInChild<Transform>("left/tisheng/jingjie1").gameObject);
                    curTitleGo.transform.localPosition = new Vector3(4, -15, 0);
                }
                curTitleGo.SetActive(true);
                PlayerDisplay.SetTitleInfo(curTitleGo, (uint)curTitle.id);
                NGUITools.SetActive(defamellbl, false);
                // Attribute strings parse to flat pairs [attr id, value, attr id, value, ...],
                // which is why the loop steps by 2 and appends one line per pair to each label.
                curTitleAttrs = StringUtils.GetArrayStringToInt(curTitle.attr);
                for (i = 0; i < curTitleAttrs.Length; i += 2)
                {
                    attrNameLbl.text = attrNameLbl.text + VoUtils.GetRoleAttr(curTitleAttrs[i]) + "\n";
                    attrValueLbl.text = attrValueLbl.text + curTitleAttrs[i + 1] + "\n";
                }
            }
            else
            {
                if (curTitleGo != null) curTitleGo.SetActive(false);
                NGUITools.SetActive(defamellbl, true);
            }

            var nextLevelTypeInfo = BaseDataMgr.instance.GetDataById<SysLevelVo>(currentLevelId + 1);
            attrNameLbl = this.FindInChild<UILabel>("left/tisheng/jingjie2/attrName");
            attrValueLbl = this.FindInChild<UILabel>("left/tisheng/jingjie2/attrValue"); attrValueAddLbl = this.FindInChild<UILabel>("left/tisheng/jingjie2/attrValueAdd");
            defamellbl = this.FindInChild<UILabel>("left/tisheng/jingjie2/defult");
            attrNameLbl.text = string.Empty;
            attrValueLbl.text = string.Empty;
            attrValueAddLbl.text = string.Empty;

            SysTitleVo nextTitle;
            if (nextLevelTypeInfo != null && (nextTitle = BaseDataMgr.instance.GetDataById<SysTitleVo>((uint)nextLevelTypeInfo.reward_title)) != null)
            {
                if (nextTitleGo == null)
                {
                    nextTitleGo = HudView.Instance.AddTitleUI(this.FindInChild<Transform>("left/tisheng/jingjie2").gameObject);
                    nextTitleGo.transform.localPosition = new Vector3(4, -15, 0);
                }
                nextTitleGo.SetActive(true);
                PlayerDisplay.SetTitleInfo(nextTitleGo, (uint)nextTitle.id);
                NGUITools.SetActive(defamellbl, false);
                int[] nextTitleAttrs = StringUtils.GetArrayStringToInt(nextTitle.attr);
                for (i = 0; i < nextTitleAttrs.Length; i += 2)
                {
                    attrNameLbl.text = attrNameLbl.text + VoUtils.GetRoleAttr(nextTitleAttrs[i]) + "\n";
                    attrValueLbl.text = attrValueLbl.text + nextTitleAttrs[i + 1] + "\n";
                    // Gains are compared pair by pair, by position rather than by attribute id.
                    // For example, current [1,100,2,50] and next [1,150,2,80] give "(+50)" and
                    // "(+30)". If the current array is shorter, the missing values count as 0.
                    attrValueAddLbl.text += "(+" + (nextTitleAttrs[i + 1] - (curTitleAttrs.Length > i + 1 ? curTitleAttrs[i + 1] : 0)) + ")" + "\n";
                }
            }
            else
            {
                if (nextTitleGo != null) nextTitleGo.SetActive(false);
                NGUITools.SetActive(defamellbl, true);
            }
            
            //材料奖励图标
            if (nextLevelTypeInfo != null)
            {
                // reward_item parses to [id1, count1, id2, count2]. Indices 0 to 3 feed the two
                // material slots and their counts.
                int[] materials = StringUtils.GetArrayStringToInt(nextLevelTypeInfo.reward_item);
                SysItemVo material1vo = BaseDataMgr.instance.GetDataById<SysItemVo>(System.Convert.ToUInt32(materials[0]));
                this.lblMaterialName1.text = material1vo.name;
                NGUITools.SetActive(this.lblMaterialName1, true);
                this.m1Container.setGoods((uint)material1vo.id, 0, true);
                this.m1Container.setItemCount((uint)materials[1], true, false);
                this.m1Container.updateGoodsSprite();
                m1Container.SetActive(true);
                SysItemVo material2vo = BaseDataMgr.instance.GetDataById<SysItemVo>(System.Convert.ToUInt32(materials[2]));
                this.lblMaterialName2.text = material2vo.name;
                NGUITools.SetActive(this.lblMaterialName2, true);
                this.m2Container.setGoods((uint)material2vo.id, 0, true);
                this.m2Container.setItemCount((uint)materials[3], true, false);
                this.m2Container.updateGoodsSprite();
                m2Container.SetActive(true);
            }
            else
            {
                NGUITools.SetActive(this.lblMaterialName1, false);
                NGUITools.SetActive(this.lblMaterialName2, false);
                this.m1Container.SetActive(false);
                this.m2Container.SetActive(false);
            }
            
        }

        /// <summary>
        /// The model's isDujieStatu decides which right-hand page is shown.
        /// </summary>
        private void updateRightPanel(bool bDataUpdate=false)
        {
            if (StateLevelModel.Instance.isDujieStatu())
            {
                this.updateDujiePanel();
            }
            else
            {
                this.updateAwardPanel(bDataUpdate);
            }
        }

        /// <summary>
        /// Shows the challenge page with the map name and description from the level's map config.
        /// The texture is loaded only if none is set yet and no load is in progress, so it is
        /// fetched at most once while it stays assigned.
        /// </summary>
        private void updateDujiePanel()
        {
            this.lingquGo.SetActive(false);
            this.dujieGo.SetActive(true);

            // 根据当前需要进行的阶段,从配置文件中读取相应的地图ID并从中读取对应地图的具体信息
            var stateLevelid = StateLevelModel.Instance.stateLevelId;                                           // 读取段位ID
            var stateLevelTypeInfo = BaseDataMgr.instance.GetDataById<SysLevelVo>(stateLevelid);                // 根据段位ID读取具体的段位配置信息
            // Returning here, or on a missing map below, leaves the page visible with whatever
            // title and description were shown before.
            if (stateLevelTypeInfo == null)
            {
                return;
            }
            var mapInfo = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)stateLevelTypeInfo.map);             // 读取地图配置ID，并且读取指定的地图配置数据

            if (mapInfo == null)
            {
                return;
            }

            if (isloadingMap == false)
            {
                if (this.copyMap.mainTexture == null)                                                           // 如果地图未加载, 那么加载地图
                {
                    isloadingMap = true;
                    AssetManager.Instance.LoadAsset<Texture2D>(mapFileName, loadMapTextureCallBack);
                }
            }

            this.lblCopyTitle.text = mapInfo.name;
            this.lblCopyDesc.text = mapInfo.desc;
        }

        /// <summary>
        /// Assigns the loaded texture and applies CommonEffectControler to it with the same bundle
        /// path. Clearing the flag last lets a later redraw retry only if the texture is still
        /// null.
        /// </summary>
        private void loadMapTextureCallBack(Texture2D go)
        {
            this.copyMap.mainTexture = go;
            CommonEffectControler.DoGameObject(this.copyMap.gameObject, mapFileName);
            isloadingMap = false;
        }

        /// <summary>
        /// Shows the reward page. The description depends on whether the current level's config
        /// names a map that exists. All five rows are hidden, then updateOneStateUpCondition
        /// re-shows only the types present in the model's typeInfoList, and Reposition closes the
        /// gaps left by hidden rows.
        /// </summary>
        private void updateAwardPanel(bool bDataUpdate)
        {
            this.dujieGo.SetActive(false);
            this.lingquGo.SetActive(true);

            var currentLevelId = StateLevelModel.Instance.stateLevelId;
            var currentLevelTypeInfo = BaseDataMgr.instance.GetDataById<SysLevelVo>(currentLevelId);
            if (currentLevelTypeInfo == null)
            {
                return;
            }
            SysMapVo mapInfo = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)currentLevelTypeInfo.map);  // 当前礼包配置中配置的地图,如果读取地图信息不为空,则可以祈福
            if (mapInfo != null)
            {
                this.lblLingquDesc.text = LanguageManager.GetWord("StateLevelView_2100")   //"本阶段进入机缘中提升内存力时可领取称号，祈福奖励与战力无关，非一般占卜可得的祈福奖还请珍惜"
                    + "[FFde00]" + LanguageManager.GetWord("StateLevelView_2200");//"（若未祈福，次日登陆进游戏方可祈福）"                
            }
            else
            {
                this.lblLingquDesc.text = LanguageManager.GetWord("StateLevelView_2300"); //"本阶段机缘已完结，返回提升内存力界面可进入下一阶段机缘"
            }

            this.objRewardYuanShenItem.SetActive(false);
            this.objRewardFuWenItem.SetActive(false);
            this.objRewardDanYaoItem.SetActive(false);
            this.objRewardFaBaoItem.SetActive(false);
            this.objRewardEquipItem.SetActive(false);
            foreach (var typeinfo in StateLevelModel.Instance.typeInfoList)
            {
                this.updateOneStateUpCondition(typeinfo);
            }

            this.gridRewardItems.Reposition(); 

            // updateCallback runs only on a redraw triggered by server data, and is cleared after
            // one call so it never fires twice.
            if(bDataUpdate && updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }
        }

        /// <summary>
        /// 祈福按钮响应事件
        /// </summary>
        /// <param name="go"></param>
        private void onQiFuClick(GameObject go)
        {
            ConfirmMgr.Instance.ShowOkCancelAlert(String.Format(LanguageManager.GetWord("StateLevelView_2500"), price), "OK_CANCEL",        // "确定花费[ffffff]{0} [67ff72]前往祈福"
                () =>
                {
                    // 拿到当前阶段的配置信息
                    var stateLevelTypeInfo = BaseDataMgr.instance.GetDataById<SysLevelVo>(StateLevelModel.Instance.stateLevelId);
                    if (stateLevelTypeInfo == null)
                    {
                        return;
                    }
                    StateLevelControl.Instance.request43_5((uint)stateLevelTypeInfo.map);
                });
        }

        /// <summary>
        /// 战斗按钮响应事件
        /// </summary>
        /// <param name="go"></param>
        private void onFightClick(GameObject go)
        {
            // 拿到当前阶段的配置信息
            var stateLevelTypeInfo = BaseDataMgr.instance.GetDataById<SysLevelVo>(StateLevelModel.Instance.stateLevelId);            
            if (stateLevelTypeInfo == null)
            {
                return;
            }

            // 传送到指定的地图场景去
            global::com.game.module.map.MapMode.Instance.changeScene((uint)stateLevelTypeInfo.map, true, 5f, 5f);
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        private void onGetRewardHandler()
        {
            var rewardState = StateLevelModel.Instance.currentRewardState;
            var rewardType = StateLevelModel.Instance.currentRewardType;

            // 奖励按钮状态刷新  setState
            this.updateRewardState((StateLevelView.RewardType)rewardType, rewardState == 0 ? false : true);
            if (StateLevelModel.Instance.isDujieStatu())
            {
                this.updateRightPanel();
            }
        }

        /// <summary>
        /// 更改奖励领取按钮的状态
        /// </summary>
        /// <param name="rewardState"></param>
        private void updateRewardState(StateLevelView.RewardType rewardType, Boolean state)
        {
            switch (rewardType)
            {
                case StateLevelView.RewardType.TYPE_YUANSHEN:
                    NGUITools.FindInChild<Button>(this.objRewardYuanShenItem, "btn_get_reward").SetActive(!state);
                    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(this.objRewardYuanShenItem, "yes_state"), state);
                    break;
                case StateLevelView.RewardType.TYPE_FUWEN:
                    NGUITools.FindInChild<Button>(this.objRewardFuWenItem, "btn_get_reward").SetActive(!state);
                    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(this.objRewardFuWenItem, "yes_state"), state);
                    break;
                case StateLevelView.RewardType.TYPE_DANYAO:
                    NGUITools.FindInChild<Button>(this.objRewardDanYaoItem, "btn_get_reward").SetActive(!state);
                    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(this.objRewardDanYaoItem, "yes_state"), state);
                    break;
                case StateLevelView.RewardType.TYPE_FABAO:
                    NGUITools.FindInChild<Button>(this.objRewardFaBaoItem, "btn_get_reward").SetActive(!state);
                    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(this.objRewardFaBaoItem, "yes_state"), state);
                    break;
                case StateLevelView.RewardType.TYPE_EQUIP:
                    if (this.objRewardEquipItem != null)
                    {
                        Button objRewardEquipItemButton = NGUITools.FindInChild<Button>(this.objRewardEquipItem, "btn_get_reward");
                        if (objRewardEquipItemButton != null)
                        {
                            objRewardEquipItemButton.SetActive(!state);
                        }
                        NGUITools.SetActive(NGUITools.FindInChild<UISprite>(this.objRewardEquipItem, "yes_state"), state);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Scans the grid's children in child order and returns the first button that sits in an
        /// active row, is itself active in the hierarchy, and carries the StateLevelView_2400 word.
        /// Returns null when none match.
        /// </summary>
        public Button GetGuideReward()
        {
            List<GameObject> objList = NGUITools.GetChildren(gridRewardItems.gameObject);
            for (int i = 0; i < objList.Count; i++)
            {
                if (NGUITools.GetActive(objList[i]))
                {
                    Button btn = NGUITools.FindInChild<Button>(objList[i], "btn_get_reward");
                    if (btn.gameObject.activeInHierarchy && btn.label.text == LanguageManager.GetWord("StateLevelView_2400"))//"领取"
                    {
                        return btn;
                    }
                }
            }
            return null;
        }
    }
}
