/*
 * Walks its game object straight toward TargetPos each frame, playing the child Animation's "run"
 * clip while moving and "idel" on arrival; after Stop it no longer moves.
 */
using UnityEngine;

namespace Com.Game.Module.Story
{
    public class StoryRoleMove : MonoBehaviour
    {

        public Vector3 TargetPos ;
        /// <summary>
        /// Update scales this by 0.001, so the default 3888 means 3.888 units per second; Start
        /// resets values of zero or less to 3888.
        /// </summary>
        public float MoveSpeed = 3888f;
        Animation animator;
        Transform selfTransform;
        private bool stopped;

        // Use this for initialization
        void Start()
        {
            selfTransform = gameObject.transform;
            animator = gameObject.GetComponentInChildren<Animation>();
            if(null != animator)
            {
                animator.Play("run");
            }

            transform.LookAt(TargetPos);
            if(MoveSpeed<=0f)
            {
                MoveSpeed = 3888;
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (stopped) {
                return;
            }
            if (selfTransform.position == TargetPos)
            {
                if (null != animator)
                {
                    animator.Play("idel");
                }
                return;
            }
            else
            {
                if (null != animator)
                {
                    animator.Play("run");
                }
            }
            // MoveTowards never passes the target, so the object lands on TargetPos and the check
            // above then switches to idle.
            selfTransform.position = Vector3.MoveTowards(selfTransform.position, TargetPos, Time.deltaTime * MoveSpeed * 0.001f);
            
        }

        /// <summary>
        /// 停止移动
        /// </summary>
        public void Stop () {
            stopped = true;
            if (null != animator) {
                animator.Play("idel");
            }
        }

    }

}
