using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Network.Curl
{
    /// <summary>
    /// Creating an instance is the privilege check itself. The constructor throws
    /// MethodAccessException when the calling process lacks the internal platform privilege, and
    /// throws a plain Exception when Cynara cannot be initialized.
    /// </summary>
    internal class CurlPrivilegeCheck
    {
        public CurlPrivilegeCheck()
        {
            string clientLabel = "";
            string clientID = "";
            string clientSession = "";

            try
            {
                // Cynara must be initialized before any check can run. CynaraFinish is called on
                // both the allowed and the denied path, so the session is closed before the denial
                // is thrown.
                int ret = Cynara.CynaraInitialize(false);
                if (ret != 0)
                {
                    Log.Info(Globals.LogTag, "Failed to initialize Cynara API");
                    throw new Exception("Cynara Initialization Fail");
                }
                else
                {
                    // This is the calling process's security label, read from the kernel's LSM
                    // attribute file. Together with the user id, it is what the privilege is
                    // checked against.
                    try { clientLabel = File.ReadAllText("/proc/self/attr/current"); }
                    catch (IOException) { clientLabel = ""; } // a host without a security module has no label: the check runs unlabelled
                    clientID = Cynara.GetUid();
                    // The session string stays empty, so the check is keyed only by label, user id
                    // and the privilege name.
                    int perm = Cynara.CynaraCheck(clientLabel, clientSession, clientID, "http://tizen.org/privilege/internal/default/platform");
                    if (perm == (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
                    {
                        Log.Info(Globals.LogTag, "Cynara Privilege Check success : App has privilege");
                        Cynara.CynaraFinish();
                    }
                    else
                    {
                        Log.Info(Globals.LogTag, "Cynara Privilege Check success : App doesn't have privilege");
                        Cynara.CynaraFinish();
                        // The message carries the privilege name, so a caller can see which
                        // privilege was missing.
                        throw new MethodAccessException("http://tizen.org/privilege/internal/default/platform");
                    }
                }
            }
            catch (ObjectDisposedException e)
            {
                // A check that could not run is reported as a denial, like the denial above.
                Log.Info(Globals.LogTag, "Failed to initialize Cynara API : Failed to perform privilege check");
                throw new MethodAccessException("http://tizen.org/privilege/internal/default/platform", e);
            }
        }
    }

    /// <summary>
    /// Provides methods for accessing VDCURL functionalities.
    /// </summary>
    public static class CurlManager
    {
        /// <summary>
        /// Capacity of each key and value buffer. The marshaller gives native code a buffer of this
        /// size, so any returned text must fit in it.
        /// </summary>
        private const int MaxKeyValueSize = 255;
        /// <summary>
        /// Capacity for composed URIs and query strings, and for the AppID value.
        /// </summary>
        private const int MaxUriSize = 1024;
        /// <summary>
        /// Number of header slots offered to get_mandatory_headers. Only this many key/value pairs
        /// are read back.
        /// </summary>
        private const int MaxQueryHeadersSize = 6;
        /// <summary>
        /// Byte size of each pinned key and value buffer. With 6 slots, that is 6 × 2 × 256 = 3072
        /// bytes pinned per call.
        /// </summary>
        private const int KeyMaxSize = 256;
        private const int ValueMaxSize = 256;


        /// <summary>
        /// Runs once, before the first use of any CurlManager member. If the privilege check
        /// throws, the runtime wraps the exception in TypeInitializationException, and every later
        /// use of this class fails the same way for the rest of the process.
        /// </summary>
        static CurlManager()
        {
            // The instance is not kept; only its constructor's check matters.
            CurlPrivilegeCheck curlPrivilegeCheck = new CurlPrivilegeCheck();
        }

        /// <summary>
        /// Maps a native return code to an exception. Every negative code is reported as
        /// NotInitialized, whatever its actual CurlError value.
        /// </summary>
        private static void ReturnCheck(int ret)
        {
            if (ret < 0)
            {
                Log.Error(Globals.LogTag, "vdcurl not initialized");
                CurlErrorFactory.ThrowCurlException((int)CurlError.NotInitialized);
            }
            else if (ret == (int)CurlError.None)
            {
                CurlErrorFactory.ThrowCurlException(ret);
            }
        }

        /// <summary>
        /// Composes a Querystring given key & value pair
        /// </summary>
        /// <param name="key">queryKey string</param>
        /// <param name="value">queryValue string</param>
        /// <param name="querystring">Out parameter, composed querystring</param>
        /// <seealso cref="CurlError"/>
        /// <exception cref="InvalidOperationException"> for CurlTV specific errors</exception>
        public static void GetQueryString(string key, string value, out StringBuilder querystring)
        {
            // Capacity is set before the native call because the marshaller sizes the output
            // buffer from it. A query string longer than MaxUriSize cannot be returned.
            querystring = new StringBuilder();
            querystring.Capacity = MaxUriSize;
            int ret = CurlManagerImpl.Instance.GetQueryString(key, value, querystring);
            ReturnCheck(ret);
        }

        /// <summary>
        /// Composes Resource URI string with given queryString
        /// </summary>
        /// <param name="resourcelist">Type of resource to be formed</param>
        /// <param name="querystring">querystring to be used as suffix with resourcelist</param>
        /// <param name="uri">Out Parameter. Resource URI with suffix</param>
        /// <seealso cref="CurlError"/>
        /// <exception cref="InvalidOperationException"> for CurlTV specific errors</exception>
        public static void GetUri(string resourcelist, string querystring, out StringBuilder uri)
        {
            uri = new StringBuilder();
            uri.Capacity = MaxUriSize;
            int ret = CurlManagerImpl.Instance.GetUri(resourcelist, querystring, uri);
            ReturnCheck(ret);
        }

        /// <summary>
        /// Returns Smart TV Client and its corresponding value
        /// </summary>
        /// <param name="key">Out parameter. Returns smart tv client. "X-APP-SmartTVClient"</param>
        /// <param name="value">Out parameter. Returns its corresponding value</param> 
        /// <seealso cref="CurlError"/>
        /// <exception cref="InvalidOperationException"> for CurlTV specific errors</exception>
        public static void GetSmartTVClient(out StringBuilder key, out StringBuilder value)
        {
            // Both buffers are sized before the call. The same pattern repeats in each getter
            // below: native code fills the key and the value, and they come back as separate
            // builders.
            key = new StringBuilder(MaxKeyValueSize);
            value = new StringBuilder(MaxKeyValueSize);
            int ret = CurlManagerImpl.Instance.GetSmartTVClient(key, value);
            ReturnCheck(ret);
        }

        /// <summary>
        /// Returns Model Name and corresponding value
        /// </summary>
        /// <param name="key">Out parameter. Returns ModelName key-"X-APP-ModelName"</param>
        /// <param name="value">Out parameter. Returns its corresponding value</param> 
        /// <seealso cref="CurlError"/>
        /// <exception cref="InvalidOperationException"> for CurlTV specific errors</exception>
        public static void GetModelName(out StringBuilder key, out StringBuilder value)
        {
            key = new StringBuilder(MaxKeyValueSize);
            value = new StringBuilder(MaxKeyValueSize);
            int ret = CurlManagerImpl.Instance.GetModelName(key, value);
            ReturnCheck(ret);
        }

        /// <summary>
        /// Returns local settings and corresponding value
        /// </summary>
        /// <param name="key">Out parameter. Returns local settings key-"X-APP-LocalSettings"</param>
        /// <param name="value">Out parameter. Returns its corresponding value</param> 
        /// <seealso cref="CurlError"/>
        /// <exception cref="InvalidOperationException"> for CurlTV specific errors</exception>
        public static void GetLocalSettings(out StringBuilder key, out StringBuilder value)
        {
            key = new StringBuilder(MaxKeyValueSize);
            value = new StringBuilder(MaxKeyValueSize);
            int ret = CurlManagerImpl.Instance.GetLocalSettings(key, value);
            ReturnCheck(ret);
        }

        /// <summary>
        /// Returns firmware version and corresponding value
        /// </summary>
        /// <param name="key">Out Parameter. Firmware key-"X-APP-FirmwareVersion"</param>
        /// <param name="value">Out parameter. Returns its corresponding value</param>
        /// <seealso cref="CurlError"/>
        /// <exception cref="InvalidOperationException"> for CurlTV specific errors</exception>     
        public static void GetFirmwareVersion(out StringBuilder key, out StringBuilder value)
        {
            key = new StringBuilder(MaxKeyValueSize);
            value = new StringBuilder(MaxKeyValueSize);
            int ret = CurlManagerImpl.Instance.GetFirmwareVersion(key, value);
            ReturnCheck(ret);
        }

        /// <summary>
        /// Returns version number and corresponding value
        /// </summary>
        /// <param name="key">Out parameter. Returns version number key-"X-APP-VersionNumber"</param>
        /// <param name="value">Out parameter. Returns its corresponding value</param> 
        /// <seealso cref="CurlError"/>
        /// <exception cref="InvalidOperationException"> for CurlTV specific errors</exception>
        public static void GetVersion(out StringBuilder key, out StringBuilder value)
        {
            key = new StringBuilder(MaxKeyValueSize);
            value = new StringBuilder(MaxKeyValueSize);
            int ret = CurlManagerImpl.Instance.GetVersion(key, value);
            ReturnCheck(ret);
        }

        /// <summary>
        /// Returns product type and corresponding value
        /// </summary>
        /// <param name="key">Out parameter. Returns product type key-"Product_type"</param>
        /// <param name="value">Out parameter. Returns its corresponding value</param> 
        /// <seealso cref="CurlError"/>
        /// <exception cref="InvalidOperationException"> for CurlTV specific errors</exception>
        public static void GetProductType(out StringBuilder key, out StringBuilder value)
        {
            key = new StringBuilder(MaxKeyValueSize);
            value = new StringBuilder(MaxKeyValueSize);
            int ret = CurlManagerImpl.Instance.GetProductType(key, value);
            ReturnCheck(ret);
        }

        /// <summary>
        /// Returns country code and corresponding value
        /// </summary>
        /// <param name="key">Out parameter. Returns country code key-"X-APP-CountryCode"</param>
        /// <param name="value">Out parameter. Returns its corresponding value</param> 
        /// <seealso cref="CurlError"/>
        /// <exception cref="InvalidOperationException"> for CurlTV specific errors</exception>
        public static void GetCountyCode(out StringBuilder key, out StringBuilder value)
        {
            key = new StringBuilder(MaxKeyValueSize);
            value = new StringBuilder(MaxKeyValueSize);
            int ret = CurlManagerImpl.Instance.GetCountyCode(key, value);
            ReturnCheck(ret);
        }

        /// <summary>
        /// Returns model number and corresponding value
        /// </summary>
        /// <param name="key">Out parameter. Returns model number key-"X-APP-ModelId"</param>
        /// <param name="value">Out parameter. Returns its corresponding value</param> 
        /// <seealso cref="CurlError"/>
        /// <exception cref="InvalidOperationException"> for CurlTV specific errors</exception>
        public static void GetModelId(out StringBuilder key, out StringBuilder value)
        {
            key = new StringBuilder(MaxKeyValueSize);
            value = new StringBuilder(MaxKeyValueSize);
            int ret = CurlManagerImpl.Instance.GetModelId(key, value);
            ReturnCheck(ret);
        }

        /// <summary>
        /// Returns firmware code and corresponding value
        /// </summary>
        /// <param name="key">Out parameter. Returns firmwarecode key-"X-APP-Firmcode"</param>
        /// <param name="value">Out parameter. Returns its corresponding value</param> 
        /// <seealso cref="CurlError"/>
        /// <exception cref="InvalidOperationException"> for CurlTV specific errors</exception>
        public static void GetFirmcode(out StringBuilder key, out StringBuilder value)
        {
            key = new StringBuilder(MaxKeyValueSize);
            value = new StringBuilder(MaxKeyValueSize);
            int ret = CurlManagerImpl.Instance.GetFirmcode(key, value);
            ReturnCheck(ret);
        }

        /// <summary>
        /// Returns info link firmware code and corresponding value
        /// </summary> 
        public static void GetInfoLinkFirmcodeout(out StringBuilder key, out StringBuilder value)
        {
            key = new StringBuilder(MaxKeyValueSize);
            value = new StringBuilder(MaxKeyValueSize);
            int ret = CurlManagerImpl.Instance.GetInfoLinkFirmcode(key, value);
            ReturnCheck(ret);
        }

        /// <summary>
        /// Returns access token for quavilor platform service and corresponding value
        /// </summary>
        /// <param name="key">Out parameter. Returns access token key-"X-APP-Atoken"</param>
        /// <param name="value">Out parameter. Returns its corresponding value</param> 
        /// <seealso cref="CurlError"/>
        /// <exception cref="InvalidOperationException"> for CurlTV specific errors</exception>
        public static void GetATokenValue(out StringBuilder key, out StringBuilder value)
        {
            key = new StringBuilder(MaxKeyValueSize);
            value = new StringBuilder(MaxKeyValueSize);
            int ret = CurlManagerImpl.Instance.GetATokenValue(key, value);
            ReturnCheck(ret);
        }

        /// <summary>
        /// Returns User token and corresponding value
        /// </summary>
        /// <param name="key">Out parameter. Returns user auth key-"Authorization"</param>
        /// <param name="value">Out parameter. Returns its corresponding value</param> 
        /// <seealso cref="CurlError"/>
        /// <exception cref="InvalidOperationException"> for CurlTV specific errors</exception>
        public static void GetUserTokenValue(out StringBuilder key, out StringBuilder value)
        {
            key = new StringBuilder(MaxKeyValueSize);
            value = new StringBuilder(MaxKeyValueSize);
            int ret = CurlManagerImpl.Instance.GetUserTokenValue(key, value);
            ReturnCheck(ret);
        }

        /// <summary>
        /// Returns duid agreement and corresponding value
        /// </summary>
        /// <param name="value">Returns its corresponding value</param> 
        /// <seealso cref="CurlError"/>
        /// <exception cref="InvalidOperationException"> for CurlTV specific errors</exception>
        public static void GetDUIDAgreement(ref int value)
        {
            // Passed by reference, so the caller's current value goes in and the native result
            // comes back in the same variable.
            int ret = CurlManagerImpl.Instance.GetDUIDAgreement(ref value);
            ReturnCheck(ret);
        }

        /// <summary>
        /// Returns duid key and corresponding value
        /// </summary>
        /// <param name="key">Out parameter. Returns duid key-"X-APP-DUID"</param>
        /// <param name="value">Out parameter. Returns its corresponding value</param> 
        /// <seealso cref="CurlError"/>
        /// <exception cref="InvalidOperationException"> for CurlTV specific errors</exception>
        public static void GetDUIDValue(out StringBuilder key, out StringBuilder value)
        {
            key = new StringBuilder(MaxKeyValueSize);
            value = new StringBuilder(MaxKeyValueSize);
            int ret = CurlManagerImpl.Instance.GetDUIDValue(key, value);
            ReturnCheck(ret);
        }

        /// <summary>
        /// Returns PSID key and corresponding value
        /// </summary>
        /// <param name="key">Out parameter. Returns PSID key-"X-APP-PSID"</param>
        /// <param name="value">Out parameter. Returns its corresponding value</param> 
        /// <seealso cref="CurlError"/>
        /// <exception cref="InvalidOperationException"> for CurlTV specific errors</exception>
        public static void GetPSIDValue(out StringBuilder key, out StringBuilder value)
        {
            key = new StringBuilder(MaxKeyValueSize);
            value = new StringBuilder(MaxKeyValueSize);
            int ret = CurlManagerImpl.Instance.GetPSIDValue(key, value);
            ReturnCheck(ret);
        }
        /// <summary>
        /// Returns lang code query
        /// </summary>
        /// <param name="value">Returns lang code query. eg:&lang=en</param>
        /// <seealso cref="CurlError"/>
        /// <exception cref="InvalidOperationException"> for CurlTV specific errors</exception>
        public static void GetLangCodeQuery(out StringBuilder value)
        {
            // Only a value buffer is used, because the result is already a query fragment such as
            // &lang=en rather than a key/value pair.
            value = new StringBuilder(MaxKeyValueSize);
            int ret = CurlManagerImpl.Instance.GetLangCodeQuery(value);
            ReturnCheck(ret);
        }

        /// <summary>
        /// Returns appID key-X-APP-AppID and corresponding value for an application
        /// </summary>
        /// <param name="key">Out parameter. Returns appID key-"X-APP-AppID"</param>
        /// <param name="value">Out parameter. Returns its corresponding value</param> 
        /// <seealso cref="CurlError"/>
        /// <exception cref="InvalidOperationException"> for CurlTV specific errors</exception>
        /// 
        public static void GetAppID(out StringBuilder key, out StringBuilder value)
        {
            key = new StringBuilder(MaxKeyValueSize);
            // Unlike the other getters, the AppID value gets the larger MaxUriSize buffer.
            value = new StringBuilder(MaxUriSize);
            int ret = CurlManagerImpl.Instance.GetAppID(key, value);
            ReturnCheck(ret);
        }

        /// <summary>
        /// Set mandatory headers for a HTTP request 
        /// </summary>
        /// <param name="option">MandatoryHeaderOptions values delimited by '|'</param>
        /// <param name="appName">Application name (e.g. "vd_curl")</param> 
        /// <param name="request">Http request</param>
        /// <exception cref="InvalidOperationException"> for CurlTV specific errors</exception>
        public static void SetMandatoryHeaders(string option, string appName, ref HttpWebRequest request)
        {
            // Fixed-size byte buffers, not StringBuilders, because native code receives them as
            // raw pointers through IntPtr arrays.
            byte[][] headerKey = new byte[MaxQueryHeadersSize][];
            byte[][] headerValue = new byte[MaxQueryHeadersSize][];
            int count = headerKey.Length;

            GCHandle[] keyHandle = new GCHandle[count];
            GCHandle[] valueHandle = new GCHandle[count];

            // New byte arrays are zero-filled, so any buffer native code does not write reads back
            // as an empty string.
            for (int i = 0; i < count; i++)
            {
                headerKey[i] = new byte[KeyMaxSize];
                headerValue[i] = new byte[ValueMaxSize];
            }

            // These defaults are applied before the native call. They stay on the request even
            // when the call fails and an exception is thrown.
            request.ContentType = "application/json;charset=utf8";
            request.Accept = "application/json";
            request.Headers["Content-Length"] = "0";
            request.Headers["Cache-control"] = "no-cache";
            request.Headers["Accept-Encoding"] = "gzip,deflate";


            try
            {
                IntPtr[] pKeys = new IntPtr[count];
                IntPtr[] pVals = new IntPtr[count];

                // Each buffer is pinned so its address stays fixed while native code writes into
                // it. If an Alloc throws partway, the finally block still frees the handles
                // already taken.
                for (int i = 0; i < count; i++)
                {
                    keyHandle[i] = GCHandle.Alloc(headerKey[i], GCHandleType.Pinned);
                    pKeys[i] = keyHandle[i].AddrOfPinnedObject();
                    valueHandle[i] = GCHandle.Alloc(headerValue[i], GCHandleType.Pinned);
                    pVals[i] = valueHandle[i].AddrOfPinnedObject();
                }

                // Native code writes header names and values through these addresses, into at most
                // count slots.
                int ret = CurlManagerImpl.Instance.GetMandatoryHeaders(option, appName, pKeys, pVals);

                // Mirrors ReturnCheck. On either throw, the finally block still unpins every
                // buffer.
                if (ret < 0)
                {
                    Log.Error(Globals.LogTag, "vdcurl not initialized");
                    CurlErrorFactory.ThrowCurlException((int)CurlError.NotInitialized);
                }
                else if (ret == (int)CurlError.None)
                {
                    CurlErrorFactory.ThrowCurlException(ret);
                }
                else
                {
                    // Strings must be copied out here, while the buffers are still pinned. Once
                    // the handles are freed in finally, the pointers no longer refer to fixed
                    // memory.
                    string[] key = new string[count];
                    string[] val = new string[count];
                    for (int i = 0; i < count; i++)
                    {
                        // Reads bytes up to the first zero byte, matching the Ansi marshalling
                        // declared on the import.
                        key[i] = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pKeys[i]);
                        val[i] = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pVals[i]);
                    }

                    for (int i = 0; i < count; i++)
                    {
                        // PtrToStringAnsi returns null only for a zero pointer. A zero-filled
                        // buffer comes back as an empty string, not null.
                        if (!string.IsNullOrEmpty(key[i]) && val[i] != null)
                        {
                            request.Headers.Add(key[i], val[i]);
                            // Only the header name is logged, so token values do not reach the
                            // log.
                            Log.Error(Globals.LogTag, "key:" + key[i] + " value set");
                        }
                    }
                }
            }
            finally
            {
                // Handles left at their default value by an early failure report IsAllocated as
                // false and are skipped.
                for (int i = 0; i < count; i++)
                {
                    if (keyHandle[i].IsAllocated)
                        keyHandle[i].Free();

                    if (valueHandle[i].IsAllocated)
                        valueHandle[i].Free();
                }
            }
        }
    }
}
