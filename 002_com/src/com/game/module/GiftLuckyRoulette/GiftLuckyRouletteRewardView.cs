/*
 * Plays the reveal of a ten-draw result. Ten icon slots fly out to points on a ring one after
 * another; each finished tween shows an effect and activates the next lower slot, until slot 0
 * finishes and the view may close. Results arrive through OpenView(reward), which stores them
 * before opening so Init can start the reveal, or replays the reveal through InitItem if the view
 * is already open. The again button spends ten draws and sends another ten-draw request. On close,
 * the shown rewards are written to the roulette's log under the player's name and the main view's
 * log is refreshed.
 */
using com.game.consts;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.module.TurnPlate;
using com.game.sound;
using com.game.vo;
using System.Collections.Generic;
using UnityEngine;
using PCustomDataType;
using com.game.Public.Confirm;

namespace com.game.module.GiftLuckyRoulette
{
    public class GiftLuckyRouletteRewardView : BaseView<GiftLuckyRouletteRewardView>
    {
        /// <summary>
        /// Callback type run by CheckItem after its sound.
        /// </summary>
        delegate void CallBack();

        #region Template method

        public override string url { get { return "UI/GiftLuckyRoulette/GiftLuckyRouletteRewardView.assetbundle"; } }

        public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }

        public override bool isDestroy { get { return true; } }

        public override bool IsFullUI { get { return true; } }

        #endregion

        private GameObject items;
        /// <summary>
        /// Rotation tween whose duration is 0.5 s while items are revealed and 1 s once the reveal
        /// ends.
        /// </summary>
        private TweenRotation pic2tr;
        /// <summary>
        /// Gates both buttons; it is false from InitItem until the slot 0 tween has finished.
        /// </summary>
        private bool canClose = false;
        /// <summary>
        /// Set by OpenView(reward) before the view opens; DelayInitItem and HandleBeforeCloseView
        /// read this field.
        /// </summary>
        private List<PKeyValue> reward;
        private PLuckyRoulette pvo;
        private UILabel rouletteNum;
        private UILabel linshiNum;
        private Button btn_again;
        private EffectControler _effectBgControler;
        protected override void Init()
        {
            // The view reads the roulette selected in the mode, so currRouletteVO must be set
            // before opening.
            this.pvo = Singleton<GiftLuckyRouletteMode>.Instance.currRouletteVO;
            items = FindChild("icon");
            pic2tr = FindInChild<TweenRotation>("pic2");
            int count = 10;
            rouletteNum = FindInChild<UILabel>("price");
            rouletteNum.text = string.Format(LanguageManager.GetWord("GiftLuckyRouletteView_300"), pvo.count, pvo.sum);
            linshiNum = FindInChild<UILabel>("linshi");
            NGUITools.SetActive(linshiNum, false);
            if (pvo.type == GiftLuckyRouletteMode.Linshi_LUNPAN)
            {
                NGUITools.SetActive(linshiNum, true);
                // Shows price times ten, the cost of one ten-draw.
                linshiNum.text = LanguageManager.GetWord("GiftLuckyRouletteRewardView_100") + pvo.price * 10;
            }   
            for (int i = 0; i < count; i++)
            {
                // Slots are numbered against the angle step: slot 9 gets angle 0, and slot 0 gets
                // the last step.
                int position = count - i - 1;
                TweenPosition tp = NGUITools.AddMissingComponent<TweenPosition>(FindChild("icon/" + position));
                tp.transform.localScale = new Vector3(0.7f,0.7f);
                // Ten equal steps of 36°. With sine for x and cosine for y, i = 0 lands at (0,
                // 165) straight above the centre, and later steps go clockwise.
                float angle = 2 * Mathf.PI * i / count;
                tp.to.x = 165 * Mathf.Sin(angle);
                tp.to.y = 165 * Mathf.Cos(angle);
                tp.method = UITweener.Method.EaseIn;
                tp.duration = 0.2f;
                // Slot 0 is last in the chain, so its finish re-enables closing and slows the
                // rotation.
                if (position == 0)
                {
                    tp.AddOnFinished(new EventDelegate(()=>
                    {
                        EffectMgr.Instance.CreateUIEffect("30011",Vector3.zero,null,true,delegate(GameObject obj)
                        {
                            obj.transform.position = tp.transform.position;
                            NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
                        });
                        CheckItem(0, () =>
                        {
                            canClose = true;
                            pic2tr.duration = 1f;
                        });
                    }));
                }
            }
            FindInChild<Button>("btn_ok").onClick = delegate(GameObject obj)
            {
                if (canClose)
                {
                    this.CloseView();
                }
            };
            btn_again = FindInChild<Button>("btn_again");
            // Again needs at least ten draws left.
            btn_again.isEnabled = pvo.count >= 10;
            btn_again.onClick = delegate(GameObject obj)
            {
                if (canClose)
                {
                    // When isDiamEnough returns false the click stops here; the callback given to
                    // it closes this view and the main roulette view.
                    if (!GoodsConst.isDiamEnough((int)(pvo.price * 10), () =>
                    {
                        this.CloseView();
                        Singleton<GiftLuckyRouletteView>.Instance.CloseView();
                    })) { return; }
                    // The count is reduced locally before the request, so the label and button
                    // reflect the spend at once.
                    pvo.count -= 10;
                    btn_again.isEnabled = pvo.count >= 10;
                    Singleton<GiftLuckyRouletteControl>.Instance.SendOpenTenRoulette(pvo.id);
                    rouletteNum.text = string.Format(LanguageManager.GetWord("GiftLuckyRouletteView_300"), pvo.count, pvo.sum);
                }
            };
            EffectMgr.Instance.CreateUIEffect("30038", gameObject.transform.position, null, true, delegate(GameObject obj)
            {
                _effectBgControler = obj.GetComponent<EffectControler>();
                // The effect is created asynchronously. If the view has already closed it is
                // cleared at once; otherwise HandleBeforeCloseView clears it.
                if (!IsOpened)
                {
                    _effectBgControler.Clear(true);//关闭的时候才会执行
                    _effectBgControler = null;
                }
            });
            // Chains the reveal: when slot i finishes, slot i - 1 is activated, so its tween,
            // already started in DelayInitItem, begins to move.
            for (int i = count - 1; i > 0; i--)
            {
                TweenPosition tp = FindInChild<TweenPosition>("icon/" + i);
                // j is copied per pass so each closure keeps its own slot number rather than the
                // shared loop variable.
                int j = i - 1;
                tp.AddOnFinished(new EventDelegate(() =>
                {
                    EffectMgr.Instance.CreateUIEffect("30011", Vector3.zero, null, true, delegate(GameObject obj)
                    {
                        obj.transform.position = tp.transform.position;
                        NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
                    });
                    // j + 1 equals i and is passed only as the index, which CheckItem does not
                    // use.
                    CheckItem(j + 1, () =>
                    {
                        FindChild("icon/" + j).SetActive(true);
                    });
                }));
            }
            // Set when OpenView(reward) stored results before opening.
            if (reward != null)
            {
                InitItem(reward);
            }
        }

        private void CheckItem(int index, CallBack callback)
        {
            // A null callback skips the sound as well.
            if (callback != null)
            {
                //播放入会音效
                SoundMgr.Instance.PlayUIAudio("3005", 0, true);
                callback();
            }
        }

        private void InitItem(List<PKeyValue> reward)
        {
            EffectMgr.Instance.CreateUIEffect("30056", Vector3.zero, null, true, delegate(GameObject obj)
            {
                obj.transform.position = Vector3.zero;
                NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
            });
            // Blocks closing and hides all slots until the delayed reveal, while the faster
            // rotation marks the reveal in progress.
            canClose = false;
            items.SetActive(false);
            pic2tr.duration = 0.5f;
            // DelayInitItem reads the reward field, not this parameter.
            vp_Timer.In(1f, DelayInitItem);
        }

        private void DelayInitItem()
        {
            // The one-second delay can outlast the view, so nothing is built once it has closed.
            if (IsOpened)
            {
                items.SetActive(true);
                for (int i = 0; i < reward.Count; i++)
                {
                    GameObject go = FindChild("icon/" + i);
                    // Only the last reward's slot starts visible, and the chain from Init
                    // activates the rest downward; with ten rewards, slot 9 appears first and slot
                    // 0 last.
                    go.SetActive(i == reward.Count - 1);
                    ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
                    uint goodsId = reward[i].key;
                    uint num = reward[i].val;
                    // Trump items show their quantity as stars rather than a count, and use trump
                    // tips instead of the standard ones.
                    bool isTrump = GoodsConst.IsTrump(goodsId);
                    item.setTipsActive(!isTrump);
                    item.setGoods(goodsId, 0, true);
                    item.setItemCount(isTrump ? 0 : num, false);
                    item.updateGoodsSprite();
                    if (isTrump)
                    {
                        SetTrumpStar(item.gameObject, num);
                        Singleton<Com.Game.Module.Tips.TipsManager>.Instance.regisetTipsByTrump(goodsId, item);
                    }
                    else
                    {
                        SetTrumpStar(item.gameObject, 0);
                    }
                    TweenPosition tp = go.GetComponent<TweenPosition>();
                    // Rewinding lets the same tween play again when OpenView replays the reveal.
                    tp.ResetToBeginning();
                    tp.PlayForward();
                }
            }
        }

        private void SetTrumpStar(GameObject pet, uint starnum)
        {
            List<GameObject> stars = new List<GameObject>();
            // Star children are named from 1 to MaxStar and the first starnum are shown; for
            // example, 3 shows stars/1 to stars/3.
            for (int i = 0; i < Com.Game.Module.Trump.TrumpLogic.MaxStar; i++)
            {
                stars.Add(NGUITools.FindChild(pet, "stars/" + (i + 1)));
                stars[i].SetActive(i < starnum);
            }
        }

        public void OpenView(List<PKeyValue> reward)
        {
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
            if (_effectBgControler != null)
            {
                _effectBgControler.Clear(true);// 关闭的时候才会执行
                _effectBgControler = null;
            }
            // Cancels a reveal still waiting on its one-second delay.
            vp_Timer.CancelAll("DelayInitItem");
            // Rewards are added from last to first, so reward[0] becomes the newest entry. With
            // ten rewards and the cap of six, reward[5] down to reward[0] remain.
            for (int i = reward.Count - 1; i >= 0; i--)
            {
                Singleton<GiftLuckyRouletteMode>.Instance.AddLog(MeVo.instance.Name, reward[i].key, reward[i].val);
            }
            // Lets the main view redraw the log that now includes these rewards.
            Singleton<GiftLuckyRouletteView>.Instance.UpdateRewardLog();
        }

        /// <summary>
        /// 断线重连事件
        /// </summary>
        public override void OnReConnect()
        {
            this.CloseView();
        }
    }
}
