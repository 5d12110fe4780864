/*
 * Shows the end-of-copy reward screen and then runs a five-card draw in which the player picks
 * rewards. Opening reads the award from AwardMode, fills the labels and runs timed animations:
 * stars after 0.5s, counting exp and gold labels at 1.1s, and the drop grid at 1.5s, which reveals
 * the bottom buttons when done. The first close click hides the buttons and starts the draw; cards
 * deal out and back, then taps are accepted until canDrawCount cards are open. A second close
 * click ends the award. Team copies also show a per-member grade panel with buttons to send a
 * request about another member.
 */
using com.game.module.test;
using UnityEngine;
using com.game;
using com.game.manager;
using com.game.vo;
using System.Collections.Generic;
using com.game.module.effect;
using System;
using com.game.data;
using Com.Game.Module.Exploration;
using com.game.sound;
using com.game.utils;
using Assets.Scripts.com.game.module.copy;
using vp_utility;
using com.game.consts;
using com.game.module.Guide;
using com.game.module.Guide.GuideLogic;
using com.game.module.map;
using Com.Game.Module.TeamCopy;
using PCustomDataType;
using com.game.module.DamageInfo;
using Holoville.HOTween;


namespace Com.Game.Module.Copy
{
    public class CopyAwardView : BaseView<CopyAwardView>
    {
        /// <summary>
        /// Temporary parent for the first-pass tags while they animate, so they draw above the item
        /// grid; ShowDrogItem moves them back afterwards.
        /// </summary>
        private GameObject topMask;

        private GameObject star1;
        private GameObject star2;
        private GameObject star3;

        /// <summary>
        /// Template row that addDropGoods clones once per dropped item.
        /// </summary>
        private GameObject baseItemObj;
        
		private GameObject cardsObj;

        private GameObject topGo;

        private GameObject awardItemsGo;

        private GameObject awardLabelsGo;

        private GameObject bottomGo;

        private GameObject bottomLabelsGo1;
        private GameObject bottomLabelsGo2;
        
        /// <summary>
        /// Incremented once for each card opened in openOneCards.
        /// </summary>
        public int curGuideIndex= 0;
        public int curGuideMax = 5;
		public Button btn_ok;
        public Button btn_damage;

        private UIScrollView scrollView;
        private UIGrid grid;

        private UILabel txtTile;
        private UILabel txtRoleExp;
        private UILabel txtTrumpExp;
        private UILabel txtGold;
        private UILabel txtTime;
        private UILabel txtShuchupinji;

        private GameObject teamCopyRate;

        private GameObject firstPassItem1;
        private GameObject firstPassItem2;
        private GameObject firstPassTag1;
        private GameObject firstPassTag2;

        private TweenPlay tweenStar1;
        private TweenPlay tweenStar2;
        private TweenPlay tweenStar3;

        private TweenVar tweenVarRoleExp;
        private TweenVar tweenVarTrumpExp;
        private TweenVar tweenVarGold;

        /// <summary>
        /// The five card roots in slot order; slot k's GameObject is named k+1, which openOneCards
        /// parses back to an index.
        /// </summary>
        private List<Transform> cards = new List<Transform>();
        /// <summary>
        /// The back-face ("Beimian") button of each card, in the same order as cards.
        /// </summary>
        public List<Button> cardButtons = new List<Button>();

        private TweenScale tweenScaleTop;
        
        /// <summary>
        /// Slot indices (0 to 4) of cards already turned face up in this draw; its Count also picks
        /// the next cardList entry to show.
        /// </summary>
        private List<int> openCardList;
        /// <summary>
        /// Set once canDrawCount cards are open; it makes the next close click finish the award
        /// instead of starting the draw.
        /// </summary>
        private bool hadDraw;
        /// <summary>
        /// Set when the deal-out animation finishes; card taps are ignored before that.
        /// </summary>
        private bool hadShuffle;

        private AwardVo awards;

        /// <summary>
        /// While true, Update advances the three number tweens each frame.
        /// </summary>
        private bool showNumAnim;

        /// <summary>
        /// Filled only by cardEffectLoadCallBack1 and created on its first call.
        /// </summary>
        private List<GameObject> cardEffect30043List;
        public override string url
        {
            get
            {
                return "UI/Copy/CopyAwardView.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool IsFullUI
        {
            get
            {
                return false;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override bool waiting
        {
            get
            {
                return false;
            }
        }
        
        /// <summary>
        /// Looks up every widget by its path under the view root and wires the close and card
        /// buttons. The card loop relies on each card having a "Beimian" child with a Button.
        /// </summary>
        protected override void Init()
        {
            openCardList = new List<int>();
            cards = new List<Transform>();

            topMask = FindChild("toppanel");
            topGo = FindChild("win/top");
            awardItemsGo = FindChild("win/awardItems");
            awardLabelsGo = FindChild("win/awardLabels");
            bottomGo = FindChild("win/bottom");
            cardsObj = FindChild("cards");

            bottomLabelsGo1 = FindChild("win/bottom/labels1");
            bottomLabelsGo2 = FindChild("win/bottom/labels2");

            // 按钮
            btn_ok = FindInChild<Button>("win/bottom/btn_close");
            btn_ok.onClick = CloseOnClick;
            btn_damage = FindInChild<Button>("win/bottom/btn_damage");

            tweenScaleTop = FindInChild<TweenScale>("win/top");

            // 获得星
            star1 = FindChild("win/top/stars/1");
            star2 = FindChild("win/top/stars/2");
            star3 = FindChild("win/top/stars/3");

            tweenStar1 = star1.GetComponent<TweenPlay>();
            tweenStar2 = star2.GetComponent<TweenPlay>();
            tweenStar3 = star3.GetComponent<TweenPlay>();

            // 文字
            txtTile = FindInChild<UILabel>("win/top/title");

            txtRoleExp = FindInChild<UILabel>("win/awardLabels/roleExp");
            txtTrumpExp = FindInChild<UILabel>("win/awardLabels/trumpExp");
            txtGold = FindInChild<UILabel>("win/awardLabels/gold");
            txtTime = FindInChild<UILabel>("win/top/time");

            // 掉落
            scrollView = FindInChild<UIScrollView>("win/awardItems/drogScrollView");
            grid = FindInChild<UIGrid>("win/awardItems/drogScrollView/grid");
            baseItemObj = FindChild("win/awardItems/drogScrollView/1");
            firstPassItem1 = FindChild("win/awardItems/firstPass/item1");
            firstPassItem2 = FindChild("win/awardItems/firstPass/item2");
            firstPassTag1 = FindChild("win/awardItems/firstPass/item1/tag");
            firstPassTag2 = FindChild("win/awardItems/firstPass/item2/tag");


            txtShuchupinji = FindInChild<UILabel>("teamCopyRate/teamCopyTxt");
            teamCopyRate = FindChild("teamCopyRate");
            // 翻牌
            cards.Add(FindInChild<Transform>("cards/1"));
            cards.Add(FindInChild<Transform>("cards/2"));
            cards.Add(FindInChild<Transform>("cards/3"));
            cards.Add(FindInChild<Transform>("cards/4"));
            cards.Add(FindInChild<Transform>("cards/5"));

            // Each click lands on the back face, so CardsOnClick takes the card root from the
            // button's parent.
            for (int i = 0; i < cards.Count; i++)
            {
                Button button = NGUITools.FindChild(cards[i].gameObject, "Beimian").GetComponent<Button>();
                button.onClick = CardsOnClick;
                cardButtons.Add(button);
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            string assetName = SoundMgr.Instance.GetUISoundAssetPath("3013");
            AssetManager.Instance.LoadAsset<AudioClip>(assetName, null, "3013");
            // InitAwardUI must run before the delayed ShowAwardAnim and before
            // showTeamCopyRateView, because both read the awards field it sets.
            InitAwardUI();
            showTeamCopyRateView();
			// ShowAwardAnim itself schedules the later steps, so the whole reveal starts from this
			// one delay.
			vp_Timer.In(0.5f, ShowAwardAnim);

            string Backmusic = Singleton<MapControl>.Instance.GetMapBackMusicName(AppMap.Instance.mapParser.MapId, AppMap.Instance.mapParser.Phase);
            SoundMgr.Instance.Stop(Backmusic,false);
        }

        /// <summary>
        /// Drops this showing's card and award state and removes any UI effects started by the
        /// view.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            EffectMgr.Instance.RemoveAllUIEffect();
            openCardList.Clear();
            cards.Clear();
            awards = null;
            grid = null;
            showNumAnim = false;
        }
        /// <summary>
        /// 初始化界面
        /// </summary>
        private void InitAwardUI()
        {
            btn_damage.label.text = LanguageManager.GetWord("CopyAwardView_100");
            btn_damage.onClick = DamageOnClick;
            awards = Singleton<AwardMode>.Instance.award;
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(awards.copyId);

            // Exploration copies show the earned grade as up to three star icons; other copies
            // show the map's target time and a fixed 3-star line.
            if (Singleton<ExplorationMode>.Instance.isExplorationCopy(awards.copyId)) // 探索副本
            {
                bottomLabelsGo1.SetActive(false);
                bottomLabelsGo2.SetActive(true);
                NGUITools.FindInChild<UILabel>(bottomLabelsGo2, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_200"), string.Format("[03cc04]{0}[-]", awards.grade.ToString()));

                // Child i is shown only when i is within the grade. For example, grade 2 turns on
                // children 2 and 1 and hides 3.
                for (int i = 3; i > 0; i--)
                {
                    NGUITools.FindChild(bottomLabelsGo2, i.ToString()).SetActive(i <= awards.grade);
                }
            }
            else
            {
                bottomLabelsGo1.SetActive(true);
                bottomLabelsGo2.SetActive(false);

                // The target time is the first integer parsed from mapVo.evaluation, formatted as
                // minutes and seconds.
                string timeStr = string.Format("[03cc04]{0}[-]", TimeUtil.GetTimeMmss(StringUtils.GetArrayStringToInt(mapVo.evaluation)[0]));
                NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "time").text = string.Format(LanguageManager.GetWord("CopyAwardView_300"), timeStr);
                NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_400"), string.Format("[03cc04]{0}[-]", 3));
            }

            // Resets every flag and hides every later section, so each opening starts from the
            // same state before the timed reveals turn sections back on.
            showNumAnim = false;
            
            hadDraw = false;
            hadShuffle = false;
            txtTile.text = LanguageManager.GetWord("CopyAwardView_500");     
            star2.SetActive(false);
            star3.SetActive(false);
            awardLabelsGo.SetActive(false);
            bottomGo.SetActive(false);
            awardItemsGo.SetActive(false);
            cardsObj.SetActive(false);


            txtRoleExp.text = "0";
            txtTrumpExp.text = "0";
            txtGold.text = "0";


            // The labels start at "0" and count up to the awarded totals once ShowTxtAward sets
            // showNumAnim.
            tweenVarRoleExp = new TweenVar(0, awards.exp, 2);
            tweenVarTrumpExp = new TweenVar(0, awards.trump_exp, 2);
            tweenVarGold = new TweenVar(0, awards.gold, 2);
        }
        /// <summary>
        /// Pushes the three tweened values into their labels, truncated to int, each frame. The
        /// animation stops once all three labels read exactly the award totals.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (showNumAnim)
            {
                txtRoleExp.text = ((int)tweenVarRoleExp.Update(Time.deltaTime)).ToString();
                txtTrumpExp.text = ((int)tweenVarTrumpExp.Update(Time.deltaTime)).ToString();
                txtGold.text = ((int)tweenVarGold.Update(Time.deltaTime)).ToString();

                if (txtRoleExp.text == awards.exp.ToString() && txtTrumpExp.text == awards.trump_exp.ToString() && txtGold.text == awards.gold.ToString())
                {
                    showNumAnim = false;
                }
            }
        }

        /// <summary>
        /// 显示奖励动画
        /// </summary>
        private void ShowAwardAnim()
        {
            // Any exception from the star animation is caught, so the camera reset and the two
            // timers below still run.
            try
            {
                ShowStars();
            }
            catch (Exception)
            {
            }

            Singleton<MapControl>.Instance.MyCamera.toNormal();

            // These delays count from this call, so with the 0.5s open delay the labels appear at
            // 1.1s and the drops at 1.5s.
            vp_Timer.In(0.6f, ShowTxtAward);
            vp_Timer.In(1.0f, ShowDrogItem);
        }

        /// <summary>
        /// Plays the star for each earned grade, 0.3s apart: grade 3 plays star1 at once, star2 at
        /// 0.3s and star3 at 0.6s. When a star's tween ends, its matching "30042" object under the
        /// gray star is shown.
        /// </summary>
        private void ShowStars()
        {
            tweenScaleTop.PlayForward();

            if (awards.grade >= 1)
            {
                EventDelegate.Add(tweenStar1.onFinished, delegate()
                {
                    FindChild("win/top/stars/gray1/30042").SetActive(true);
                });

                star1.SetActive(true);
                tweenStar1.PlayForward();
                SoundMgr.Instance.PlayUIAudio("3013", 0, false);
            }

            if (awards.grade >= 2)
            {
                vp_Timer.In(0.3f, delegate()
                {
                    EventDelegate.Add(tweenStar2.onFinished, delegate()
                    {
                        FindChild("win/top/stars/gray2/30042").SetActive(true);
                    });

                    star2.SetActive(true);
                    tweenStar2.PlayForward();
                    SoundMgr.Instance.PlayUIAudio("3013", 0, true);
                });
            }

            if (awards.grade >= 3)
            {
                vp_Timer.In(0.60f, delegate()
                {
                    EventDelegate.Add(tweenStar3.onFinished, delegate()
                    {
                        FindChild("win/top/stars/gray3/30042").SetActive(true);
                    });

                    star3.SetActive(true);
                    tweenStar3.PlayForward();
                    SoundMgr.Instance.PlayUIAudio("3013", 0, true);
                });
            }
        }


        /// <summary>
        /// Shows the award labels with the clear time and starts the count-up in Update.
        /// </summary>
        private void ShowTxtAward()
        {
            awardLabelsGo.SetActive(true);
            txtTime.text = LanguageManager.GetWord("CopyAwardView_600") + TimeUtil.GetTimeMmss((int)awards.time);
            showNumAnim = true;
        }

        /// <summary>
        /// Fills the drop grid with the first-pass item, the three-star-pass item and the regular
        /// drops. It centres the row when it is narrower than the clip area, then plays the
        /// first-pass tags in sequence before showing the bottom buttons.
        /// </summary>
        private void ShowDrogItem()
        {
            awardItemsGo.SetActive(true);

            TweenPlay twp1 = null, twp2 = null;
            if (awards.isFirstPass && awards.firstRewardList.Count > 0)
            {
                // Reparenting into the grid makes the first-pass item lay out with the cloned drop
                // items when the grid repositions.
                firstPassItem1.transform.parent = grid.gameObject.transform;
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(firstPassItem1).initContainer();
                ic.setGoods(awards.firstRewardList[0].goodsId);
                ic.setItemCount(awards.firstRewardList[0].num);
                ic.updateGoodsSprite();
                firstPassTag1.GetComponent<UISprite>().spriteName = "copy_first";
                twp1 = NGUITools.AddMissingComponent<TweenPlay>(firstPassTag1);
                // The tag is hidden here and shown again only when its timed animation starts.
                firstPassTag1.SetActive(false);
            }
            if (awards.isFirstThreeStarPass && awards.soul > 0)
            {
                firstPassItem2.transform.parent = grid.gameObject.transform;
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(firstPassItem2).initContainer();
                ic.setGoods(900005);
                ic.setItemCount((uint)awards.soul);
                ic.updateGoodsSprite();
                firstPassTag2.GetComponent<UISprite>().spriteName = "copy_first3";
                twp2 = NGUITools.AddMissingComponent<TweenPlay>(firstPassTag2);
                firstPassTag2.SetActive(false);
            }
            if (awards.dropList.Count > 0)
            {
                addDropGoods();
            }

            UIPanel panel = FindInChild<UIPanel>("win/awardItems/drogScrollView");     
            scrollView.ResetPosition();
            grid.Reposition();
            TweenPosition tp = FindInChild<TweenPosition>("win/awardItems");
            // Centres a short row. For example, cellHeight 100 with 3 children in a 500-wide clip
            // region gives an offset of (500 - 300) / 2 = 100.
            if (grid.cellHeight * grid.transform.childCount < panel.finalClipRegion.z)
            {
                grid.transform.localPosition = new Vector3((panel.finalClipRegion.z - grid.cellHeight * grid.transform.childCount) / 2, 0);
            }

            // Tag timing starts after the awardItems tween. With a duration of 0.5, tag1 plays at
            // 0.5, tag2 at 0.7, and the final restore runs at 0.95.
            float time = tp.duration;
            if (twp1)
            {
                vp_Timer.In(time, delegate()
                {
                    topMask.SetActive(true);
                    firstPassTag1.transform.parent = topMask.transform;
                    firstPassTag1.SetActive(true);
                    twp1.PlayForward();
                });
                time += 0.2f;
            }
            if (twp2)
            {
                firstPassTag2.SetActive(false);
                vp_Timer.In(time, delegate()
                {
                    topMask.SetActive(true);
                    firstPassTag2.transform.parent = topMask.transform;
                    firstPassTag2.SetActive(true);
                    twp2.PlayForward();
                });
                time += 0.25f;
            }

            // Moves both tags back under their items and toggles each one off and on. It then
            // hides the mask and shows the bottom buttons, which holds back the close button until
            // the reveal is over.
            vp_Timer.In(time, delegate()
            {
                firstPassTag1.transform.parent = firstPassItem1.transform;
                firstPassTag1.SetActive(false);
                firstPassTag1.SetActive(true);
                firstPassTag2.transform.parent = firstPassItem2.transform;
                firstPassTag2.SetActive(false);
                firstPassTag2.SetActive(true);
                topMask.SetActive(false);

                bottomGo.SetActive(true);
            });
        }
        
        /// <summary>
        /// Starts the GuideFirstFight1 guide only on map 20011, only when no guide is already
        /// showing, and only while this view is active.
        /// </summary>
        private void CheckGuide()
        {
            if (MeVo.instance.mapId == 20011 && !Singleton<com.game.module.Guide.GuideModel>.Instance.IsShowGuide && this.gameObject.activeInHierarchy)
            {
                GuideManager.Instance.CurrentGuideType = GuideType.GuideFirstFight1;
                GuideBase guide = GuideManager.Instance.GetGuideLogic(GuideType.GuideFirstFight1);
                guide.BeginGuide();
            }
        }
        /// <summary>
        /// 再次战斗
        /// </summary>
        /// <param name="go"></param>
        private void FightAgainOnClick(GameObject go)
        {
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(awards.copyId);

            int winAction = 67;
            Singleton<CopyMode>.Instance.SetAfterExitCopyOpenPanel(winAction, awards.copyId);
            CloseOnClick(null);
        }

        private void DamageOnClick(GameObject go)
        {
            Singleton<DamageInfoView>.Instance.OpenView();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="go"></param>
        private void CloseOnClick(GameObject go)
        {
            if (!hadDraw)
            {
                btn_ok.SetActive(false);
                btn_damage.SetActive(false);
                txtTile.text = LanguageManager.GetWord("CopyAwardView_700");
                playCardsAnim();
                playShowRateCard();
            }
            else
            {
                if (Singleton<AwardMode>.Instance.isTestMode)
                {
                    CloseView();
                }
                else
                {
                    Singleton<AwardMode>.Instance.getReward();
                    Singleton<AwardControl>.Instance.AwardEnd();
                }
            }
        }

        /// <summary>
        /// 每张牌的事件
        /// </summary>
        /// <param name="go"></param>
        private void CardsOnClick(GameObject go)
        {
            if (!hadShuffle || hadDraw)
            {
                return;
            }
            if (openCardList.Count < awards.canDrawCount)
            {
                Transform t = go.transform.parent;
                t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y + 20);
                openOneCards(t.gameObject, true);

                if (openCardList.Count >= awards.canDrawCount)
                {
                    openAllCards();
                    hadDraw = true;
                }
            }
        }

        /// <summary>
        /// Turns over every card not yet opened, without the pick effect. It then brings back the
        /// buttons; on copy maps the damage button becomes the fight-again button.
        /// </summary>
        private void openAllCards()
        {
            for (int i = 0; i < cards.Count; i++)
            {
                if (openCardList.IndexOf(i) == -1)
                    openOneCards(cards[i].gameObject);
            }
			
            btn_ok.SetActive(true);
            btn_damage.SetActive(true);

			SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(awards.copyId);
			if (CopyMode.isCopyMap (mapVo))
            {
                btn_damage.label.text =LanguageManager.GetWord("CopyAwardView_800");
                btn_damage.onClick = FightAgainOnClick;
            }
        }

        /// <summary>
        /// Opening an already open slot does nothing. The face shown comes from cardList in the
        /// order cards are opened: the k-th card opened shows cardList[k-1], whatever its slot.
        /// This replaces the item that showDrawItem placed there.
        /// </summary>
        private void openOneCards(GameObject card, bool playEffect = false)
        {
            int cardIndex = int.Parse(card.name) - 1;
            if (openCardList.IndexOf(cardIndex) != -1)
            {
                return;
            }

            curGuideIndex++;
            uint goodsId = awards.cardList[openCardList.Count].goodsId;
            uint num = awards.cardList[openCardList.Count].num;

            GameObject item = FindChild("cards/" + card.name + "/kapai/item");
            ItemContainer ic = item.GetComponent<ItemContainer>();
            ic.setGoods(goodsId);
            ic.setItemCount(num);
            ic.updateGoodsSprite();

            UILabel label = FindInChild<UILabel>("cards/" + card.name + "/kapai/itemName");

            string name;
            Color color;
            GoodsConst.GetNameColor(goodsId, out name, out color);
            label.text = name;
            label.color = color;

            // Must come after the cardList lookup above, which uses the count before this card is
            // added.
            openCardList.Add(cardIndex);

            playCardOpenOrCloseAnim(cards[cardIndex].gameObject, true, playEffect);
            SoundMgr.Instance.PlayUIAudio("3014", 0, false);
        }

        
        /// <summary>
        /// 添加通关掉落道具
        /// </summary>
        private void addDropGoods()
        {
            for (int i = 0; i < awards.dropList.Count; i++)
            {
                uint goodsId = awards.dropList[i].goodsId;
                uint num = awards.dropList[i].num;

                GameObject obj = UnityEngine.Object.Instantiate(baseItemObj) as GameObject;
                obj.SetActive(true);
                obj.transform.parent = grid.gameObject.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.name = goodsId.ToString();

                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(obj).initContainer();
                ic.setGoods(goodsId);
                ic.setItemCount(num);
                ic.updateGoodsSprite();              
            }
        }

        /// <summary>
        /// 播放翻牌动画
        /// </summary>
        private void playCardsAnim()
        {
            showDrawItem();

            // The card loop assumes exactly five cards. tp is declared inside the loop, so each
            // delayed callback keeps its own card's tween.
            EventDelegate.Callback call = delegate()
            {
			    vp_Timer.In(0.5f, delegate()
			    {
			        for(int i = 0; i<5; i++)
			        {
			            TweenPosition tp = cards[i].GetComponent<TweenPosition>();
			            // With a tween duration of 0.3, the reverse starts 0.5s after the forward
			            // and hadShuffle becomes true 0.3s after that.
			            vp_Timer.In(tp.duration + 0.2f, delegate()
			            {
			                tp.PlayReverse();
				            vp_Timer.In(tp.duration, delegate()
				            {
				                hadShuffle =true;
				            });
			            });

                        playCardOpenOrCloseAnim(cards[i].gameObject, false);
			            tp.PlayForward();
			        }                    
                    SoundMgr.Instance.PlayUIAudio("3014", 0, false);
			     });      
			};
            // Puts every card back to the 30043 effect and hides 30044. The open animation
            // switches a card to 30044 when it turns face up.
            for (int i = 0; i < 5; i++)
            {
                NGUITools.FindChild(cardsObj, (i + 1) + "/effect/30044").SetActive(false);
                NGUITools.FindChild(cardsObj, (i + 1) + "/effect/30043").SetActive(true);
            }

            awardLabelsGo.SetActive(false);
            awardItemsGo.SetActive(false);
            cardsObj.SetActive(true);

            TweenPosition tweenPosition = cardsObj.GetComponent<TweenPosition>();
            // Added as a one-shot callback, so it fires only for this slide.
            tweenPosition.AddOnFinished(new EventDelegate(call), true);
            tweenPosition.PlayForward();
        }

        /// <summary>
        /// Prepares a loaded card effect to loop on the TopUI layer at a fixed small scale and flat
        /// z, and keeps it in cardEffect30043List.
        /// </summary>
        private void cardEffectLoadCallBack1(GameObject go)
        {
            if (cardEffect30043List == null)
            {
                cardEffect30043List = new List<GameObject>();
            }
            cardEffect30043List.Add(go);
            EffectControler ec = go.GetComponent<EffectControler>();
            ec.SetLoop(true);
            NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
            go.transform.localScale = new Vector3(0.00366f, 0.00366f);
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 0);
        }
        /// <summary>
        /// Same setup as cardEffectLoadCallBack1, but on the Viewport layer and without recording
        /// the object.
        /// </summary>
        private void cardEffectLoadCallBack2(GameObject go)
        {
            EffectControler ec = go.GetComponent<EffectControler>();
            ec.SetLoop(true);
            NGUITools.SetLayer(go, LayerMask.NameToLayer("Viewport"));
            go.transform.localScale = new Vector3(0.00366f, 0.00366f);
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 0);
        }

        /// <summary>
        /// Flips a card by squashing x scale to 0 (vecZero is (0,1,1)) and growing the other face
        /// back to 1. Opening squashes the back and then grows the front; closing does the reverse.
        /// The second face starts from a one-shot finish callback, so the two halves play one after
        /// the other.
        /// </summary>
        private void playCardOpenOrCloseAnim(GameObject card, bool isOpen, bool playEffect = false)
        {
            GameObject beimian = NGUITools.FindChild(card, "Beimian");
            GameObject kapai = NGUITools.FindChild(card, "kapai");
            TweenScale ts1 = beimian.GetComponent<TweenScale>();
            TweenScale ts2 = kapai.GetComponent<TweenScale>();
            TweenScale ts3 = NGUITools.FindInChild<TweenScale>(card,"effect");

            Vector3 vecZero = new Vector3(0, 1, 1);
            // Resetting the tweens first lets the same card flip again with the new from and to
            // values.
            ts1.ResetToBeginning();
            ts2.ResetToBeginning();
            ts3.ResetToBeginning();
            if (isOpen)
            {
                beimian.transform.localScale = ts1.from = Vector3.one;
                ts1.to = vecZero;
                kapai.transform.localScale = ts2.from = vecZero;
                ts2.to = Vector3.one;
                EventDelegate.Add(ts1.onFinished, delegate()
                {
                    ts2.PlayForward();
                    ts3.PlayReverse();
                    // Only a card the player picked turns off its 30043 effect; cards revealed by
                    // openAllCards keep it.
                    if (playEffect)
                    {
                        NGUITools.FindChild(card, "effect/30043").SetActive(false);
                    }
                    NGUITools.FindChild(card, "effect/30044").SetActive(true);
                }, true);
                ts1.PlayForward();
                ts3.PlayForward();
            }
            else
            {
                beimian.transform.localScale = ts1.from = vecZero;
                ts1.to = Vector3.one;
                kapai.transform.localScale = ts2.from = Vector3.one;
                ts2.to = vecZero;
                EventDelegate.Add(ts2.onFinished, delegate()
                {
                    ts1.PlayForward();
                    ts3.PlayReverse();
                }, true);
                ts2.PlayForward();
                ts3.PlayForward();
            }
        }
        /// <summary>
        /// 显示翻牌的物品
        /// </summary>
        private void showDrawItem()
        {
            GameObject item;
            uint goodsId;
            uint num;
            string name;
            Color color;

            int[] arr = getRandomArr();
            
            for (int i = 0; i < awards.cardList.Count; i++)
            {
                goodsId = awards.cardList[arr[i]].goodsId;
                num = awards.cardList[arr[i]].num;

                item = FindChild("cards/" + (i + 1) + "/kapai/item");
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
                ic.setGoods(goodsId);
                ic.setItemCount(num);
                ic.updateGoodsSprite();


                UILabel label = FindInChild<UILabel>("cards/" + (i + 1) + "/kapai/itemName");

                // Looks up the goods as an item or an equipment record to name the label;
                // GetNameColor then sets the label's final text and color.
                if (GoodsConst.IsBaseGoods(goodsId))
                {
                    SysItemVo itemBase = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                    label.text = itemBase.name;
                }
                else
                {
                    SysEquipVo equipBase = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId);
                    label.text = equipBase.name;
                }
                GoodsConst.GetNameColor(goodsId, out name, out color);
                label.text = name;
                label.color = color;
            }
        }

        /// <summary>
        /// Fisher-Yates shuffle of 0 to 4. Unity's integer Range excludes its max, so loc falls
        /// between 0 and i. For example, loc 1 at i = 4 gives {0,4,2,3,1}.
        /// </summary>
        public int[] getRandomArr()
        {
            int[] arr = new int[] { 0, 1, 2, 3, 4 };
            for (int i = arr.Length - 1; i > 0; i--)
            {
                int loc = UnityEngine.Random.Range(0, i + 1);
                int temp = arr[i];
                arr[i] = arr[loc];
                arr[loc] = temp;
            }
            return arr;
        }
		#region 组队评级

		/// <summary>
		/// Only team copy maps use the grade panel. Row i shows member i's grade, name and damage.
		/// Every member except the local player, matched by name, gets a button that stores the
		/// member id in its name for dianZan. The local player's grade then picks the summary line.
		/// </summary>
		private void showTeamCopyRateView()
		{
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(awards.copyId);
            if (mapVo.type == (byte)MapType.COPY && mapVo.subtype == (byte)CopyType.TEAM_COPY_MAP)
            {
				List<PMemberGrade> memberGrade =Singleton<TeamCopyMode>.Instance.teamCopyRateList;
				if(memberGrade.Count>0)
				{
					teamCopyRate.SetActive(true);
					UInt32 type =0;
					for(int i =0; i<memberGrade.Count;i++)
					{
						NGUITools.FindInChild<UILabel>(teamCopyRate, i + "/pinji").text = getRateColor (memberGrade [i].grade);
						NGUITools.FindInChild<UILabel>(teamCopyRate, i + "/name").text = memberGrade [i].name;
						NGUITools.FindInChild<UILabel>(teamCopyRate, i + "/shuchu").text = LanguageManager.GetWord("CopyAwardView_900") + memberGrade [i].damage.ToString();
                        if (memberGrade[i].name != MeVo.instance.Name)
                        {
                            Button btn = NGUITools.FindInChild<Button>(teamCopyRate, i + "/zan");
                            btn.name = memberGrade[i].id.ToString();
                            btn.SetActive(true);
                            btn.onClick = dianZan;
                        }
                        else
                            type = memberGrade[i].grade;
					}
					showRateCard(type,txtShuchupinji);
				}          
            }
            else
            {
                teamCopyRate.SetActive(false);
            }
		}
        /// <summary>
        /// Grade 4 or more and grade 3 get a gold line with the grade's enum name and their own
        /// word. Below 3, the label is hidden, which also stops playShowRateCard.
        /// </summary>
        private void showRateCard(uint type, UILabel txtShuchupinji)
		{
				if (type >= 4)
				{
                    txtShuchupinji.text = "[FED600]" + ((CopyDamageRateEnum)type) + LanguageManager.GetWord("CopyAwardView_1000") + "[-]";
				}
				else if (type >= 3)
				{
                    txtShuchupinji.text = "[FED600]" + ((CopyDamageRateEnum)type) + LanguageManager.GetWord("CopyAwardView_1100") + "[-]";
				}
				else
				{
                    NGUITools.SetActive(txtShuchupinji, false);
				}
		}
		/// <summary>
		/// Maps grade 4, 3 and 2 to coloured S, A and B. Any other value, including values above 4,
		/// shows a green C.
		/// </summary>
		private string getRateColor(byte rateNum)
		{
			switch (rateNum)
			{
				case 4:
                    return "[FED600]S[-]";
				case 3:
                    return "[B258F7]A[-]";
				case 2:
                    return "[1094df]B[-]";
				default:
                    return "[03cc04]C[-]";
			}
		}
        /// <summary>
        /// Sends the request with the member id stored in the button's name, then hides the button
        /// so it cannot be sent twice.
        /// </summary>
        private void dianZan(GameObject go)
        {
            Singleton<TeamCopyMode>.Instance.Request49_15(UInt64.Parse(go.name));
            go.SetActive(false);
        }
        /// <summary>
        /// Slides the summary line in only when showRateCard left it active.
        /// </summary>
        private void playShowRateCard()
        {
            if (txtShuchupinji.gameObject.activeSelf)
            {
                TweenPosition tweenPosition = FindInChild<TweenPosition>("teamCopyRate/teamCopyTxt");
                tweenPosition.PlayForward();
            }
        }
        #endregion
    }
}
