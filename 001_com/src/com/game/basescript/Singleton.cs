/*
 * Gives each type T one shared instance, created eagerly and read through Instance.
 */
namespace com.game.basescript
{
    public class Singleton<T> where T: new()
    {
        /// <summary>
        /// Reference types get new T(); value types keep default(T).
        /// </summary>
        private static T instance = ((default(T) == null) ? ((default(T) == null) ? new T() : default(T)) : default(T));

        protected Singleton()
        {
        }

        public static T Instance
        {
            get
            {
                return instance;
            }
        }
    }
}
