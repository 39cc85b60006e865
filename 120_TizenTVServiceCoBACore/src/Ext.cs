/*
 * Adds a Get extension that returns a weak reference's target, or null once the target is gone.
 */
using System;

namespace Tizen.TV.Service.CoBA.Core
{
    static class Ext
    {
        public static T Get<T>(this WeakReference<T> reference) where T : class
        {
            T obj = default(T);
            if (reference.TryGetTarget(out obj))
            {
                return obj;
            }
            return null;
        }
    }
}
