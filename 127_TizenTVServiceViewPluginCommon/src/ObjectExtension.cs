using System;

namespace Tizen.TV.Service.ViewPlugin.Common
{
    /// <summary>
    /// Let: runs an action on a value that isn't null (the tiles set up an element they look up so).
    /// </summary>
    public static class ObjectExtension
    {
        public static void Let<T>(this T value, Action<T> action) where T : class
        {
            if (value != null)
            {
                action(value);
            }
        }
    }
}
