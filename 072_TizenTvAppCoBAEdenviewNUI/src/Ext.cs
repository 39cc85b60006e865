/*
 * Adds a lookup to WeakReference that returns the target, or null once it has been collected.
 */
using System;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    static class Ext
    {
        public static T Get<T>(this WeakReference<T> reference) where T : class
        {
            T target = null;
            return reference.TryGetTarget(out target) ? target : null;
        }
    }
}
