/*
 * Plays the level-up banner. After the view opens, three NGUI tweens are added to the LevelUp
 * child. A 0.3 s fade-in and a 0.3 s shrink from five times size to normal start together. A 0.3 s
 * fade-out begins after 2.5 s, and when it ends the view closes itself. The banner is drawn on the
 * top UI layer.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.vo;
using com.game.data;

namespace com.game.Public.LevelUpEffect
{
    /// <summary>
    /// 角色升级了的效果 显示
    /// </summary>
    public class LevelUpEffect : BaseView<LevelUpEffect>
    {
        TweenAlpha tween1;
        TweenScale tween2;
        TweenAlpha tween3;
        GameObject img;

        public override string url
        {
            get { return "UI/LevelUp/LevelUp.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        protected override void Init()
        {
            img = FindChild("LevelUp");
        }

        protected override void HandleAfterOpenView()
        {
            // Fade-in and shrink share duration and easing, so the image pops in and becomes
            // opaque at the same moment.
            tween1 = img.AddComponent<TweenAlpha>();
            tween1.duration = 0.3f;
            tween1.style = UITweener.Style.Once;
            tween1.method = UITweener.Method.EaseOut;
            tween1.from = 0f;
            tween1.to = 1f;

            tween2 = img.AddComponent<TweenScale>();
            tween2.duration = 0.3f;
            tween2.style = UITweener.Style.Once;
            tween2.method = UITweener.Method.EaseOut;
            tween2.from = new Vector3(5f,5f);
            tween2.to = new Vector3(1f, 1f);

            tween3 = img.AddComponent<TweenAlpha>();
            tween3.duration = 0.3f;
            // Fully visible from 0.3 s to 2.5 s, the banner is gone at 2.8 s.
            tween3.delay = 2.5f;
            tween3.style = UITweener.Style.Once;
            tween3.method = UITweener.Method.EaseOut;
            tween3.from = 1f;
            tween3.to = 0f;
            // Closing from OnEnd ties the view's lifetime to the last tween.
            tween3.OnEnd.Add(new EventDelegate(() =>
            {
                CloseView();
            }));
        }
    }
}
