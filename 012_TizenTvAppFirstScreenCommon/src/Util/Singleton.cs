/*
 * Provides one lazily created, thread-safe instance per type argument; passing true to Activator
 * lets a non-public constructor of T be used.
 */
using System;

namespace Tizen.Tv.App.FirstScreen.Common.Util
{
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
        protected Singleton() { }
    }
}
