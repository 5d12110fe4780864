// Part of the stand-in for the Unity engine: components, behaviours and scripts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Component : Object
    {
        internal GameObject go;

        /// <summary>
        /// A component made with new gets whatever object Host.creating holds, which is null when
        /// no Host.Create is running; Unity warns that a MonoBehaviour must not be made with new.
        /// </summary>
        public Component() { go = Host.creating; }

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return (object)go != null ? go.name : base.name; } set { if ((object)go != null) go.name = value; else base.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool active { get { return go.active; } set { go.active = value; } }
        /// <summary>
        /// Gives only the type name here, such as "Transform", while Unity prints the object's name
        /// followed by its full type name in brackets.
        /// </summary>
        public override string ToString() { return GetType().Name; }

        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public Component[] GetComponents(Type type) { return go.GetComponents(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public void GetComponents<T>(List<T> results) { go.GetComponents(results); }
        public Component GetComponentInChildren(Type t) { return go.GetComponentInChildren(t); }
        public Component GetComponentInChildren(Type t, bool includeInactive) { return go.GetComponentInChildren(t, includeInactive); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type t) { return go.GetComponentsInChildren(t); }
        public Component[] GetComponentsInChildren(Type t, bool includeInactive) { return go.GetComponentsInChildren(t, includeInactive); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { go.GetComponentsInChildren(includeInactive, result); }
        public void GetComponentsInChildren<T>(List<T> result) { go.GetComponentsInChildren(result); }
        public Component GetComponentInParent(Type t) { return go.GetComponentInParent(t); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

    }

    public partial class Behaviour : Component
    {
        private bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (value == mEnabled) return;
                mEnabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if ((object)mb != null && !destroyed && go.Live && mb.awoken) Host.Enable(mb, value);
            }
        }

        internal void SetEnabledQuiet(bool value) { mEnabled = value; }
    }

    public partial class MonoBehaviour : Behaviour
    {
        internal bool awoken, enabledCalled, started;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

        public void StopCoroutine(IEnumerator routine) { Host.StopCoroutines(this, c => c.root == routine); }
        public void StopAllCoroutines() { Host.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.InvokeEntry { owner = this, method = methodName, due = Host.time + time }); }
    }
}
