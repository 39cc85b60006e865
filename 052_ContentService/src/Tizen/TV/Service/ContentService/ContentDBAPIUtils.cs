/*
 * Converts a zero-terminated native UTF-8 string into a managed string, returning empty for a null
 * pointer or zero length.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Tizen.TV.Service.ContentService
{
    static class ContentDBAPIUtils
    {
        public static string PtrToStringUtf8(IntPtr ptr)
        {
            if (ptr == IntPtr.Zero)
                return "";

            int len = 0;
            // Counts the bytes before the terminating zero, so the zero itself is not copied.
            while (Marshal.ReadByte(ptr, len) != 0)
            {
                len++;
            }
            if (len == 0)
                return "";

            byte[] buffer = new byte[len];
            Marshal.Copy(ptr, buffer, 0, buffer.Length);
            return Encoding.UTF8.GetString(buffer);
        }
    }
}
