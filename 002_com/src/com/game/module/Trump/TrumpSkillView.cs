/*
 * Drives the skill panel of one trump: three normal skill slots with lock state, level, upgrade
 * cost and a pulsing arrow, a talent slot with a star row, and the skill point counter with its
 * refill countdown. initView must run first to cache the child widgets, and callers must set
 * currentTrumpVo before SetPetSkill, since the talent slot, tooltips and upgrade checks read that
 * field rather than the argument. Presses open or close the shared TrumpSkillTips. Upgrade and buy
 * clicks check gold and points locally before sending requests through TrumpControl, and all point
 * data is read from the TrumpMode singleton. UpdateTimeInfo accumulates Time.deltaTime, so it
 * works when called every frame, and it re-requests points once the countdown ends.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Waiting;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;

using UnityEngine;

namespace Com.Game.Module.Trump
{
    class TrumpSkillView
    {
        public GameObject gameObject;
        public Button GuideSkillButton;
        private UILabel _timeLabel;
        private UILabel _pointLabel;
        private Button _btnBuySkillPoint;
        /// <summary>
        /// Indices 0 to 2 hold the normal skill slots named 1 to 3, and index 3 holds the talent
        /// slot, which initView adds after its loop.
        /// </summary>
        private List<GameObject> skillObjs;
        public TweenPlay tweenPlay;
        public com.game.vo.TrumpVo currentTrumpVo;
        /// <summary>
        /// Seconds spent waiting since the last refill request after the countdown ended; zero
        /// means a new request is due.
        /// </summary>
        private float timeTemp = 0;

        public void initView(GameObject go)
        {
            gameObject = go;
            tweenPlay = NGUITools.FindInChild<TweenPlay>(gameObject, string.Empty);
            _timeLabel = NGUITools.FindInChild<UILabel>(gameObject, "time");
            _pointLabel = NGUITools.FindInChild<UILabel>(gameObject, "pointvalue");
            _btnBuySkillPoint = NGUITools.FindInChild<Button>(gameObject, "add");
            skillObjs = new List<GameObject>();
            skillObjs.Add(NGUITools.FindChild(gameObject, "1"));
            skillObjs.Add(NGUITools.FindChild(gameObject, "2"));
            skillObjs.Add(NGUITools.FindChild(gameObject, "3"));
            GuideSkillButton = NGUITools.FindChild(gameObject, "1/add").GetComponent<Button>();
            foreach(GameObject obj in skillObjs)
            {
                UIWidgetContainer container = NGUITools.FindInChild<UIWidgetContainer>(obj, string.Empty);
                // The press handler parses the pressed object's name as a 1-based skill position,
                // so these slots must keep the names 1 to 3.
                container.onPress = OnSkillPress;
            }
            // Added after the loop so the talent slot gets OntalentPress instead of OnSkillPress,
            // whose int.Parse would throw on this name.
            skillObjs.Add(NGUITools.FindChild(gameObject, "tianfu"));
            UIWidgetContainer container2 = NGUITools.FindInChild<UIWidgetContainer>(gameObject, "tianfu");
            container2.onPress = OntalentPress;
        }
        
        public void SetPetSkill(com.game.vo.TrumpVo trump)
        {
            // Entry i goes to slot i+1; only three slot objects exist for normal skills, because
            // index 3 is the talent slot.
            for (int i = 0; i < trump.normalSkillList.Count; i++)
            {
                SetNomalSkillInfo(trump.normalSkillList[i], trump, i + 1);
            }
            for (int i = 0; i < trump.normalSkillList.Count; i++)
            {
                GameObject skillObj = skillObjs[i];
                TweenPosition tweenPosition = NGUITools.FindInChild<TweenPosition>(skillObj, "jiantou");
                if (tweenPosition != null)
                {
                    // Snaps every arrow back to its start point so the ping-pong animation
                    // restarts from the same place after each refresh.
                    tweenPosition.value = tweenPosition.from;
                }
            }
            // Reads currentTrumpVo, not the argument, so that field must already refer to the same
            // trump.
            com.game.data.SysSkillBaseVo talentSkillVo = com.game.manager.BaseDataMgr.instance.GetSysSkillBaseVo(currentTrumpVo.talentSkill);
            NGUITools.FindInChild<UILabel>(skillObjs[3], "name").text = talentSkillVo.name;
            UISprite skillIcnSpr = NGUITools.FindInChild<UISprite>(skillObjs[3], "skillicn");
            skillIcnSpr.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
            skillIcnSpr.spriteName = talentSkillVo.icon.ToString();
            List<GameObject> stars = new List<GameObject>();
            stars.Add(NGUITools.FindChild(gameObject, "tianfu/stars/1"));
            stars.Add(NGUITools.FindChild(gameObject, "tianfu/stars/2"));
            stars.Add(NGUITools.FindChild(gameObject, "tianfu/stars/3"));
            stars.Add(NGUITools.FindChild(gameObject, "tianfu/stars/4"));
            stars.Add(NGUITools.FindChild(gameObject, "tianfu/stars/5"));
            stars.Add(NGUITools.FindChild(gameObject, "tianfu/stars/6"));
            stars.Add(NGUITools.FindChild(gameObject, "tianfu/stars/7"));
            // Shows the first star-count stars out of seven; for example, star 3 activates stars 1
            // to 3 and hides 4 to 7.
            for (int i = 0, length = stars.Count; i < length; i++)
            {
                stars[i].SetActive(i < trump.pTrump.star);
            }
            SetPetSkillPointInfo();
        }

        public void SetNomalSkillInfo(com.game.vo.TrumpNormalSkillVo pskill, com.game.vo.TrumpVo trump, int num)
        {
            GameObject skillObj = skillObjs[num - 1];
            NGUITools.FindInChild<UILabel>(skillObj, "name").text = pskill.skillInfo.name;
            UISprite skillIcnSpr = NGUITools.FindInChild<UISprite>(skillObj, "skillicn");
            skillIcnSpr.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
            skillIcnSpr.normalAtlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
            skillIcnSpr.grayAtlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon_Gray");
            skillIcnSpr.spriteName = pskill.skillInfo.icon.ToString();
            // Restores the normal shader first, so a slot that was locked in an earlier call does
            // not stay gray once it opens.
            com.game.Public.UICommon.UIUtils.ChangeNormalShader(skillIcnSpr, skillIcnSpr.depth);
            Button addbtn = NGUITools.FindInChild<Button>(skillObj, "add");
            UILabel levelTxt = NGUITools.FindInChild<UILabel>(skillObj, "level");
            GameObject suoObj = NGUITools.FindChild(skillObj, "suo");
            UISprite jiantouSpr = NGUITools.FindInChild<UISprite>(skillObj, "jiantou");
            TweenPosition tween = jiantouSpr.GetComponent<TweenPosition>();
            // The arrow tween is created only once per slot and reused; later calls keep its
            // original start and end points.
            if (tween == null)
            {
                tween = TweenPosition.Begin(jiantouSpr.gameObject, 0.5f, new Vector3(jiantouSpr.transform.localPosition.x, jiantouSpr.transform.localPosition.y + 10));
                tween.method = UITweener.Method.EaseInOut;
                tween.style = UITweener.Style.PingPong;
            }
            
            if (!pskill.isOpen)
            {
                // Each locked slot shows its own unlock text, chosen by slot number.
                if (num == 1)
                    levelTxt.text = LanguageManager.GetWord("TrumpSkillView_100");
                else if (num == 2)
                    levelTxt.text = LanguageManager.GetWord("TrumpSkillView_200");
                else if (num == 3)
                    levelTxt.text = LanguageManager.GetWord("TrumpSkillView_300");
                com.game.Public.UICommon.UIUtils.ChangeGrayShader(NGUITools.FindInChild<UISprite>(skillObj, "skillicn"), skillIcnSpr.depth);
                addbtn.SetActive(false);
                suoObj.SetActive(true);
                NGUITools.SetActive(jiantouSpr, false);
            }
            else
            {
                levelTxt.text = "Lv." + pskill.lv;
                addbtn.SetActive(true);
                suoObj.SetActive(false);
                // The upgrade cost is shown on the button itself: red when it exceeds the player's
                // gold, yellow otherwise.
                uint gold = pskill.beiley;
                addbtn.label.text = gold.ToString();
                addbtn.onClick = OnSkillUpgradeClick;
                if (gold > com.game.vo.MeVo.instance.gold)
                {
                    addbtn.label.color = com.game.consts.ColorConst.FONT_RED;
                }else
                {
                    addbtn.label.color = com.game.consts.ColorConst.FONT_YELLOW;
                }
                // The arrow appears only when skillCanUp holds and at least one skill point is
                // left.
                if (skillCanUp(pskill) && Singleton<TrumpMode>.Instance.skillPointInfo.trumpPoint > 0)
                {
                    NGUITools.SetActive(jiantouSpr, true);
                }else
                {
                    NGUITools.SetActive(jiantouSpr, false);
                }
            }
        }

        private bool skillCanUp(com.game.vo.TrumpNormalSkillVo pskill)
        {
            // All three must hold: the cost fits within gold, the skill level is below the trump's
            // level, and it is below TrumpLogic.TrumpSkillMaxLv. A level 5 skill on a level 5
            // trump cannot rise, whatever the gold.
            return pskill.beiley <= com.game.vo.MeVo.instance.gold && pskill.lv < currentTrumpVo.pTrump.level&& pskill.lv < TrumpLogic.TrumpSkillMaxLv;
        }

        public void SetPetSkillPointInfo()
        {
            // While the view is active, UpdateTimeInfo at the end overwrites this text with the
            // bare point count.
            _pointLabel.text = Singleton<TrumpMode>.Instance.skillPointInfo.ToString();
            // With no points left the label turns red and the buy button appears; the button's
            // handler itself refuses to buy while any points remain.
            if (Singleton<TrumpMode>.Instance.skillPointInfo.trumpPoint == 0)
            {
                _pointLabel.color = com.game.consts.ColorConst.FONT_RED;
                _btnBuySkillPoint.SetActive(true);
                _btnBuySkillPoint.onClick = OnBuySkillPointClick;
            }
            else
            {
                _btnBuySkillPoint.SetActive(false);
                _pointLabel.color = com.game.consts.ColorConst.FONT_YELLOW;
            }
            UpdateTimeInfo();
        }

        private void OnSkillPress(GameObject obj, bool press)
        {
            // pos is 1-based and indexes normalSkillList directly.
            int pos = int.Parse(obj.name);
            com.game.vo.TrumpNormalSkillVo skillvo = currentTrumpVo.normalSkillList[pos - 1];
            if (press)
            {
                string desc = "";
                if (currentTrumpVo.SysTrump.control)
                    desc = skillvo.skillInfo.desc;
                else if(skillvo.isOpen)
                    desc =  TrumpLogic.GetSkillDes(skillvo, 0);
                else 
                    desc = TrumpLogic.GetSkillDes(skillvo, (int)skillvo.lv);
                // The tooltip moves down 91 units per slot: slot 1 sits at y 0 and slot 3 at y
                // -182.
                TrumpSkillTips.Instance.ShowNormalSkillTips(skillvo, 0, -(pos - 1) * 91);
            }
            else
            {
                // Releasing the press hides the tooltip, so it shows only while the finger is held
                // down.
                TrumpSkillTips.Instance.CloseView();
            }
        }

        private void OntalentPress(GameObject obj, bool press)
        {
            if (press)
            {
                TrumpSkillTips.Instance.ShowTalentSkillTips(currentTrumpVo, 57, 155);
            }
            else
            {
                TrumpSkillTips.Instance.CloseView();
            }
        }

        public void skillUpdate()
        {
            // Reads the first entry of UpgradedSkill as the 1-based slot of the skill just raised.
            int uPos = (int)Singleton<TrumpMode>.Instance.UpgradedSkill[0];
            NGUITools.FindInChild<UILabel>(skillObjs[uPos - 1], "addtips").text = TrumpLogic.GetSkillAddDes(currentTrumpVo, uPos);
            NGUITools.FindChild(skillObjs[uPos - 1], "addtips").SetActive(true);
            // Activates the bonus label before playing its tween so that the animation is visible.
            NGUITools.FindInChild<TweenPlay>(skillObjs[uPos - 1], "addtips").PlayForward();
        }

        //更新技能点
        public void UpdateTimeInfo()
        {
            if (gameObject != null && gameObject.activeSelf)
            {
                _pointLabel.text = Singleton<TrumpMode>.Instance.skillPointInfo.trumpPoint.ToString();
                // At a count of 20 the timer shows a fixed text instead of a countdown.
                if (Singleton<TrumpMode>.Instance.skillPointInfo.trumpPoint == 20)
                {
                    _timeLabel.text = LanguageManager.GetWord("TrumpSkillView_400");
                }
                else
                {
                    // Seconds left until the next point, taken as the stored end timestamp minus
                    // the current server time.
                    int s = Singleton<TrumpMode>.Instance.skillPointEndTimestamp - com.game.module.SystemData.ServerTime.Instance.Timestamp;
                    if (s <= 0)
                    {
                        //重新请求数据刷新
                        if (timeTemp == 0)
                        {
                            Singleton<TrumpControl>.Instance.SendAddSkillPoint();
                        }
                        timeTemp += Time.deltaTime;
                        if (timeTemp != 0 && timeTemp >= 3)
                        {
                            timeTemp = 0;
                        }

                        // Returns early, so the timer label keeps its last text while the reply is
                        // pending.
                        return;
                    }
                    _timeLabel.text = GetTimeDes(s);
                }
            }
        }

        private void OnSkillUpgradeClick(GameObject obj)
        {
            if (currentTrumpVo != null)
            {
                // The upgrade button sits under the slot object, whose name gives the 1-based
                // position.
                int pos = Int32.Parse(obj.transform.parent.gameObject.name);
                com.game.vo.TrumpNormalSkillVo skillvo = currentTrumpVo.normalSkillList[pos - 1];
                uint gold = skillvo.beiley;
                // Checks run in order: level cap, then gold, then points. Each failing check shows
                // its message and stops.
                if (skillvo.lv >= currentTrumpVo.pTrump.level)
                {
                    MessageManager.Show(LanguageManager.GetWord("TrumpSkillView_500"));
                    return;
                }
                if (gold > com.game.vo.MeVo.instance.gold)
                {
                    // When GoodsConst.isGoldEnough returns false, no message is shown here;
                    // otherwise the local not-enough text appears.
                    if (!com.game.consts.GoodsConst.isGoldEnough((int)gold)) return;
                    MessageManager.Show(LanguageManager.GetWord("TrumpSkillView_600"));
                    return;
                }
                if (Singleton<TrumpMode>.Instance.skillPointInfo.trumpPoint <= 0)
                {
                    MessageManager.Show(LanguageManager.GetWord("TrumpSkillView_700"));
                    // With no points left, the buy prompt opens right after the message; passing
                    // null works because that handler never reads its argument.
                    OnBuySkillPointClick(null);
                    return;
                }
                // The slot position is sent as a byte, and the id is narrowed by TrumpVo.long2int.
                Singleton<TrumpControl>.Instance.SendUpSkill(currentTrumpVo.pTrump.location, com.game.vo.TrumpVo.long2int(currentTrumpVo.Id), (byte)pos);
                // Hands the clicked button to WaitingView.DelayOpenView while the reply is
                // pending.
                Singleton<WaitingView>.Instance.DelayOpenView(obj.GetComponent<Button>());
            }
        }

        private void OnBuySkillPointClick(GameObject go)
        {
            // Buying is offered only at zero points, which matches when SetPetSkillPointInfo shows
            // the button.
            if (Singleton<TrumpMode>.Instance.skillPointInfo.trumpPoint != 0)
            {
                return;
            }
            if (Singleton<TrumpMode>.Instance.skillPointInfo.remainTimes <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpSkillView_800"));
                return;
            }
            string p1 = Singleton<TrumpMode>.Instance.skillPointInfo.nextPrice.ToString();
            string p2 = Singleton<TrumpMode>.Instance.skillPointInfo.remainTimes.ToString();
            // The arguments fill the localized prompt in order: next price, the fixed 10, and
            // remaining purchases.
            string[] s = new string[] { p1, "10", p2 };
            // Confirming calls buySkillPoint; the cancel button passes no callback.
            com.game.Public.Confirm.ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("PetView.BuySkillPoint", s), "BUY_TRUMP_SKILLPOINT", buySkillPoint, LanguageManager.GetWord("ConfirmView.BuyVigourButton"), null, LanguageManager.GetWord("ConfirmView.Cancel"));

        }

        private void buySkillPoint()
        {
            Singleton<TrumpControl>.Instance.SendBuySkillPoint();
            Singleton<WaitingView>.Instance.DelayOpenView(_btnBuySkillPoint);
        }

        private string GetTimeDes(int s)
        {
            if (s > 0)
            {
                // Splits the time into zero-padded minutes and seconds: 125 gives (02:05). Minutes
                // are not wrapped into hours, so 3725 gives (62:05).
                int m = s / 60;
                s = s % 60;
                string mStr = m.ToString();
                if (m < 10)
                {
                    // Adding the int 0 to a string prepends the character 0.
                    mStr = 0 + mStr;
                }
                string sStr = s.ToString();
                if (s < 10)
                {
                    sStr = 0 + sStr;
                }
                return "(" + mStr + ":" + sStr + ")";
            }
            // Zero or negative input shows (00:00).
            return "(00:00)";
        }

        public void PlayForward()
        {
            tweenPlay.PlayForward();
        }

        public void PlayReverse()
        {
            tweenPlay.PlayReverse();
        }

        public void clear()
        {
            // After this, OnSkillUpgradeClick ignores clicks until a trump is set again.
            currentTrumpVo = null;
        }
    }
}
