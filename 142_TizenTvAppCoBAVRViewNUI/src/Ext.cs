/*
 * Adds Get to WeakReference, which returns the live target, or null once it has been collected.
 */
using System;
using Tizen.NUI;
using Tizen.TV.NUI.Component;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal static class Ext
    {
        public static T Get<T>(this WeakReference<T> reference) where T : class
        {
            return reference.TryGetTarget(out T self) ? self : null;
        }
    }
}
