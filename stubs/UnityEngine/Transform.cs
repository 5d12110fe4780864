// Part of the stand-in for the Unity engine: the transform tree with slash paths.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform : Component, IEnumerable
    {
        internal Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return mParent; } set { SetParent(value, true); } }
        public int childCount { get { return children.Count; } }
        public Transform root { get { Transform t = this; while ((object)t.mParent != null) t = t.mParent; return t; } }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p == (object)mParent) return;
            for (Transform t = p; (object)t != null; t = t.mParent)
                if ((object)t == this) { Debug.LogError("Cannot parent " + name + " under itself"); return; }
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            bool was = go.Live;
            if ((object)mParent != null) mParent.children.Remove(this);
            else Host.roots.Remove(go);
            mParent = p;
            if ((object)p != null) p.children.Add(this);
            else if (!go.asset && !go.destroyed) Host.roots.Add(go);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = (object)p != null ? p.lossyScale : Vector3.one;
                localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            if (go.Live != was) Host.ActiveChanged(go, !was);
        }

        private static float Div(float a, float b) { return b == 0f ? a : a / b; }

        public Vector3 position
        {
            get { return (object)mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
            set { localPosition = (object)mParent == null ? value : mParent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return (object)mParent == null ? localRotation : mParent.rotation * localRotation; }
            set { localRotation = (object)mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        /// <summary>
        /// Scales multiply axis by axis and rotation is ignored, so under a rotated, unevenly
        /// scaled parent this can differ from Unity, which reads the scale from the world matrix.
        /// </summary>
        public Vector3 lossyScale { get { return (object)mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return (object)mParent == null ? v : mParent.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = (object)mParent == null ? p : mParent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRotation) * (l - localPosition);
            Vector3 s = localScale;
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        public void Translate(Vector3 t) { position += rotation * t; }

        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) { Vector3 d = worldPosition - position; if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp); }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
                if ((object)next == null) return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string path) { return Find(path); }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++) yield return children[i];
        }
    }
}
