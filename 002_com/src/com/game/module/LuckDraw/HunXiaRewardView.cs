/*
 * Shows the results of a lucky draw as a ring of eight or ten item icons that are revealed one
 * after another. OpenView stores the reward list. On first open, Init sets the ring targets, links
 * each icon's tween finish to the next reveal, and starts InitItem; calling OpenView on an already
 * open view calls InitItem directly. InitItem waits one second, then DelayInitItem fills the icons
 * and shows only the last one, whose finished flight checks its reward and then activates the icon
 * below it, down to icon 0. A trump reward passes the rest of the chain to the card popup, and the
 * buttons do nothing until icon 0 has been checked.
 */
using UnityEngine; 
using com.game.module.test;
using System;
using System.Collections.Generic;
using com.game.utils;
using PCustomDataType;
using com.game.manager;
using com.game.data;
using com.game.consts;
using com.game.module.effect;
using com.game.sound;
using Com.Game.Module.Trump;
using com.game.module.GetTrumpEffectView;
using Com.Game.Module.Tips;

namespace Com.Game.Module.LuckDraw
{
    public class HunXiaRewardView : BaseView<HunXiaRewardView>
    {
        public override string url { get { return "UI/LuckDraw/HunXiaRewardView.assetbundle"; } }
        public override ViewLayer layerType{get{return ViewLayer.TopLayer;}}
		public override bool isDestroy{get{return true;}}
		public override bool IsFullUI { get { return true;}}

        /// <summary>
        /// Parent of the icon/N children; it is hidden during the one-second wait before the icons
        /// are filled.
        /// </summary>
        private GameObject items;
        private TweenRotation pic2tr;
        /// <summary>
        /// Gates both buttons; it is false from InitItem until the chain ends at icon 0.
        /// </summary>
        private bool canClose;

        /// <summary>
        /// Gifts from the latest OpenView call. Entry N is drawn on child icon/N, and Init only
        /// sets up icon/0 to icon/(loop-1).
        /// </summary>
        private List<PGift> reward = null;
        private bool isRewardHaveTrump = false; // 获得的物品里是否有三英

        protected override void Init()
        {
            items = FindChild("icon");
            pic2tr = FindInChild<TweenRotation>("pic2");

            GameObject itemsRoot = FindChild("icon");
            // Ring size is ten for either ten-draw type and eight otherwise; the same type also
            // picks the again button's label and price.
            int loop = 8;
            if (Singleton<LuckDrawMode>.Instance.LuckDrawType == LuckDrawTypeEnum.GoldTen)
            {
                loop = 10;
                FindInChild<Button>("btn_again").label.text = LanguageManager.GetWord("LuckDraw.BuyAgainTenth");
                FindInChild<UISprite>("price/jb").spriteName = "icon_yb_1";
                FindInChild<UILabel>("price").text = Singleton<LuckDrawMode>.Instance.GlodNeedsForTheth.ToString();

            }
            else if (Singleton<LuckDrawMode>.Instance.LuckDrawType == LuckDrawTypeEnum.DiamTen)
            {
                loop = 10;
                FindInChild<Button>("btn_again").label.text = LanguageManager.GetWord("LuckDraw.BuyAgainTenth");
                FindInChild<UILabel>("price").text = Singleton<LuckDrawMode>.Instance.DiamondNeedsForTenth.ToString();

            }
            else
            {
                // Any other draw type reads the price entry with this id and shows the first
                // comma-separated value of its diam field.
                SysPriceVo priceVo = BaseDataMgr.instance.GetSysPriceVos((uint)3700);
                FindInChild<UILabel>("price").text = StringUtils.GetValueListFromString(priceVo.diam, ',')[0];
            }
            for (int i = 0; i < loop; i++)
            {
                // Icon numbers run backwards around the ring, and angles grow clockwise from the
                // top. With loop 8, i=0 puts icon/7 at (0, 165), i=1 sends icon/6 to about (116.7,
                // 116.7), and icon/0 comes last at about (-116.7, 116.7).
                int index = loop - i - 1;
                TweenPosition tp = NGUITools.AddMissingComponent<TweenPosition>(FindChild("icon/" + index));
                tp.transform.localScale = new Vector3(0.7f, 0.7f);
                var percentage = 2 * Mathf.PI * i / loop;
                tp.to.x = 165f * Mathf.Sin(percentage);
                tp.to.y = 165f * Mathf.Cos(percentage);

                tp.method = UITweener.Method.EaseIn;
                tp.duration = 0.2f;
                // Icon 0 ends the chain, so its finish handler checks reward 0 and then unlocks
                // the buttons.
                if (index == 0)
                {
                    tp.AddOnFinished(new EventDelegate(delegate()
                    {
                        EffectMgr.Instance.CreateUIEffect("30011", Vector3.zero, null, true, delegate(GameObject obj)
                            {
                                // The effect moves to the icon's end position and goes on the
                                // TopUI layer so it draws with this top-layer view.
                                obj.transform.position = tp.transform.position;
                                NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
                            }, false);
                        CheckItem(0, delegate()
                            {
                                canClose = true;        // 翻牌可以显示
                                pic2tr.duration = 1f;
                            });
                    }));
                }
            }

            UIWidgetContainer cont1 = FindInChild<Button>("btn_ok");
            // OK shares first when a trump was won, clears that flag, and returns to the draw
            // screen.
            cont1.onClick = delegate(GameObject obj)
            {
                if (canClose)
                {
                    if (isRewardHaveTrump)
                    {
						DifferentManager.instance.FacebookShare(FacebookShareType.TRUMP);
                    }
                    isRewardHaveTrump = false;
                    CloseView();
                    Singleton<LuckDrawView>.Instance.OpenView();
                }
            };
            UIWidgetContainer cont2 = FindInChild<Button>("btn_again");
            // Again repeats the same ten-draw type, or calls BuyHunXia for any other type. Like
            // OK, it is ignored until canClose is set.
            cont2.onClick = delegate(GameObject obj)
            {
                if (canClose)
                {
                    if (Singleton<LuckDrawMode>.Instance.LuckDrawType == LuckDrawTypeEnum.GoldTen ||
                        Singleton<LuckDrawMode>.Instance.LuckDrawType == LuckDrawTypeEnum.DiamTen)
                    {
                        Singleton<LuckDrawMode>.Instance.LuckDraw(Singleton<LuckDrawMode>.Instance.LuckDrawType);
                    }
                    else
                    {
                        Singleton<LuckDrawMode>.Instance.BuyHunXia();
                    }
                }
            };

            // Every icon except icon 0 checks its own reward when its flight ends (tempi + 1
            // equals i). Once that check calls back, icon/(i-1) is activated, so its tween,
            // already started by DelayInitItem, only runs after this reward is resolved.
            for (int i = loop - 1; i > 0; i--)
            {
                TweenPosition tp = FindInChild<TweenPosition>("icon/" + i);
                // A per-iteration copy for the closures, because a for loop's i is one shared
                // variable and would read 0 by the time the handlers run.
                int tempi = i - 1;
                tp.AddOnFinished(new EventDelegate(delegate()
                    {
                        EffectMgr.Instance.CreateUIEffect("30011", Vector3.zero, null, true, delegate(GameObject obj)
                            {
                                obj.transform.position = tp.transform.position;
                                NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
                            }, false);
                        CheckItem(tempi + 1, delegate()
                            {
                                FindChild("icon/" + tempi).SetActive(true);
                            });
                    }));
            }
            // OpenView(List) may already have stored a reward list before Init runs, so the first
            // reveal starts here.
            if (reward != null)
            {
                InitItem(reward);
            }
        }

        /// <summary>
        /// Trump rewards (type 2 or a positive trumpId) build a PTrump from trumpId if set, else
        /// from id, with the gift's star, and pass callback on to the card popup. Other rewards
        /// play the UI sound and call back at once; a null callback skips the sound as well.
        /// </summary>
        private void CheckItem(int index, Action callback)
        {
            if (reward[index].type == 2 ||
                reward[index].trumpId > 0)
            {
                PTrump pTrump = null;
                if (reward[index].trumpId > 0)
                {
                    pTrump = TrumpLogic.CreatePTrump(reward[index].trumpId,1, reward[index].star);
                }
                else
                {
                    pTrump = TrumpLogic.CreatePTrump(reward[index].id, 1,  reward[index].star);
                }
                showCard(pTrump, callback, reward[index]);
            }
            else
            {
                if (callback != null)
                {
                    SoundMgr.Instance.PlayUIAudio("3005");
                    callback();
                }
            }
        }

        private delegate void CallBack();
    
        private void showCard(PTrump ptrump, Action callBack,PGift gift)
        {
            // Makes the OK button share when it closes the view.
            isRewardHaveTrump = true;
            Singleton<CommonGetTreasureView>.Instance.OpenGetTrump(ptrump, callBack);
        }

        private void InitItem(List<PGift> reward)
        {
            // Restarts the reveal: plays the opening effect at the origin, locks the buttons,
            // hides the icons, shortens pic2tr to 0.5 seconds and schedules DelayInitItem one
            // second later.
            EffectMgr.Instance.CreateUIEffect("30056", Vector3.zero, null, true, delegate(GameObject obj)
            {
                obj.transform.position = Vector3.zero;
                NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
            }, false);
            canClose = false;
            items.SetActive(false);
            pic2tr.duration = 0.5f;
            vp_Timer.In(1f, DelayInitItem);
        }

        private void DelayInitItem()
        {
            // The view may have closed during the one-second wait.
            if (IsOpened)
            {
                items.SetActive(true);
                for (int i = 0; i < reward.Count; i++)
                {
                    GameObject go = FindChild("icon/" + i);
                    // Only the last reward's icon starts visible; the finish handlers from Init
                    // show the rest one by one.
                    go.SetActive(i == reward.Count - 1);
                    ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
                    uint id = reward[i].id;
                    ushort num = reward[i].num;
                    // For trumps, num is the star count, not a quantity, so the count shows 0 and
                    // num sets the stars. Item tips are turned off and a trump tip is registered
                    // instead.
                    bool isTrump = GoodsConst.IsTrump(id);
                    item.setTipsActive(!isTrump);
                    item.setGoods(id, 0, true);
                    item.setItemCount(isTrump ? 0 : (uint)num, false);
                    item.updateGoodsSprite();
                    if (isTrump)
                    {
                        SetTrumpStar(item.gameObject, num);
                        Singleton<TipsManager>.Instance.regisetTipsByTrump(id,item,PopupRule.A_AutoRule);
                    }
                    else
                    {
                        // Passing 0 hides every star, clearing stars left from an earlier reveal
                        // on the same icon.
                        SetTrumpStar(item.gameObject, 0); 
                    }

                    TweenPosition tp = go.GetComponent<TweenPosition>();
                    // Rewinding first lets a repeat reveal fly the icons out again from the
                    // centre.
                    tp.ResetToBeginning();
                    tp.PlayForward();
                }
            }
        }

        private void SetTrumpStar(GameObject pet, uint starnum)
        {
            // Star k (child stars/k, for 1 to MaxStar) shows when k <= starnum. For example,
            // starnum 3 shows stars 1 to 3, 0 hides all, and values above MaxStar show all.
            List<GameObject> starList = new List<GameObject>();
            // 隐藏和显示星级
            for (int i = 0; i < TrumpLogic.MaxStar; i++)
            {
                starList.Add(NGUITools.FindChild(pet, "stars/" + (i + 1)));
                starList[i].SetActive(i < starnum);
            }
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        /// <param name="reward"></param>
        public void OpenView(List<PGift> reward)
        {
            // The list is stored before opening because Init reads it to start the first reveal.
            this.reward = reward;
            if (IsOpened)
            {
                InitItem(reward);
            }
            else
            {
                OpenView();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Cancels a pending DelayInitItem so that closing during the wait leaves no queued
            // reveal.
            vp_Timer.CancelAll("DelayInitItem");
        }

        public override void OnReConnect()
        {
            // A reconnect simply closes the popup.
            CloseView();
        }
    }
}
