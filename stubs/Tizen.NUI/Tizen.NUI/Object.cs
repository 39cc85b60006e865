// Stand-in for NUI's property access by handle (Tizen.NUI.Object): sets and reads a native
// object's property by index (kept in NativeHandles).
using System.Runtime.InteropServices;

namespace Tizen.NUI
{
    internal static class Object
    {
        public static void SetProperty(HandleRef handle, int index, PropertyValue value) => NativeHandles.Set(handle.Handle, index, value);

        /// <summary>
        /// The property's value; an empty value when it was never set.
        /// </summary>
        public static PropertyValue GetProperty(HandleRef handle, int index)
        {
            object value = NativeHandles.Get(handle.Handle, index);
            return value as PropertyValue ?? new PropertyValue(value);
        }
    }
}
