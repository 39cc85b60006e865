using System;

namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// One instance per type T, made on the first GetInstance (or Instance) even when several
    /// threads ask at once. T may keep its constructor private.
    /// </summary>
    public abstract class Singleton<T> where T : class
    {
        static private readonly Lazy<T> instance = new Lazy<T>(() => CreateInstanceOfT(), isThreadSafe: true);

        private static T CreateInstanceOfT()
        {
            return Activator.CreateInstance(typeof(T), true) as T;
        }

        public static T GetInstance()
        {
            return instance.Value;
        }

        public static T Instance
        {
            get { return instance.Value; }
        }

        protected Singleton() { }
    }
}
