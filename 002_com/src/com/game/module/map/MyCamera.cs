/*
 * The map camera, orthographic (a tap's ground point is found along its forward from the screen
 * point): it sits behind and above MeTransform (the player unless a view points it at
 * something else), at the distance of its zoom, unless stopMove holds it. UiCamera is the camera
 * of the NGUI root.
 */
using UnityEngine;

namespace com.game.module.map
{
    public class MyCamera : MonoBehaviour
    {
        private static readonly Vector3 Offset = new Vector3(0, 10f, -10f);

        public static bool stopMove;

        public Transform MeTransform;
        private float _zoom = 1f;
        private float _zoomFrom = 1f;
        private float _zoomTo = 1f;
        private float _zoomStart;
        private float _zoomTime;

        public static MyCamera Create()
        {
            Camera camera = Camera.main;
            if (camera == null)
            {
                GameObject go = new GameObject("MainCamera");
                go.tag = "MainCamera";
                camera = go.AddComponent<Camera>();
                camera.orthographic = true;
            }
            return camera.gameObject.GetComponent<MyCamera>() ?? camera.gameObject.AddComponent<MyCamera>();
        }

        public Camera MainCamera
        {
            get { return GetComponent<Camera>(); }
        }

        public Camera UiCamera
        {
            get
            {
                foreach (Object ui in FindObjectsOfType(typeof(UICamera)))
                    return ((UICamera)ui).GetComponent<Camera>();
                return null;
            }
        }

        public void ZoomCamera(float zoom, float duration)
        {
            _zoomFrom = _zoom;
            _zoomTo = zoom;
            _zoomStart = Time.time;
            _zoomTime = duration;
        }

        /// <summary>
        /// Back to the zoom of the current map.
        /// </summary>
        public void toNormal()
        {
            int zoom = AppMap.Instance.mapParser.MapVo != null ? AppMap.Instance.mapParser.MapVo.zoom : 0;
            ZoomCamera(zoom > 0 ? zoom * 0.01f : 1f, 0);
        }

        private void LateUpdate()
        {
            _zoom = _zoomTime > 0 ? Mathf.Lerp(_zoomFrom, _zoomTo, (Time.time - _zoomStart) / _zoomTime) : _zoomTo;
            if (stopMove || MeTransform == null)
                return;
            transform.position = MeTransform.position + Offset * _zoom;
            transform.LookAt(MeTransform.position);
        }
    }
}
