/*
 * Puts a story role into an action state after a delay. The state is set from CanInterrupt, which
 * StoryMode polls each frame, and the step ends on the first poll that sets it.
 */
using System;
using com.u3d.bases.display;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 角色做一个动作状态(skill)，delay 秒后开始；repeat 时每次回到待机再做一次直到剧情结束。
    /// </summary>
    public class SpellAction : BaseAction
    {
        protected string createId;
        protected int skill;
        protected bool repeat;
        protected float delay;
        private float startTime;
        private BaseDisplay display;

        public override bool CanInterrupt
        {
            get
            {
                // Before the delay is up the step waits, unless the role was not found, which ends
                // it at once. For example, with delay 0.5 and Run at 10.0, it waits at 10.3 and
                // fires at 10.6.
                if (Time.time - startTime < delay || display == null)
                {
                    return display == null;
                }
                // Fires once, and fires again with repeat whenever the role is back at idle.
                if (!finished || (repeat && display.Controller.ACTControler.State == ActionState.IDLE))
                {
                    finished = true;
                    display.Controller.ACTControler.SetState(skill);
                }
                return true;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            createId = node.GetValue("@id");
            skill = Convert.ToInt32(node.GetValue("@skill"));
            repeat = Convert.ToBoolean(node.GetValue("@repeat"));
            delay = Convert.ToSingle(node.GetValue("@delay"), System.Globalization.CultureInfo.InvariantCulture);
        }

        public override void Run()
        {
            finished = false;
            startTime = Time.time;
            display = StoryMode.Instance.GetDisplay(createId);
        }
    }
}
