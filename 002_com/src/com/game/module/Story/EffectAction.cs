/*
 * Plays a scene effect at a start point after a delay, slides it to a target point over its play
 * time, and ends the step when that time is up. Run only schedules Play with vp_Timer. Play
 * creates the effect and schedules Finish, and CanInterrupt waits on finished.
 */
using System;
using com.game.module.effect;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 在某处播放特效(key、起止坐标、time 为帧数/30、delay)，播完结束。
    /// </summary>
    public class EffectAction : BaseAction
    {
        protected string effectId;
        protected float time;
        protected float delay;
        protected float startX;
        protected float startY;
        protected float startZ;
        protected float targetX;
        protected float targetY;
        protected float targetZ;

        public override bool CanInterrupt
        {
            get { return finished; }
        }

        public override void ParseNode(XMLNode node)
        {
            effectId = node.GetValue("@key");
            // Time is given in frames at 30 per second, so 45 gives 1.5 s. Delay is read as
            // seconds.
            time = Convert.ToSingle(node.GetValue("@time"), System.Globalization.CultureInfo.InvariantCulture) / 30f;
            delay = Convert.ToSingle(node.GetValue("@delay"), System.Globalization.CultureInfo.InvariantCulture);
            startX = Convert.ToSingle(node.GetValue("@startX"), System.Globalization.CultureInfo.InvariantCulture);
            startY = Convert.ToSingle(node.GetValue("@startY"), System.Globalization.CultureInfo.InvariantCulture);
            startZ = Convert.ToSingle(node.GetValue("@startZ"), System.Globalization.CultureInfo.InvariantCulture);
            targetX = Convert.ToSingle(node.GetValue("@targetX"), System.Globalization.CultureInfo.InvariantCulture);
            targetY = Convert.ToSingle(node.GetValue("@targetY"), System.Globalization.CultureInfo.InvariantCulture);
            targetZ = Convert.ToSingle(node.GetValue("@targetZ"), System.Globalization.CultureInfo.InvariantCulture);
        }

        public override void Run()
        {
            // Reset so that a rerun waits again for the new Finish.
            finished = false;
            vp_Timer.In(delay, Play);
        }

        private void Play()
        {
            Vector3 target = new Vector3(targetX, targetY, targetZ);
            EffectMgr.Instance.CreateMainEffect(effectId, new Vector3(startX, startY, startZ), true, null, true, time, 0f, delegate(GameObject go) {
                if (go != null)
                {
                    // The tween lasts as long as the effect, so the effect arrives as the step
                    // ends. There is no tween if creation returned nothing.
                    TweenPosition.Begin(go, time, target);
                }
            });
            // Finish is timed from Play, not from effect load, so the step ends time seconds after
            // the delay.
            vp_Timer.In(time, Finish);
        }
    }
}
