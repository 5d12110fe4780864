/*
 * Gives the main camera's world position, or the origin when no main camera exists.
 */
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 剧情影片特效放在主镜头所在处。
    /// </summary>
    public class EffectCameraMgr
    {
        public Vector3 CameraPosition
        {
            get { return Camera.main == null ? Vector3.zero : Camera.main.transform.position; }
        }
    }
}
