// Part of the stand-in for the Unity engine: the attributes scripts carry.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed partial class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed partial class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed partial class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed partial class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu name is dropped here, whereas Unity's attribute keeps it.
        /// </summary>
        public AddComponentMenu(string menuName) { }
    }
}
