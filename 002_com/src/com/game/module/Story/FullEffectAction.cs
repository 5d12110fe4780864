/*
 * Plays a full-screen UI effect named by the key attribute and ends the step when the effect
 * manager calls Finish. finished is cleared on Run, so a rerun waits again.
 */
using com.game.module.effect;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 全屏界面特效(key)，播完结束。
    /// </summary>
    public class FullEffectAction : BaseAction
    {
        private string key;

        public override bool CanInterrupt
        {
            get { return finished; }
        }

        public override void ParseNode(XMLNode node)
        {
            key = node.GetValue("@key");
        }

        public override void Run()
        {
            finished = false;
            EffectMgr.Instance.CreateUIEffect(key, Vector3.zero, Finish, true, null, false, true);
        }
    }
}
