/*
 * Keeps idle objects of one named type in a list, handing back the oldest stored one first, or
 * building a fresh instance when the list is empty.
 */
using System;
using System.Collections.Generic;
using com.u3d.bases.interfaces;

namespace com.u3d.bases.pool
{
    public class ObjectPool
    {
        public string className;
        public IList<IPoolable> list;

        public ObjectPool(string className)
        {
            this.className = className;
            list = new List<IPoolable>();
        }

        public IPoolable get()
        {
            if (list.Count < 1)
            {
                // The name must resolve through Type.GetType, and the type needs a parameterless
                // constructor.
                return (IPoolable)Activator.CreateInstance(Type.GetType(className));
            }
            IPoolable first = list[0];
            list.RemoveAt(0);
            return first;
        }

        public void put(IPoolable obj)
        {
            if (obj == null) return;
            list.Add(obj);
        }
    }
}
