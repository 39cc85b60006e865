// Stand-in for the Tizen platform's system information (Tizen.System.Information): a key is read
// from the system-info library (stubs/native/capi-system-info.c: the custom keys TV_SYSTEM_INFO
// sets); a key it doesn't answer is not found.
using System.Runtime.InteropServices;

namespace Tizen.System
{
    public static class Information
    {
        [DllImport("libcapi-system-info.so.0")]
        private static extern int system_info_get_custom_bool(string key, out bool value);

        [DllImport("libcapi-system-info.so.0")]
        private static extern int system_info_get_custom_string(string key, out string value);

        public static bool TryGetValue<T>(string key, out T value)
        {
            object result = null;
            int ret = -1;
            if (typeof(T) == typeof(bool))
            {
                ret = system_info_get_custom_bool(key, out bool b);
                result = b;
            }
            else if (typeof(T) == typeof(string))
            {
                ret = system_info_get_custom_string(key, out string s);
                result = s;
            }
            value = ret == 0 ? (T)result : default;
            return ret == 0;
        }
    }
}
