// Part of the stand-in for the Unity engine: cameras (projection maths only; nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public int cullingMask { get; set; } = -1;
        public float depth { get; set; }
        /// <summary>
        /// The aspect is always derived from the screen size here, while a script can set a Unity
        /// camera's aspect.
        /// </summary>
        private float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main { get { foreach (Camera c in allCameras) if (c.gameObject.tag == "MainCamera") return c; return null; } }
        public static Camera current { get { return null; } }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> l = new List<Camera>();
                foreach (Object o in FindObjectsOfType(typeof(Camera))) if (((Camera)o).enabled) l.Add((Camera)o);
                return l.ToArray();
            }
        }

        // Half the view's height at this distance from the camera.
        private float HalfHeight(float z) { return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * (z == 0f ? 1e-6f : z); }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p);
            float h = HalfHeight(l.z);
            return new Vector3(l.x / (2f * h * aspect) + 0.5f, l.y / (2f * h) + 0.5f, l.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = HalfHeight(v.z);
            return transform.TransformPoint(new Vector3((v.x - 0.5f) * 2f * h * aspect, (v.y - 0.5f) * 2f * h, v.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z)); }

        public Ray ScreenPointToRay(Vector3 p)
        {
            // The depth 0.3 is fixed here, which matches only the default of the nearClipPlane
            // that a Unity camera lets scripts change.
            Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, 0.3f));
            Vector3 origin = orthographic ? near : transform.position;
            return new Ray(origin, orthographic ? transform.TransformPoint(Vector3.forward) - transform.position : near - origin);
        }
    }
}
