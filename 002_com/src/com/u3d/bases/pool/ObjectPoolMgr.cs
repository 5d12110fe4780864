/*
 * Maps each class name to its own ObjectPool, creating the pool on first request, so get and put
 * with the same name share one list. get calls getBefore on every object it returns, whether
 * reused or newly built.
 */
using System.Collections.Generic;
using com.bases.utils;
using com.u3d.bases.interfaces;

namespace com.u3d.bases.pool
{
    public class ObjectPoolMgr
    {
        private static Dictionary<string, ObjectPool> pool = new Dictionary<string, ObjectPool>();

        public static IPoolable get(string className)
        {
            IPoolable poolable = getPool(className).get();
            poolable.getBefore();
            return poolable;
        }

        public static void put(string className, IPoolable poolable)
        {
            if (poolable == null) return;
            // Objects given with a blank or whitespace-only name are dropped rather than pooled.
            if (StringUtils.isEmpty(className)) return;
            getPool(className).put(poolable);
        }

        private static ObjectPool getPool(string className)
        {
            ObjectPool objectPool = pool.ContainsKey(className) ? pool[className] : null;
            if (objectPool == null)
            {
                objectPool = new ObjectPool(className);
                pool[className] = objectPool;
            }
            return objectPool;
        }
    }
}
