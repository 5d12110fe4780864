/*
 * Walks a story role to a ground point by attaching a StoryRoleMove to its controller. The step
 * ends when the role stands on the target, and the mover is removed at Stop or at story end.
 */
using System;
using com.u3d.bases.display;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 让角色走到 (x, y)，speed 为每秒千分之一单位；走到后结束。
    /// </summary>
    public class MoveAction : BaseAction
    {
        private string createId;
        private Vector3 target;
        private float speed;
        private StoryRoleMove mover;

        public override bool CanInterrupt
        {
            // No mover means the role was not found, so the step ends at once.
            get { return mover == null || mover.transform.position == mover.TargetPos; }
        }

        public override void ParseNode(XMLNode node)
        {
            createId = node.GetValue("@id");
            // The node's y is the ground Z axis; Run fills in the height.
            target = new Vector3(Convert.ToSingle(node.GetValue("@x"), System.Globalization.CultureInfo.InvariantCulture), 0f, Convert.ToSingle(node.GetValue("@y"), System.Globalization.CultureInfo.InvariantCulture));
            speed = Convert.ToSingle(node.GetValue("@speed"), System.Globalization.CultureInfo.InvariantCulture);
        }

        public override void Run()
        {
            BaseDisplay display = StoryMode.Instance.GetDisplay(createId);
            if (display == null)
            {
                return;
            }
            // Reuses a StoryRoleMove already on the object instead of adding a second one.
            mover = NGUITools.AddMissingComponent<StoryRoleMove>(display.Controller.gameObject);
            // Keeps the role's current height so it walks level.
            target.y = display.Controller.transform.position.y;
            mover.TargetPos = target;
            mover.MoveSpeed = speed;
            mover.enabled = true;
        }

        public override void Stop()
        {
            if (mover != null)
            {
                mover.Stop();
                UnityEngine.Object.Destroy(mover);
                mover = null;
            }
        }

        public override void AfterPlayed()
        {
            // StoryMode calls Stop and then AfterPlayed; the null check makes the second call do
            // nothing.
            Stop();
        }
    }
}
