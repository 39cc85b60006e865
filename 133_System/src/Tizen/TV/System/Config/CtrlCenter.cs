using System;
using System.Linq;

namespace Tizen.TV.System.Config
{
    /// <summary>
    /// To Check the custom variables are Supported in this Project or not
    /// </summary>
    public class system_info
    {
        /// <summary>
        /// Gets the value of the platform key specified by the caller
        /// </summary>
        /// <calling> Anyone can call this </calling>
        /// <param name="key">
        /// This is a platform specific key/value pair to get the value of a platform developer has to give a key
        /// </param>
        /// <exception cref="global::System.ArgumentNullException" >
        /// <paramref name="key" /> parameter is Null
        /// </exception>
        /// <exception cref="global::System.ArgumentException" >
        /// <paramref name="key" /> parameter is Invalid
        /// </exception>
        /// <returns>
        /// It returns the boolean value of the <paramref name="key" />.
        /// </returns>
        public static bool GetPlatformBoolean(string key)
        {
            // Holds the result if the native call leaves it unset, so a failed lookup never
            // returns an unassigned value.
            bool value = false;
            // A null key is rejected here, before the native call, so it never reaches the interop
            // layer.
            if (key == null)
            {
                throw new global::System.ArgumentNullException();
            }

            int ret = Interop.SystemInfo.system_info_get_platform_bool(key, out value);
            // -1 and -22 become an exception. Any other nonzero code falls through and returns the
            // value as it stands, which is false unless the native side wrote it.
            if ((ret == -1) ||
                (ret == -22))
            {
                throw new global::System.ArgumentException();
            }
            return value;
        }
        /// <summary>
        /// Gets the value of the platform key specified by the caller.
        /// </summary>
        /// <calling> Anyone can call this </calling> 
        /// <param name="key">
        /// This is a platform specific key/value pair to get the value of a platform developer has to give a key
        ///</param>
        /// <exception cref="global::System.ArgumentNullException" >
        /// <paramref name="key" /> parameter is Null
        /// </exception> 
        /// <exception cref="global::System.ArgumentException" >
        /// <paramref name="key" /> parameter is Invalid
        /// </exception> 
        /// <returns>
        /// It returns an integer that has value.
        /// </returns>
        public static int GetPlatformInt(string key)
        {
            // Stays 0 when the native call does not write it, and that 0 is returned for any
            // nonzero code other than -1 and -22.
            int value = 0;

            if (key == null)
            {
                throw new global::System.ArgumentNullException();
            }
            int ret = Interop.SystemInfo.system_info_get_platform_int(key, out value);
            // As with the boolean getter, -1 and -22 are turned into an ArgumentException.
            if ((ret == -1) ||
                (ret == -22))
            {
                throw new global::System.ArgumentException();
            }
            return value;
        }
        /// <summary>
        /// Gets the value of the platform key specified by the caller
        /// </summary>
        /// <calling>Anyone can call this </calling>
        /// <param name="key">
        /// This is a platform specific key/value pair to get the value of a platform developer has to give a key
        /// </param>
        /// <exception cref="global::System.ArgumentNullException" >
        /// <paramref name="key" /> parameter is Null
        /// </exception> 
        /// <exception cref="global::System.ArgumentException" >
        /// <paramref name="key" /> parameter is Invalid
        /// </exception> 
        /// <returns>
        /// It returns a string that has a value.
        /// </returns>
        public static string GetPlatformString(string key)
        {
            // The result can be null when the native side returns a code other than -1 without
            // writing the string.
            string strValue = null;

            if (key == null)
            {
                throw new global::System.ArgumentNullException();
            }
            int ret = Interop.SystemInfo.system_info_get_platform_string(key, out strValue);
            // Only -1 throws. Other failure codes return whatever strValue holds, which may be
            // null.
            if (ret == -1)
            {
                throw new global::System.ArgumentException();
            }
            return strValue;
        }
        /// <summary>
        /// This is a platform specific key/value pair to get the value of a platform developer has to give a key.
        /// </summary>
        /// <calling> Anyone can call this </calling> 
        /// <param name="key">
        /// This is a platform specific key/value pair to get the value of a platform developer has to give a key
        /// </param>
        /// <exception cref="global::System.ArgumentNullException" >
        /// <paramref name="key" /> parameter is Null
        /// </exception> 
        /// <exception cref="global::System.ArgumentException" >
        /// <paramref name="key" /> parameter is Invalid or not supported
        /// </exception> 
        /// <returns>
        /// It returns the boolean value of the <paramref name="key" />.
        /// </returns>
        public static bool GetCustomBoolean(string key)
        {
            // Custom keys have a second failure code, so the default false is returned only for
            // codes other than -1 and -22.
            bool value = false;

            if (key == null)
            {
                throw new global::System.ArgumentNullException();
            }
            int ret = Interop.SystemInfo.system_info_get_custom_bool(key, out value);
            // Custom lookups treat both -1 and -22 as an invalid or unsupported key. The platform
            // string getter checks -1 alone, so it reports errors differently.
            if ((ret == -1) ||
                (ret == -22))
            {
                throw new global::System.ArgumentException();
            }
            return value;
        }
        /// <summary>
        /// Gets the value of the platform key specified by the caller
        /// </summary>
        /// <calling> Anyone can call this </calling> 
        /// <param name="key">
        /// This is a platform specific key/value pair to get the value of a platform developer has to give a key
        /// </param>
        /// <exception cref="global::System.ArgumentNullException" >
        /// <paramref name="key" /> parameter is Null
        /// </exception> 
        /// <exception cref="global::System.ArgumentException" >
        /// <paramref name="key" /> parameter is Invalid or not supported
        /// </exception> 
        /// <returns>
        /// It returns an integer value using above platform keys. 
        /// </returns>
        public static int GetCustomInt(string key)
        {
            // 0 is returned when the call reports any code other than -1 or -22 without setting
            // the value.
            int value = 0;

            if (key == null)
            {
                throw new global::System.ArgumentNullException();
            }
            int ret = Interop.SystemInfo.system_info_get_custom_int(key, out value);
            // Both -1 and -22 map to ArgumentException, so a caller cannot tell an invalid key
            // from an unsupported one.
            if ((ret == -1) ||
                (ret == -22))
            {
                throw new global::System.ArgumentException();
            }
            return value;
        }
        /// <summary>
        /// This gets the value of the platform key specified by the caller.
        /// </summary>
        /// <calling> Anyone can call this </calling> 
        /// <param name="key">
        /// This is a platform specific key/value pair to get the value of a platform developer has to give a key
        /// Pass the corresponding key depending on the info that has to be obtained 
        /// </param>
        /// <exception cref="global::System.ArgumentNullException" >
        /// <paramref name="key" /> parameter is Null
        /// </exception> 
        /// <exception cref="global::System.ArgumentException" >
        /// <paramref name="key" /> parameter is Invalid or not supported
        /// </exception> 
        /// <returns>
        /// It returns a string  using above platform keys. 
        /// </returns>
        public static string GetCustomString(string key)
        {
            // May remain null and be returned as such if the native call reports a code other than
            // -1 or -22.
            string value = null;

            if (key == null)
            {
                throw new global::System.ArgumentNullException();
            }

            int ret = Interop.SystemInfo.system_info_get_custom_string(key, out value);

            // Same two-code check as the other custom getters.
            if ((ret == -1) ||
                (ret == -22))
            {
                throw new global::System.ArgumentException();
            }
            return value;
        }
        /// <summary>
        /// Gets an integer value from the system information indicated by the given enumeration key.
        /// This function gets an integer value from the system information.
        /// </summary>
        /// <calling> Anyone can call this </calling>
        /// <param name="key">'Enumeration to obtain the system value'</param>
        /// <exception cref="global::System.ArgumentException">
        /// <paramref name="key" /> is Invalid
        /// </exception> 
        /// <returns>
        /// Returns a integer value for the <paramref name="key" /> specified
        /// </returns>
        public static int GetInt(SystemInfoKeye key)
        {
            // The enum key cannot be null, so there is no null check, unlike the string-key
            // getters.
            int value = 0;
            int ret = Interop.SystemInfo.system_info_get_value_int(key, out value);
            // Only -1 throws. Other codes return the default 0.
            if (ret == -1)
            {
                throw new global::System.ArgumentException();
            }
            return value;
        }
        /// <summary>
        /// Gets an Boolean value from the system information indicated by the given enumeration key.
        /// This function gets an Boolean value (1: true 0: false) from the system information.
        /// </summary>
        /// <calling> Anyone can call this </calling>
        /// <param name="key">'Enumeration to obtain the system value'</param>
        /// <exception cref="global::System.ArgumentException">
        /// <paramref name="key" /> is Invalid
        /// </exception> 
        /// <returns>
        /// Returns a Boolean value (1: true, 0:  false) for the specified
        /// <paramref name="key" />
        /// system information key
        /// </returns>
        public static bool GetBoolean(SystemInfoKeye key)
        {
            // False is returned unchanged for any code other than -1.
            bool value = false;
            int ret = Interop.SystemInfo.system_info_get_value_bool(key, out value);
            if (ret == -1)
            {
                throw new global::System.ArgumentException();
            }
            return value;
        }
        /// <summary>
        /// Gets a string value from the system information indicated by the given enumeration key.
        /// This function gets a string value from the system information
        /// </summary>
        /// <calling> Anyone can call this </calling>
        /// <param name="key">'Enumeration to obtain the system value'</param>
        /// <exception cref="global::System.ArgumentException">
        /// <paramref name="key" /> is Invalid
        /// </exception> 
        /// <returns>
        /// Returns a string for the specified
        /// <paramref name="key" />
        /// system information key
        /// </returns>
        public static string GetString(SystemInfoKeye key)
        {
            // The result may be null when the native call returns a code other than -1.
            string value = null;
            int ret = Interop.SystemInfo.system_info_get_value_string(key, out value);
            if (ret == -1)
            {
                throw new global::System.ArgumentException();
            }
            return value;
        }
        /// <summary>
        /// Gets an integer array value from the system information indicated by the given enumeration key
        /// This function gets an integer array value from the system information
        /// </summary>
        /// <calling> Anyone can call this </calling> 
        /// <param name="key">'Enumeration to obtain the system value'</param>
        /// <exception cref="global::System.ArgumentNullException">
        /// <paramref name="key" /> is Invalid
        /// </exception> 
        /// <returns>
        /// Returns a value for the specified
        /// <paramref name="key" />
        /// Array of Integers is returned
        /// system information key
        /// </returns>
        public unsafe static system_info_value_array GetIntArray(SystemInfoKeye key)
        {

            // A local on this method's stack. Its address is only a placeholder in the initial
            // struct.
            int p = 0;
            // The constructor ignores its first argument and always sets value_num to 0. This
            // instance is then replaced by the out parameter below.
            system_info_value_array intArray = new system_info_value_array(0, &p);

            // The out parameter overwrites the placeholder struct, so the pointer to p is never
            // returned unless the native side leaves it in place.
            int ret = Interop.SystemInfo.system_info_get_value_int_array(key, out intArray);
            if (ret == -1)
            {
                // The thrown type is ArgumentNullException, matching the exception documented
                // above, even though the key is an enum.
                throw new global::System.ArgumentNullException();
            }
            // The values pointer refers to native memory, and this method does not free it.
            return intArray;
        }
    }

    /// <summary>
    /// Mirrors a native count-plus-pointer array. value_num gives how many ints can be read through
    /// values.
    /// </summary>
    public struct system_info_value_array
    {
        public Int32 value_num;
        public unsafe int* values;
        /// <summary>
        /// v is not stored. value_num always starts at 0 whatever is passed.
        /// </summary>
        public unsafe system_info_value_array(Int32 v, int* p)
        {
            value_num = 0;
            values = p;
        }
    }
}
