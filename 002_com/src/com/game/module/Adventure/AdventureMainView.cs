/*
 * The main adventure screen: a scrollable row of stage flags with chests, remaining weekly tries,
 * a countdown, player HP, and buttons for rules, the exchange shop, reset and close. Opening shows
 * the WaitingView mask, hides this view and requests adventure info. UpdateAdventures later shows
 * it again and redraws each stage from its server status. Stages are walked in adventureId order,
 * every third gets yellow art, and running flags decide which stage is playable, which groups are
 * hidden, and where the arrow marker sits. Clicking a flag opens AdventureInfoView, pressing a
 * chest previews its gold, and clicking an unclaimed chest requests the reward.
 */
using System;
using System.Collections.Generic;
using Com.Game;
using Com.Game.Module.Manager;
using Com.Game.Utils;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.map;
using com.game.module.Mall;
using com.game.module.test;
using Com.Game.Module.Waiting;
using com.game.sound;
using com.game.Public.Confirm;
using com.game.vo;
using com.net;
using com.net.interfaces;
using PCustomDataType;
using UnityEngine;
using com.game.Public.Rules;

namespace Com.Game.Module.Adventure
{
    public class AdventureMainView : BaseView<AdventureMainView>
    {

        private Button _btn_gz;
        private Button _btn_jl;
        private Button _btn_cz;
        private Button _closeButton;
        //本周剩余冒险次数
        private UILabel _restTimes;
        private GameObject _jt;
        //开奖
        private GameObject _showChest;
        private UILabel _goldText;
        //剩余时间
        private UILabel _remainTimeLabel;

        private UILabel labCurHp;
        private UISlider hpBar;

        //每次刷新关卡时,每3个关卡添加一个网格组
        private GameObject copysGrid;
        //每次刷新关卡时,每3个关卡刷新一次scrollView中的第n个网格组
        private GameObject scrollViewGrid;
        private UIScrollView mScrollView;

        /// <summary>
        /// A one-shot hook: it is called at the end of the next UpdateAdventures redraw and then
        /// cleared.
        /// </summary>
        public EventDelegate.Callback UpdateCallback;

        public AdventureMainView()
        {
          
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override void Destroy()
        {
            base.Destroy();
            _btn_gz = null;
            _btn_jl = null;
            _btn_cz = null;
            _closeButton = null;
            _restTimes = null;
            _remainTimeLabel = null;
            _jt = null;
            copysGrid = null;
            scrollViewGrid = null;
            mScrollView = null;
            _showChest = null;
            _goldText = null;
            labCurHp = null;
            hpBar = null;
        }

        public void Init()
        {
            _btn_gz = FindInChild<Button>("btn_gz");
            _btn_gz.onClick = (GameObject obj) =>
            {
                RulesView.instance.ShowWindow(20, null);
            };

            _btn_jl = FindInChild<Button>("btn_jl");
            _btn_jl.onClick = (GameObject obj) =>
            {
                Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Conversion, (StoreShopConst.StoreType)(byte)3);
            };

            _btn_cz = FindInChild<Button>("btn_cz");
            _btn_cz.onClick = AdventureReset;
            _closeButton = FindInChild<Button>("btn_close");
            _closeButton.onClick = (GameObject obj) =>
            {
                Singleton<AdventureControl>.Instance.CloseAdventureView();
            };

            _restTimes = FindInChild<UILabel>("Background/restTimes");

            _remainTimeLabel = FindInChild<UILabel>("Background/remainTime");

            _jt = FindChild("copys/grid/jtl");
            copysGrid = FindChild("copys/grid");
            scrollViewGrid = FindChild("scrollView/grid");
            this.mScrollView = FindInChild<UIScrollView>("scrollView");
            // Adds FollowGameObject to the flag grid if missing and points it at the scroll view
            // grid's transform.
            NGUITools.AddMissingComponent<FollowGameObject>(copysGrid).to = scrollViewGrid.transform;
            // The arrow sprite moves to 30 units up and back in a 0.5 s eased ping-pong loop.
            TweenPosition tp = TweenPosition.Begin(FindChild("copys/grid/jtl/sprite"), 0.5f, new Vector3(0f, 30f));
            tp.method = UITweener.Method.EaseInOut;
            tp.style = UITweener.Style.PingPong;

            _showChest = FindChild("ShowChest");
            // The chest gold preview stays hidden until a chest is pressed.
            _showChest.SetActive(false);
            _goldText = FindInChild<UILabel>("ShowChest/gold");
            labCurHp = FindInChild<UILabel>("hp/txt");
            hpBar = FindInChild<UISlider>("hp/hpBar");
        }

        private void AdventureReset(GameObject obj)
        {
            // A positive reset price is shown inside the confirm text; otherwise a different
            // message is used. In both cases OK calls ApplyAdventureReset.
            if (Singleton<AdventureMode>.Instance.Price > 0)
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("AdventureMainView_100") + Singleton<AdventureMode>.Instance.Price + LanguageManager.GetWord("AdventureMainView_200"),
                    "OK_CANCEL", Singleton<AdventureMode>.Instance.ApplyAdventureReset,
                    LanguageManager.GetWord("AdventureMainView_300"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
            else
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("AdventureMainView_400"),
                    "OK_CANCEL", Singleton<AdventureMode>.Instance.ApplyAdventureReset,
                   LanguageManager.GetWord("AdventureMainView_500"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
        }

        protected override void HandleAfterOpenView()
        {
            //遮罩界面，禁止玩家操作且旋转框框一闪烁
            Singleton<WaitingView>.Instance.OpenView();

            // The view stays inactive until the adventure data arrives and UpdateAdventures
            // activates it again.
            this.gameObject.SetActive(false);

            Singleton<AdventureMode>.Instance.ApplyAdventureInfo();
        }

        //刷新本周剩余冒险次数
        public void UpdteRestTimes(byte restTimes)
        {
            this._restTimes.text = LanguageManager.GetWord("AdventureMainView_600") + restTimes;
        }

        public void UpdateAdventures(List<PAdventureInfo> activeAdventures)
        {
            // Skips the redraw if the view's object is gone before the reply arrives.
            if (this.gameObject == null)
            {
                return;
            }
            this.gameObject.SetActive(true);
            UpdateHp();
            // The arrow is reactivated only at a playable stage or at a cleared stage whose chest
            // is unclaimed.
            _jt.SetActive(false);
            // Stays true until a status 3 stage with an unclaimed reward is met. After that, later
            // status 2 stages are drawn as not playable.
            bool isPlay = true;
            //通关进度大小排序
			activeAdventures.Sort((PAdventureInfo al, PAdventureInfo ar) =>
			{
				return al.adventureId.CompareTo(ar.adventureId);
			});

            // Once a group's first stage fails its check, this stays false, so that stage's button
            // and every later button are hidden.
            bool isEnabled = true;

            for (int i = 0; i < activeAdventures.Count; ++i)
            {
                PAdventureInfo info = activeAdventures[i];

                // Buttons are named 1, 2, 3 and so on under copys/grid. Stages without a matching
                // button are skipped.
                Button btn = FindInChild<Button>("copys/grid/" + (i + 1));
                if (btn != null)
                {
                    Button box = NGUITools.FindInChild<Button>(btn.gameObject, "chest");
                    GameObject xiaojiantou = NGUITools.FindChild(btn.gameObject, "Lock");
                    xiaojiantou.SetActive(false);

                    bool isg = false;
                    int cc = i + 1;
                    // Every third stage (3, 6, 9, and so on) uses yellow flags and golden chests
                    // instead of red ones.
                    if (cc % 3 == 0)
                    {
                        isg = true;
                    }
                    // The first stage of each later group of three (4, 7, 10 giving g = 1, 2, 3)
                    // sets that group's dividers. For example, stage 4 with status 1 shows y1,
                    // hides s1 and hides stages 4 onward.
                    if (i > 0 && cc % 3 == 1)
                    {
                        int g = cc / 3;
                        GameObject yellowG = NGUITools.FindChild(copysGrid, "y"+ g);
                        GameObject scroG =  NGUITools.FindChild(scrollViewGrid, "s"+ g);

                        if (info.status == 3 || (info.status == 2 && isPlay))
                        {
                            yellowG.SetActive(false);
                            scroG.SetActive(true);
                        }
                        else
                        {
                            isEnabled = false;
                            yellowG.SetActive(true);
                            scroG.SetActive(false);
                        }
                    }
                    btn.SetActive(isEnabled);
                    if (isg)
                    {
                        btn.background.spriteName = "huangqizi";
                        box.background.spriteName = "gboxclose";
                    }
                    else
                    {
                        btn.background.spriteName = "hongqizi";
                        box.background.spriteName = "boxclose";
                    }
                    
                    // Buttons are reused on every refresh, so the chest's previous handlers are
                    // cleared before new ones are set.
                    box.onPress = null;
                    box.onClick = null;

                    // This is the playable stage. The arrow sits on its flag, the flag opens the
                    // info popup with its 1-based index, and the chest can be pressed for a
                    // preview.
                    if (info.status == 2 && isPlay)
                    {
                       
                        _jt.SetActive(true);
                        _jt.transform.position = btn.transform.position;

                        btn.isEnabled = true;
                        int index = i + 1;
                        btn.onClick = (GameObject obj) =>
                        {
                            OpenPoints(info, index);
                        };
                        box.isEnabled = true;
                        box.onPress = (GameObject obj, bool isPress) =>
                        {
                            ShowChest(obj, info, isPress);
                        };

                        if (isg)
                        {
                            btn.background.spriteName = "huangqizi2";
                        }
                        else
                        {
                            btn.background.spriteName = "hongqizi2";
                        }

                    }
                    else if (info.status == 1
                        || (info.status == 2 && !isPlay))
                    {
                       
                        // Status 1, or status 2 after an unclaimed chest: the flag is disabled but
                        // the chest preview still works. Status 1 also shows the lock icon and the
                        // "2" flag art.
                        btn.isEnabled = false;
                        box.isEnabled = true;
                        box.onPress = (GameObject obj, bool isPress) =>
                        {
                            ShowChest(obj, info, isPress);
                        };
                        if (info.status == 1)
                        {
                            if (isg)
                            {
                                btn.background.spriteName = "huangqizi2";
                            }
                            else
                            {
                                btn.background.spriteName = "hongqizi2";
                            }
                            btn.background.color = Color.white;
                            xiaojiantou.SetActive(true);
                        }
                    }
                    else if (info.status == 3)
                    {
                       
                       // Status 3 stages stay clickable for info. A claimed reward (rewardState 1)
                       // shows an open, disabled chest. Otherwise the arrow moves to the chest,
                       // later stages are blocked, and clicking the chest requests the reward.
                       btn.isEnabled = true;
                       int index = i + 1;
                        btn.onClick = (GameObject obj) =>
                        {
                            OpenPoints(info, index);
                        };
                        if (info.rewardState == 1)
                        {
                            //点开宝箱
                            box.isEnabled = false;
                            box.background.color = Color.white;
                            if (isg)
                            {
                                box.background.spriteName = "Gboxopen";
                            }
                            else
                            {
                                box.background.spriteName = "boxopen";
                            }
                        }
                        else
                        {
                             _jt.SetActive(true);
                            _jt.transform.position = box.transform.position;
                            isPlay = false;
                            //打开宝箱
                            box.isEnabled = true;
                            
                            box.onClick = (GameObject obj) =>
                            {
                               OpenChest(info);
                            };
                            if (isg)
                            {
                                box.background.spriteName = "gboxclose2";
                            }
                            else
                            {
                                box.background.spriteName = "boxclose2";
                            }
                        }
                    }
                }
            }
           
            // Recenters the scroll view only when the arrow was placed somewhere in this pass.
            if (_jt.activeSelf )
            {
                CenterOn(_jt.transform);
            }
            if(UpdateCallback != null)
            {
                UpdateCallback();
                UpdateCallback = null;
            }
        }

        public void UpdateHp()
        {
            // The bar fraction is AdventureMode.CurHp over the player's max HP; for example, 450
            // of 900 gives 0.5.
            this.labCurHp.text = Singleton<AdventureMode>.Instance.CurHp + "/" + MeVo.instance.Hp;
            this.hpBar.value = Singleton<AdventureMode>.Instance.CurHp / (float)MeVo.instance.Hp;
        }

        /// <summary>
        /// Centers the scroll view on the object you want.
        /// </summary>
        private void CenterOn(Transform target, Vector3 panelL, Vector3 panelR)
        {
            // Finds the target's offset from the panel center in panel space and subtracts it from
            // the panel position. The result's x is clamped between aal and aar, y and z are
            // zeroed, and the panel springs there with strength 8.
            if (target != null && mScrollView != null && mScrollView.panel != null)
            {
               
                //比如父物体默认x=0；现在移动父物体到x=-300的位置,那么现在一开始显示出来的网格是（1,2,3,4）.然后点击失败ScrollView往右滑动,到达130的位置,此时点击任意网格 都会弹回x=0的位置.希望加入这两个数据之后回原位置是x=130的位置
                    Vector3 panelCenter = (panelL + panelR) * 0.5f;
                    //wolrdToLocal矩阵转换function
                    Transform panelTrans = mScrollView.panel.cachedTransform;
                    Vector3 targetCenter = panelTrans.InverseTransformPoint(target.position);
                    Vector3 panelCenterV = panelTrans.InverseTransformPoint(panelCenter);
                    Vector3 offset = targetCenter - panelCenterV;

                    GameObject go = NGUITools.FindChild(scrollViewGrid, "s0");
                    GameObject go2 = NGUITools.FindChild(scrollViewGrid, "s4");
                    Vector3 aar = panelTrans.parent.InverseTransformPoint(panelCenter);
                    // Left limit: the panel center moved left by the world distance between
                    // markers s0 and s4, then right by one panel width, converted to the panel
                    // parent's space. The right limit aar is the unshifted center.
                    Vector3 aal = panelTrans.parent.InverseTransformPoint(panelCenter - (go2.transform.position - go.transform.position) + (panelR - panelL));

                    Vector3 vv = panelTrans.localPosition-offset;
                    if (vv.x < aal.x)
                    {
                        vv = aal;
                    }
                    if (vv.x > aar.x)
                    {
                        vv = aar;
                    }

                    vv.y = 0f;
                    vv.z = 0f;
                    SpringPanel.Begin(mScrollView.panel.cachedGameObject, vv, 8f);
            }
        }

        /// <summary>
        /// Centers the scroll view on the object you want.
        /// </summary>
        private void CenterOn(Transform target)
        {
            if (mScrollView != null && mScrollView.panel != null)
            {
                Vector3[] corners = mScrollView.panel.worldCorners;
                Vector3 targetPos = target.position;
                // worldCorners[0] and [2] are the panel's bottom-left and top-right. Centering
                // happens only when the target is within 0.1 of either side edge or outside it.
                if (targetPos.x <= corners[0].x + 0.1f || targetPos.x >= corners[2].x - 0.1f)
                {
                    CenterOn(target, corners[0], corners[2]);
                }
            }
        }

        //剩余时间
        public void UpdateRemainTimeValue(uint leftSecond)
        {
            if (leftSecond < 0)
            {
                leftSecond = 0;
            }
            // Minutes are not wrapped into hours; for example, 3725 seconds shows "62:05".
            uint minute = leftSecond / 60;
            string minuteS = minute < 10 ? "0" + minute : minute.ToString();

            uint second = leftSecond % 60;
            string secondS = second < 10 ? "0" + second : second.ToString();

            _remainTimeLabel.text = minuteS + ":" + secondS;
        }

        private void ShowChest(GameObject obj, PAdventureInfo info, bool isPress)
        {
            if (!isPress)
            {
                this._showChest.SetActive(false);
            }
            else
            {                
                // The preview gold is the stage's gold_reward times AdventureMode.OldLevel; for
                // example, 100 × 40 shows 4000.
                this._goldText.text = (BaseDataMgr.instance.GetAdventure(info.adventureId).gold_reward * Singleton<AdventureMode>.Instance.OldLevel).ToString();
                this._showChest.SetActive(true);
                this._showChest.transform.position = obj.transform.position;
                
                Vector3 v = Vector3.zero;
                UISprite bg = NGUITools.FindInChild<UISprite>(_showChest, "background");
                // If the preview's local x is right of the parent's origin, it is shifted left by
                // its background width, so it opens on the chest's left side.
                if (_showChest.transform.localPosition.x > 0)
                {
                    v.x = bg.width;
                }
                _showChest.transform.localPosition -= v;
            }
        }

        private void OpenPoints(PAdventureInfo info, int index)
        {
            // CurIndex is set before PAdventureInfo because the setter writes the index into the
            // name label right away.
            Singleton<AdventureInfoView>.Instance.CurIndex = index;
            Singleton<AdventureInfoView>.Instance.PAdventureInfo = info;
            Singleton<AdventureInfoView>.Instance.OpenView();
        }

        private void OpenChest(PAdventureInfo info)
        {
            // Sends the reward request for the stage's adventureId.
            Singleton<AdventureMode>.Instance.ApplyAdventureReward(info.adventureId);
        }
    }
}
