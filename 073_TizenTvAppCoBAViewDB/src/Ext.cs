/*
 * Adds a Get extension that returns a weak reference's target, or null once collected.
 */
using System;

namespace Tizen.Tv.App.CoBA.ViewDB
{
    internal static class Ext
    {
        public static T Get<T>(this WeakReference<T> reference) where T : class
        {
            return reference.TryGetTarget(out T t) ? t : null;
        }
    }
}
