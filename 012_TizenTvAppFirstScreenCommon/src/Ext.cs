/*
 * Extension that reads a WeakReference's target in one call, yielding null once the object has
 * been collected.
 */
using System;

namespace Tizen.Tv.App.FirstScreen.Common
{
    public static class Ext
    {
        public static T Get<T>(this WeakReference<T> reference) where T : class
        {
            T target;
            target = null;

            if (reference.TryGetTarget(out target))
            {
                return target;
            }
            return null;
        }
    }
}
