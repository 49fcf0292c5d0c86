namespace Util
{
    //单例类
    public class Singleton<T> where T : Singleton<T>, new()
    {
        protected static T _instance = default(T);

        //声明线程锁
        private static object _objLock = new object();

        /// <summary>
        /// Drops the cached instance, and the next Instance access builds a fresh one.
        /// </summary>
        public static void Depose()
        {
            _instance = default(T);
        }

        //类的静态实例
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_objLock)
                    {
                        if (_instance == null)
                        {
                            // Stored before Init runs, so an Init that reaches Instance gets this
                            // object instead of building another.
                            T instance = new T();
                            _instance = instance;
                            instance.Init();
                        }
                    }
                }
                return _instance;
            }
        }

        protected virtual void Init()
        {
        }
    }
}
