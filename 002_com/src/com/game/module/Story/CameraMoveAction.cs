/*
 * Moves the main camera in a straight line, at constant speed, to a point read from the story
 * node. The follow camera is held off from Run until Stop.
 */
using System;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 镜头移到 (x, y, z)，time 秒内匀速；到达后结束。
    /// </summary>
    public class CameraMoveAction : BaseAction
    {
        private Vector3 target;
        private float time;
        private float speed;
        private Transform cam;

        public override bool CanInterrupt
        {
            get
            {
                // With no main camera the step ends at once.
                if (cam == null)
                {
                    return true;
                }
                // The move advances here, each time StoryMode polls this step once per frame.
                // MoveTowards lands exactly on the target, so the equality test ends the step.
                cam.position = Vector3.MoveTowards(cam.position, target, speed * Time.deltaTime);
                return cam.position == target;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            target = new Vector3(Convert.ToSingle(node.GetValue("@x"), System.Globalization.CultureInfo.InvariantCulture), Convert.ToSingle(node.GetValue("@y"), System.Globalization.CultureInfo.InvariantCulture), Convert.ToSingle(node.GetValue("@z"), System.Globalization.CultureInfo.InvariantCulture));
            time = Convert.ToSingle(node.GetValue("@time"), System.Globalization.CultureInfo.InvariantCulture);
        }

        public override void Run()
        {
            cam = Camera.main == null ? null : Camera.main.transform;
            if (cam != null)
            {
                // The camera stops following the role until the story ends.
                com.game.module.map.MyCamera.stopMove = true;
                // Speed is set so the trip takes time seconds: 10 units in 2 s gives 5 units/s. A
                // time of 0 or less jumps to the target on the first poll.
                speed = time > 0f ? Vector3.Distance(cam.position, target) / time : float.MaxValue;
            }
        }

        public override void Stop()
        {
            com.game.module.map.MyCamera.stopMove = false;
        }
    }
}
