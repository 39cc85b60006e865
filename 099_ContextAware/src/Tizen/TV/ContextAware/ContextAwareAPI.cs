namespace Tizen.TV.ContextAware
{
    using global::System;
    using global::System.IO;
    using Tizen.TV.Security.Privilege;

    /// <summary>
    /// Inteface for ContextAware API.
    /// The ContextAwareAPI is an interface of context aware service that provides both read and subscribe features.
    /// It allows you to read current TV context and get notified whenever TV context changes.
    /// </summary>
    /// <since_tizen> 4 </since_tizen>
    public class ContextAwareAPI : IContextAwareAPI
    {
        /// <summary>
        /// Client Session
        /// </summary>
        private static string clientSession = "";

        /// <summary>
        /// Privilege
        /// </summary>
        private static string privilege = "http://tizen.org/privilege/internal/default/platform";

        /// <summary>
        /// Smack Label
        /// </summary>
        private static string smackLabel;

        /// <summary>
        /// UID
        /// </summary>
        private static string uid;

        /// <summary>
        /// Log Tag
        /// </summary>
        private const string LOG_TAG = "CS_TEST";

        /// <summary>
        /// Cynara Initialised Flag
        /// </summary>
        private static bool cynaraInitialised = false;

        /// <summary>
        /// ContextAwareAPI object
        /// </summary>
        private static readonly ContextAwareAPI _Instance = new ContextAwareAPI();

        /// <summary>
        /// InitialiseCynaraCheck Checker
        /// </summary>
        private static void InitialiseCynaraCheck()
        {
            // Any exception other than ObjectDisposedException leaves this try unchanged, so a
            // failed file read or uid lookup reaches the caller with cynaraInitialised still
            // false.
            try
            {
                // A nonzero result from CynaraInitialize is treated as failure, and no label or
                // uid is read until it returns zero.
                if (Cynara.CynaraInitialize(false) != 0)
                {
                    throw new UnauthorizedAccessException("Unable to Check Access, Try later");
                }

                // The label is read from this process's own attribute file, so the check below is
                // made for the calling process and not for any other.
                try { smackLabel = File.ReadAllText(@"/proc/self/attr/current"); } catch (IOException) { smackLabel = ""; } // no security module here: the check runs unlabelled
                // The uid is fetched after the label, so both are set before the flag is raised.
                uid = Cynara.GetUid();

                // The flag is set only after initialisation, label and uid have all succeeded, so
                // a throw on any earlier step leaves it false and the next check starts again from
                // the beginning.
                cynaraInitialised = true;
            }
            catch (ObjectDisposedException e)
            {
                // Rethrowing with "throw e" resets the stack trace to this line; "throw;" would
                // keep the original one.
                throw e;
            }
        }

       /// <summary>
        /// Checks Security Access
        /// </summary>
        private static void CheckSecurityAccess()
        {
            try
            {
                // Initialisation runs lazily on the first check and is skipped once the flag is
                // set. Nothing here guards two threads that arrive together before the flag is
                // set.
                if (!cynaraInitialised)
                {
                    InitialiseCynaraCheck();
                }

                // The session is the empty string, so the check rests only on label, uid and
                // privilege.
                int checkResult = Cynara.CynaraCheck(smackLabel, clientSession, uid, privilege);

                // Only a result of exactly 2 lets the caller through; every other value, including
                // zero, throws.
                if (checkResult != 2)
                {
                    // The privilege string is the exception message, so the caller can see which
                    // privilege was refused.
                    throw new MethodAccessException(privilege);
                }
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Initializes a new instance of the ContextAwareAPI class.
        /// </summary>
        private ContextAwareAPI()
        {
            try
            {
                // The constructor runs once, when _Instance is built during static initialisation.
                // A refused check therefore fails the type initialiser, and every later use of the
                // class throws TypeInitializationException.
                CheckSecurityAccess();
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Get Instance of the ContextAwareAPI class.
        /// </summary>
        /// <exception cref="NotImplementedException">Not implemented.</exception>
        /// <returns>ContextAwareAPI object</returns>
        public static ContextAwareAPI GetInstance()
        {
            // The service-enabled check runs on every call, while the access check runs only once,
            // when the instance is built.
            bool serviceStatus = ContextAwareImpl.Instance.GetServiceEnabled();
            if (!serviceStatus)
            {
                // NotImplementedException here means the service is disabled; it does not mean the
                // method is missing.
                throw new NotImplementedException();
            }

            // Every caller receives the same single instance.
            return _Instance;
        }

        /// <summary>
        /// To Initialize Service.
        /// </summary>
        /// <returns>boolean</returns>
        public bool InitializeService()
        {
            // InitializeService and IntializeService both forward to the same InitService, so
            // either name gives the same result.
            return ContextAwareImpl.Instance.InitService();
        }

        /// <summary>
        /// To Intialize service
        /// </summary>
        /// <returns>boolean</returns>
        public bool IntializeService()
        {
            // This is the same as InitializeService, reached under a second spelling.
            return ContextAwareImpl.Instance.InitService();
        }

        /// <summary>
        /// To Finalize Service.
        /// </summary>
        /// <returns>boolean</returns>
        public bool FinalizeService()
        {
            return ContextAwareImpl.Instance.FiniService();
        }

        /// <summary>
        /// To Read a subject.
        /// </summary>
        /// <param name="szSubject">Subject</param>
        /// <param name="data">Data</param>
        /// <returns>boolean</returns>
        public bool Read(string szSubject, out string data)
        {
            // The result of the backing read is passed to the caller unchanged, even when it is
            // null or empty.
            data = ContextAwareImpl.Instance.Read(szSubject);

            // Null and empty results both count as failure. On false, data may hold either null or
            // "".
            if (data == null || data.Length == 0)
                return false;
            return true;
        }

        /// <summary>
        /// To Read a subject with data.
        /// </summary>
        /// <param name="szSubject">Subject</param>
        /// <param name="inputJson">Json input</param>
        /// <param name="data">Data</param>
        /// <returns>boolean</returns>
        public bool Read(string szSubject, string inputJson, out string data)
        {
            // This is the same as Read(szSubject) with an extra JSON input, and it follows the
            // same null-or-empty rule.
            data = ContextAwareImpl.Instance.Read(szSubject, inputJson);

            if (data == null || data.Length == 0)
                return false;
            return true;
        }

        /// <summary>
        /// To write on a subject.
        /// </summary>
        /// <param name="szSubject">Subject</param>
        /// <param name="data">Data</param>
        /// <returns>boolean</returns>
        public bool Write(string szSubject, string data)
        {
            return ContextAwareImpl.Instance.Write(szSubject, data);
        }

        /// <summary>
        /// To request for a subject.
        /// </summary>
        /// <param name="szSubject">Subject</param>
        /// <param name="objCallback">call back object</param>
        /// <param name="pUserData">user data</param>
        /// <returns>boolean</returns>
        public bool Request(string szSubject, RequestCallbackObject objCallback, IntPtr pUserData)
        {
            // The callback and pUserData are passed on as given; pUserData is an opaque pointer
            // that this class never reads.
            return ContextAwareImpl.Instance.Request(szSubject, objCallback, pUserData);
        }

        /// <summary>
        /// To request for a subject with data.
        /// </summary>
        /// <param name="szSubject">Subject</param>
        /// <param name="inputJson">json input</param>
        /// <param name="objCallback">callback object</param>
        /// <param name="pUserData">user data</param>
        /// <returns>boolean</returns>
        public bool Request(string szSubject, string inputJson, RequestCallbackObject objCallback, IntPtr pUserData)
        {
            return ContextAwareImpl.Instance.Request(szSubject, inputJson, objCallback, pUserData);
        }

        /// <summary>
        /// To subscribe for a subject.
        /// </summary>
        /// <param name="szSubject">Subject</param>
        /// <param name="objCallback">callback object</param>
        /// <param name="pUserData">user data</param>
        /// <returns>boolean</returns>
        public bool Subscribe(string szSubject, SubscribeCallbackObject objCallback, IntPtr pUserData)
        {
            // Subscribe and Unsubscribe take the same three arguments, so a caller can use the
            // same arguments on both calls.
            return ContextAwareImpl.Instance.Subscribe(szSubject, objCallback, pUserData);
        }

        /// <summary>
        /// To unsubscribe from a subject.
        /// </summary>
        /// <param name="szSubject">Subject</param>
        /// <param name="objCallback">call back object</param>
        /// <param name="pUserData">user data</param>
        /// <returns>boolean</returns>
        public bool Unsubscribe(string szSubject, SubscribeCallbackObject objCallback, IntPtr pUserData)
        {
            return ContextAwareImpl.Instance.Unsubscribe(szSubject, objCallback, pUserData);
        }

        /// <summary>
        /// To request for preferred channel list with input JSONobject
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="data">Data</param>
        /// <returns>boolean</returns>
        public bool ReadPrefChannelList(string inputJson, out string data)
        {
            // Every Read... wrapper below follows the same pattern: copy the result out, then
            // return false when it is null or empty.
            data = ContextAwareImpl.Instance.ReadPrefChannelList(inputJson);

            if (data == null || data.Length == 0)
                return false;
            return true;
        }

        /// <summary>
        /// To request for preferred channel list
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool RequestPrefChannelList(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.RequestPrefChannelList(inputJson, objCallback, pData);
        }

        /// <summary>
        /// To subscribe for preferred channel list
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool SubscribePrefChannelList(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            // Every Subscribe... and Unsubscribe... pair below takes the same callback and pData
            // arguments.
            return ContextAwareImpl.Instance.SubscribePrefChannelList(objCallback, pData);
        }

        /// <summary>
        /// To unsubscribe for preferred channel list
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool UnsubscribePrefChannelList(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.UnsubscribePrefChannelList(objCallback, pData);
        }

        /// <summary>
        /// To request for preferred channel list
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="data">Data</param>
        /// <returns>boolean</returns>
        public bool ReadPrefChannelListByCurrentSource(string inputJson, out string data)
        {
            data = ContextAwareImpl.Instance.ReadPrefChannelListByCurrentSource(inputJson);

            if (data == null || data.Length == 0)
                return false;
            return true;
        }

        /// <summary>
        /// To request for preferred channel list
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool RequestPrefChannelListByCurrentSource(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.RequestPrefChannelListByCurrentSource(inputJson, objCallback, pData);
        }

        /// <summary>
        /// To request for preferred channel list
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="data">Data</param>
        /// <returns>boolean</returns>
        public bool ReadPrefChannelListByCurrentSourceMRU(string inputJson, out string data)
        {
            data = ContextAwareImpl.Instance.ReadPrefChannelListByCurrentSourceMRU(inputJson);

            if (data == null || data.Length == 0)
                return false;
            return true;
        }

        /// <summary>
        /// To request for preferred channel list
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool RequestPrefChannelListByCurrentSourceMRU(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.RequestPrefChannelListByCurrentSourceMRU(inputJson, objCallback, pData);
        }

        /// <summary>
        /// To request for preferred channel list WeekTimeTable
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="data">Data</param>
        /// <returns>boolean</returns>
        public bool ReadPrefChannelListWeekTimeTable(string inputJson, out string data)
        {
            data = ContextAwareImpl.Instance.ReadPrefChannelListWeekTimeTable(inputJson);

            if (data == null || data.Length == 0)
                return false;
            return true;
        }

        /// <summary>
        /// To request for preferred channel list WeekTimeTable
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool RequestPrefChannelListWeekTimeTable(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.RequestPrefChannelListWeekTimeTable(inputJson, objCallback, pData);
        }

        /// <summary>
        /// To subscribe for preferred channel list WeekTimeTable
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool SubscribePrefChannelListWeekTimeTable(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.SubscribePrefChannelListWeekTimeTable(objCallback, pData);
        }

        /// <summary>
        /// To unsubscribe for preferred channel list WeekTimeTable
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool UnsubscribePrefChannelListWeekTimeTable(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.UnsubscribePrefChannelListWeekTimeTable(objCallback, pData);
        }

        /// <summary>
        /// To request for preferred channel list by Service provider
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="data">Data</param>
        /// <returns>boolean</returns>
        public bool ReadPrefChannelListByServiceProvider(string inputJson, out string data)
        {
            data = ContextAwareImpl.Instance.ReadPrefChannelListByServiceProvider(inputJson);

            if (data == null || data.Length == 0)
                return false;
            return true;
        }

        /// <summary>
        /// To request for preferred channel list by Service provider
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool RequestPrefChannelListByServiceProvider(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.RequestPrefChannelListByServiceProvider(inputJson, objCallback, pData);
        }

        /// <summary>
        /// To request for current broadcast program
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="data">Data</param>
        /// <returns>boolean</returns>
        public bool ReadCurrentBroadcastProgram(string inputJson, out string data)
        {
            data = ContextAwareImpl.Instance.ReadCurrentBroadcastProgram(inputJson);

            if (data == null || data.Length == 0)
                return false;
            return true;
        }

        /// <summary>
        /// To request for current broadcast program
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool RequestCurrentBroadcastProgram(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.RequestCurrentBroadcastProgram(inputJson, objCallback, pData);
        }

        /// <summary>
        /// To subscribe for broadcast program.
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool SubscribeBroadcastProgram(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.SubscribeBroadcastProgram(objCallback, pData);
        }

        /// <summary>
        /// To unsubscribe for broadcast program.
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool UnsubscribeBroadcastProgram(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.UnsubscribeBroadcastProgram(objCallback, pData);
        }

        /// <summary>
        /// To request for current broadcast status
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="data">Data</param>
        /// <returns>boolean</returns>
        public bool ReadCurrentBroadcastStatus(string inputJson, out string data)
        {
            data = ContextAwareImpl.Instance.ReadCurrentBroadcastStatus(inputJson);

            if (data == null || data.Length == 0)
                return false;
            return true;
        }

        /// <summary>
        /// To request for current broadcast status
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool RequestCurrentBroadcastStatus(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.RequestCurrentBroadcastStatus(inputJson, objCallback, pData);
        }

        /// <summary>
        /// To subscribe for broadcast status.
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool SubscribeBroadcastStatus(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.SubscribeBroadcastStatus(objCallback, pData);
        }

        /// <summary>
        /// To unsubscribe for broadcast status.
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool UnsubscribeBroadcastStatus(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.UnsubscribeBroadcastStatus(objCallback, pData);
        }

        /// <summary>
        /// To request for current source info with input JSONobject
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="data">Data</param>
        /// <returns>boolean</returns>
        public bool ReadCurrentSourceInfo(string inputJson, out string data)
        {
            data = ContextAwareImpl.Instance.ReadCurrentSourceInfo(inputJson);

            if (data == null || data.Length == 0)
                return false;
            return true;
        }

        /// <summary>
        /// To request for current source info
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool RequestCurrentSourceInfo(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.RequestCurrentSourceInfo(inputJson, objCallback, pData);
        }

        /// <summary>
        /// To subscribe for source info
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool SubscribeSourceInfo(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.SubscribeSourceInfo(objCallback, pData);
        }

        /// <summary>
        /// To unsubscribe for source info
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool UnsubscribeSourceInfo(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.UnsubscribeSourceInfo(objCallback, pData);
        }

        /// <summary>
        /// To request for current app info with input JSONobject
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="data">Data</param>
        /// <returns>boolean</returns>
        public bool ReadCurrentAppInfo(string inputJson, out string data)
        {
            data = ContextAwareImpl.Instance.ReadCurrentAppInfo(inputJson);

            if (data == null || data.Length == 0)
                return false;
            return true;
        }

        /// <summary>
        /// To request for current app info
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool RequestCurrentAppInfo(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.RequestCurrentAppInfo(inputJson, objCallback, pData);
        }

        /// <summary>
        /// To subscribe for app info
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool SubscribeAppInfo(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.SubscribeAppInfo(objCallback, pData);
        }

        /// <summary>
        /// To unsubscribe for app info
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool UnsubscribeAppInfo(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.UnsubscribeAppInfo(objCallback, pData);
        }

        /// <summary>
        /// To request for Current Volume Level
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="data">Data</param>
        /// <returns>boolean</returns>
        public bool ReadCurrentVolumeLevel(string inputJson, out string data)
        {
            data = ContextAwareImpl.Instance.ReadCurrentVolumeLevel(inputJson);

            if (data == null || data.Length == 0)
                return false;
            return true;
        }

        /// <summary>
        /// To request for current volume level
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool RequestCurrentVolumeLevel(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.RequestCurrentVolumeLevel(inputJson, objCallback, pData);
        }

        /// <summary>
        /// To subscribe for volume level
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool SubscribeVolumeLevel(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.SubscribeVolumeLevel(objCallback, pData);
        }

        /// <summary>
        /// To unsubscribe for volume level
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool UnsubscribeVolumeLevel(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.UnsubscribeVolumeLevel(objCallback, pData);
        }

        /// <summary>
        /// To subscribe for LKFS value
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool SubscribeLKFSValue(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            // Only subscribe and unsubscribe are offered for the LKFS value; this class has no
            // read or request for it.
            return ContextAwareImpl.Instance.SubscribeLKFSValue(objCallback, pData);
        }

        /// <summary>
        /// To unsubscribe for LKFS value
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool UnsubscribeLKFSValue(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.UnsubscribeLKFSValue(objCallback, pData);
        }

        /// <summary>
        /// To request for current sound output status
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="data">Data</param>
        /// <returns>boolean</returns>
        public bool ReadCurrentSoundOutputStatus(string inputJson, out string data)
        {
            data = ContextAwareImpl.Instance.ReadCurrentSoundOutputStatus(inputJson);

            if (data == null || data.Length == 0)
                return false;
            return true;
        }

        /// <summary>
        /// To request for current sound output status
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool RequestCurrentSoundOutputStatus(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.RequestCurrentSoundOutputStatus(inputJson, objCallback, pData);
        }

        /// <summary>
        /// To subscribe for sound output status
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool SubscribeSoundOutputStatus(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.SubscribeSoundOutputStatus(objCallback, pData);
        }

        /// <summary>
        /// To unsubscribe for sound output status
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool UnsubscribeSoundOutputStatus(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.UnsubscribeSoundOutputStatus(objCallback, pData);
        }

        /// <summary>
        /// To read current sound output mode
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="data">Data</param>
        /// <returns>boolean</returns>
        public bool ReadCurrentSoundOutputMode(string inputJson, out string data)
        {
            data = ContextAwareImpl.Instance.ReadCurrentSoundOutputMode(inputJson);

            if (data == null || data.Length == 0)
                return false;
            return true;
        }

        /// <summary>
        /// To request for current sound output mode
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool RequestCurrentSoundOutputMode(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.RequestCurrentSoundOutputMode(inputJson, objCallback, pData);
        }

        /// <summary>
        /// To subscribe for sound output mode
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool SubscribeSoundOutputMode(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.SubscribeSoundOutputMode(objCallback, pData);
        }

        /// <summary>
        /// To unsubscribe for sound output mode
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool UnsubscribeSoundOutputMode(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.UnsubscribeSoundOutputMode(objCallback, pData);
        }

        /// <summary>
        /// To read current source status
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="data">Data</param>
        /// <returns>boolean</returns>
        public bool ReadCurrentSourceStatus(string inputJson, out string data)
        {
            data = ContextAwareImpl.Instance.ReadCurrentSourceStatus(inputJson);

            if (data == null || data.Length == 0)
                return false;
            return true;
        }

        /// <summary>
        /// To request for current source status 
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool RequestCurrentSourceStatus(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.RequestCurrentSourceStatus(inputJson, objCallback, pData);
        }

        /// <summary>
        /// To subscribe for source status
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool SubscribeSourceStatus(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.SubscribeSourceStatus(objCallback, pData);
        }

        /// <summary>
        /// To unsubscribe for source status
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool UnsubscribeSourceStatus(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.UnsubscribeSourceStatus(objCallback, pData);
        }

        /// <summary>
        /// To subscribe for streaming event
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool SubscribeStreamingEvent(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            // Streaming events can only be subscribed to here; WriteRawStreamingEvent is the one
            // way to write them.
            return ContextAwareImpl.Instance.SubscribeStreamingEvent(objCallback, pData);
        }

        /// <summary>
        /// To unsubscribe for streaming event
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool UnsubscribeStreamingEvent(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.UnsubscribeStreamingEvent(objCallback, pData);
        }

        /// <summary>
        /// To request for current brightness level
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="data">Data</param>
        /// <returns>boolean</returns>
        public bool ReadCurrentBrightnessLevel(string inputJson, out string data)
        {
            data = ContextAwareImpl.Instance.ReadCurrentBrightnessLevel(inputJson);

            if (data == null || data.Length == 0)
                return false;
            return true;
        }

        /// <summary>
        /// To request for current brightness level
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool RequestCurrentBrightnessLevel(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.RequestCurrentBrightnessLevel(inputJson, objCallback, pData);
        }

        /// <summary>
        /// To subscribe for brightness level
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool SubscribeBrightnessLevel(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.SubscribeBrightnessLevel(objCallback, pData);
        }

        /// <summary>
        /// To unsubscribe for brightness level
        /// </summary>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool UnsubscribeBrightnessLevel(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return ContextAwareImpl.Instance.UnsubscribeBrightnessLevel(objCallback, pData);
        }

        /// <summary>
        /// To request for statistic app
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <param name="objCallback">callback object</param>
        /// <param name="pData">user data</param>
        /// <returns>boolean</returns>
        public bool RequestStatisticApp(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            // Statistic app data is offered only as a callback request; this class has no
            // synchronous read for it.
            return ContextAwareImpl.Instance.RequestStatisticApp(inputJson, objCallback, pData);
        }

        /// <summary>
        /// To write Raw streaming event
        /// </summary>
        /// <param name="inputJson">JSON object</param>
        /// <returns>boolean</returns>
        public bool WriteRawStreamingEvent(string inputJson)
        {
            return ContextAwareImpl.Instance.WriteRawStreamingEvent(inputJson);
        }

    }
}
