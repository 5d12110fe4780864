/*
 * Generic lazy singleton: a static field for each closed type T holds one instance, created
 * through Activator when T is a reference type, and Instance recreates it after Clear has reset it
 * to default.
 */
namespace com.game.module.test
{
    /// <summary>
    /// 单列类模板
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class Singleton<T> where T:new()
    {
        private static T instance = default(T) == null ? (default(T) != null ? default(T) : System.Activator.CreateInstance<T>()) : default(T);
        protected Singleton()
        {

        }

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = default(T) != null ? default(T) : System.Activator.CreateInstance<T>();
                }
                return instance;
            }
        }

        /// <summary>
        /// 重写
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Every instance hashes to 0; the shared instance is left as it is.
            return 0;
        }
        /// <summary>
        /// 清理数据接口，避免内存洩漏
        /// </summary>
        public virtual void Clear()
        {
            instance = default(T);
        }
    }
}
