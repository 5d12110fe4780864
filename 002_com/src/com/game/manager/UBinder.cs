/*
 * Resolves serialized type names only within the executing assembly, ignoring the recorded
 * assembly name.
 */
using System;
using System.Runtime.Serialization;
using System.Reflection;

namespace com.game.manager
{
    public class UBinder : SerializationBinder
    {
        public UBinder()
        {
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            Assembly assem = Assembly.GetExecutingAssembly();
            Type typeToDeserialize = null;

            // Gives null when the name is not found there.
            typeToDeserialize = assem.GetType(typeName);
            return typeToDeserialize;
        }
    }
}
