/*
 * Exposes a set of deprecated static ad entry points, each of which first runs a Cynara privilege
 * check and proceeds only when that check returns 2, throwing MethodAccessException otherwise. The
 * Cynara state (label, uid, init flag) is filled in lazily by InitializeCynara and shared by every
 * entry point and by the static constructor. Callers register callbacks either globally
 * (SetAdCallback, in an IntPtr-based old form or a string-based form paired with a
 * SynchronizationContext) or per request (ExecuteAd, stored in a concurrent dictionary under a key
 * from GetMsgKey). AdNativeCallback is the single inbound path for a request/response pair: with
 * no global callback it looks up the per-request dictionary, otherwise it derives a category and
 * feeds the global callbacks. A shared flag, Msg_Port_Is_Avaiable, records whether initialisation
 * has already happened so later calls can skip it.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.TV.Security.Privilege;
using System.Threading;
using System.Threading.Tasks;
using System.Text;
using System.IO;
using System.ComponentModel;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.Json;

namespace Tizen.TV.Service.AdAgent
{
    /// <summary>
    /// The AdAgent class provides the AdProvider interface.
    /// Use this class by referencing dll of Tizen.TV.Service.AdAgent.
    /// </summary>
    public class AdAgent
    {
        /// <summary>
        /// Callback for the IntPtr-based SetAdCallback overload; AdNativeCallback treats any
        /// non-null value here as a switch into its category-and-response branch instead of the
        /// per-request dictionary lookup.
        /// </summary>
        private static AdAgentResponseCallback myCallback_old = null;

        /// <summary>
        /// To set AD callback
        /// </summary>
        /// <param name="callback">typeof(AdAgentResponseCallback) The callback to get ad response</param>
        /// <privilege_level>platform</privilege_level>
        /// <since_tizen> 8 </since_tizen>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        [Obsolete("This API is deprecated, please use Tizen.TV.Service.AdAgent.Ex API instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void SetAdCallback(AdAgentResponseCallback callback)
        {
            int iRet = 0;
            try
            {
                // Cynara is set up on demand; if its initialisation failed earlier the flag is
                // still false, so each call retries it.
                if (!initCynara)
                {
                    InitializeCynara();
                }

                // Only a result of 2 lets the call continue; any other value falls to the else
                // branch and raises MethodAccessException carrying the privilege string.
                int iChkResult = Cynara.CynaraCheck(smackLabel, clientSession, uid, privilege);
                if (iChkResult == 2)
                {
                    // A null callback is not rejected here, unlike the other overload: it is
                    // replaced by ADDefaultResponseCB so that myCallback_old is non-null and
                    // AdNativeCallback still takes its category branch.
                    if (callback == null)
                    {
                        Log.Fatal(Tag, "input is null, use default callback");
                        myCallback_old = ADDefaultResponseCB;
                    }
                    else
                    {
                        myCallback_old = callback;
                    }

                    // Once the flag is set, later calls only swap the stored callback and return
                    // without re-initialising.
                    if (Msg_Port_Is_Avaiable)
                    {
                        Log.Info(Tag, "already init message port");
                        return;
                    }

                    Log.Info(Tag, "call InitMessagePort api in dynamic so");
                    iRet = 0;
                    if (iRet == 0)
                    {
                        Msg_Port_Is_Avaiable = true;
                    }
                    else
                    {
                        Msg_Port_Is_Avaiable = false;
                    }

                    Log.Error(Tag, "AD Init API return: " + iRet.ToString());
                }
                else
                {
                    throw new MethodAccessException(privilege);
                }
            }
            catch (MethodAccessException e)
            {
                Log.Info(Tag, "AccessErr = " + e.Message);
                // Rethrowing after logging keeps the exception type visible to the caller; the
                // same MethodAccessException thrown inside the try lands here rather than in the
                // general catch.
                throw;
            }
            catch (ObjectDisposedException e)
            {
                Log.Info(Tag, "ObjectErr: " + e.Message);
                throw;
            }
            catch (DllNotFoundException e)
            {
                // A missing native library is only logged; the method then returns normally,
                // unlike every other caught exception type.
                Log.Error(Tag, "FileErr: " + e.Message);
            }
            catch (Exception ev)
            {
                Log.Info(Tag, "err: " + ev.Message);
                throw;
            }
        }

        /// <summary>
        /// These are static readonly rather than const, so callers read the values at run time
        /// instead of having them copied in at compile time.
        /// </summary>
        [Obsolete("This is deprecated, please don't use it.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly int AD_EXEC_REQUEST = 0;
        [Obsolete("This is deprecated, please don't use it.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly int AD_EXEC_CLICK = 1;
        [Obsolete("This is deprecated, please don't use it.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly int AD_EXEC_REPORT_IMPRESSION = 2;
        [Obsolete("This is deprecated, please don't use it.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly int AD_EXEC_REPORT_HOVER = 3;
        [Obsolete("This is deprecated, please don't use it.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly int AD_EXEC_REPORT_CLOSE = 4;
        [Obsolete("This is deprecated, please don't use it.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly int AD_EXEC_IS_AVAILABLE = 5;

        /// <summary>
        /// Execute a request
        /// </summary>
        /// <param name="strADData">typeof(string) The strMsg to send</param>
        /// <privilege_level>platform</privilege_level>
        /// <returns>typeof(string) "0" if success</returns>
        /// <since_tizen> 8 </since_tizen>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        [Obsolete("This API is deprecated, please use Tizen.TV.Service.AdAgent.Ex API instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string AdExecute(string strADData)
        {
            // The whole input string is written to the log before any privilege check runs.
            Log.Info(Tag, "AdExecute in, strADData: " + strADData);
            string iRet = "0";
            try
            {
                if (!initCynara)
                {
                    InitializeCynara();
                }

                int iChkResult = Cynara.CynaraCheck(smackLabel, clientSession, uid, privilege);
                if (iChkResult == 2)
                {
                    if (!Msg_Port_Is_Avaiable)
                    {
                        int iRetAPI = 0;
                        if (iRetAPI == 0)
                        {
                            Msg_Port_Is_Avaiable = true;
                        }
                        else
                        {
                            Msg_Port_Is_Avaiable = false;
                        }
                    }
                    // Only emptiness is checked; a null strADData makes Length throw
                    // NullReferenceException, which the general catch logs and rethrows.
                    if (strADData.Length <= 0)
                    {
                        Log.Fatal(Tag, "input parament is not right, return directly");
                        throw new ArgumentNullException("strMsg is empty or CbFunc is null");
                    }
                    Log.Info(Tag, "call SendMessageEvent api in dynamic so");
                    // On the successful path the method returns "0" without sending anything from
                    // this code.
                    return iRet;
                }
                else
                {
                    throw new MethodAccessException(privilege);
                }
            }
            catch (MethodAccessException e)
            {
                Log.Info(Tag, "AccessErr = " + e.Message);
                throw;
            }
            catch (ObjectDisposedException e)
            {
                Log.Info(Tag, "ObjectErr: " + e.Message);
                throw;
            }
            catch (DllNotFoundException e)
            {
                Log.Error(Tag, "FileErr: " + e.Message);
            }
            catch (Exception e)
            {
                Log.Info(Tag, "err: " + e.Message);
                throw;
            }
            // Reached only after a DllNotFoundException was swallowed, so the caller still
            // receives "0".
            return iRet;
        }

        /// <summary>
        /// To finalize the AD Agent, you must call this API to destroy the resources.
        /// </summary>
        /// <privilege_level>platform</privilege_level>
        /// <returns>typeof(string) "0" if success</returns>
        /// <since_tizen> 8 </since_tizen>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        [Obsolete("This API is deprecated, please use Tizen.TV.Service.AdAgent.Ex API instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string AdFinalize()
        {
            // Performs the privilege check only; no state such as the stored callbacks or the
            // initialisation flag is reset.
            Log.Info(Tag, "AdFinalize in");
            string iRet = "0";
            try
            {
                if (!initCynara)
                {
                    InitializeCynara();
                }

                int iChkResult = Cynara.CynaraCheck(smackLabel, clientSession, uid, privilege);
                if (iChkResult == 2)
                {
                    // Returns "0" once the check returns 2; a failed check throws instead.
                    return iRet;
                }
                else
                {
                    throw new MethodAccessException(privilege);
                }
            }
            catch (MethodAccessException e)
            {
                Log.Info(Tag, "AccessErr = " + e.Message);
                throw;
            }
            catch (ObjectDisposedException e)
            {
                Log.Info(Tag, "ObjectErr: " + e.Message);
                throw;
            }
            catch (DllNotFoundException e)
            {
                Log.Error(Tag, "FileErr: " + e.Message);
            }
            catch (Exception e)
            {
                Log.Info(Tag, "err: " + e.Message);
                throw;
            }
            return iRet;
        }

        #region New C# API
        /// <summary>
        /// Error code enumerations.
        /// </summary>
        [Obsolete("This enumeration is deprecated, please don't use this.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public enum AD_API_ERROR_TYPE
        {
            /// <summary>
            /// No error
            /// </summary>
            AD_API_ERROR_NONE = 0,

            /// <summary>
            /// Invalid parameter
            /// </summary>
            AD_API_ERROR_INVALID_PARAMETER = 1,

            /// <summary>
            /// Failed to register message port
            /// </summary>
            AD_API_ERROR_FAILED_TO_REGISTER_PORT = 2,

            /// <summary>
            /// Failed to create thread
            /// </summary>
            AD_API_ERROR_FAILED_TO_CREAT_THREAD = 3,

            /// <summary>
            /// Failed to create ad agent instance
            /// </summary>
            AD_API_ERROR_FAILED_TO_CREAT_INSTANCE = 4,

            /// <summary>
            /// Daemon unavailable
            /// </summary>
            AD_API_ERROR_DAEMON_UNAVAILABLE = 5,

            /// <summary>
            /// Failed to dlopen so
            /// </summary>
            AD_API_ERROR_FAILED_DLOPEN_SO = 6,

            /// <summary>
            /// Unkown reason
            /// </summary>
            AD_API_ERROR_UNKOWN_REASON = 7,
        };

        /// <summary>
        /// Per-request callbacks keyed by GetMsgKey of the request JSON; a later ExecuteAd with the
        /// same key replaces the earlier callback, and AdNativeCallback looks entries up by
        /// recomputing the key from the incoming request.
        /// </summary>
        private static ConcurrentDictionary<string, AppCallbackDelegate> ADExecuteCBList = new ConcurrentDictionary<string, AppCallbackDelegate>();

        /// <summary>
        /// String-based global callback; set together with uiSynchronizationContext so that
        /// AdNativeCallback can post it to that context.
        /// </summary>
        private static AdAgentRespCallback myCallback = null;

        /// <summary>
        /// Context onto which AdNativeCallback posts myCallback; SetAdCallback rejects a null
        /// value, so it is non-null whenever myCallback is.
        /// </summary>
        private static SynchronizationContext uiSynchronizationContext;

        /// <summary>
        /// TaskScheduler for the current UI thread.
        /// </summary>
        private static readonly TaskScheduler TaskSchedulerUI;
        /// <summary>
        /// The callback prototype delegate.
        /// Invokes the delegated method whenever the Execute callback is forwarded to message port.
        /// </summary>
        private static MsgPortResponseCallback m_UserCallback = null;

        /// <summary>
        /// To set AD callback with SynchronizationContext
        /// </summary>
        /// <param name="callback">typeof(AdAgentRespCallback) The callback to get ad response and ad request </param>
        /// <param name="sc">typeof(SynchronizationContext) The SynchronizationContext used by `callback`</param>
        /// <privilege_level>platform</privilege_level>
        /// <since_tizen> 8 </since_tizen>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        [Obsolete("This API is deprecated, please use Tizen.TV.Service.AdAgent.Ex API instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void SetAdCallback(AdAgentRespCallback callback, SynchronizationContext sc)
        {
            // Unlike the IntPtr overload, this one throws when either argument is null rather than
            // substituting a default.
            Log.Info(Tag, "SetAdCallback in");
            int iRet = 0;
            try
            {
                if (!initCynara)
                {
                    InitializeCynara();
                }

                int iChkResult = Cynara.CynaraCheck(smackLabel, clientSession, uid, privilege);
                if (iChkResult == 2)
                {
                    // The ArgumentNullException thrown here is not a MethodAccessException, so it
                    // passes through the general catch, which logs and rethrows it.
                    if (callback == null || sc == null)
                    {
                        Log.Fatal(Tag, "input parament is not right, return directly");
                        throw new ArgumentNullException("Input value is not right");
                    }

                    // Both fields are assigned before the early return below, so a second call
                    // after initialisation still replaces the callback and context.
                    myCallback = callback;
                    uiSynchronizationContext = sc;
                    if (Msg_Port_Is_Avaiable)
                    {
                        Log.Info(Tag, "already init message port");
                        return;
                    }

                    Log.Info(Tag, "call InitMessagePort api in dynamic so");
                    iRet = 0;
                    if (iRet == 0)
                    {
                        Msg_Port_Is_Avaiable = true;
                    }
                    else
                    {
                        Msg_Port_Is_Avaiable = false;
                    }

                    Log.Error(Tag, "AD Init API return: " + iRet.ToString());
                }
                else
                {
                    throw new MethodAccessException(privilege);
                }
            }
            catch (MethodAccessException e)
            {
                Log.Info(Tag, "AccessErr = " + e.Message);
                throw;
            }
            catch (ObjectDisposedException e)
            {
                Log.Info(Tag, "ObjectErr: " + e.Message);
                throw;
            }
            catch (DllNotFoundException e)
            {
                Log.Error(Tag, "FileErr: " + e.Message);
            }
            catch (Exception e)
            {
                Log.Info(Tag, "err: " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Runs once on first use of the type; because it rethrows, a failed privilege check makes
        /// the type initialisation fail and every later access to AdAgent throws
        /// TypeInitializationException.
        /// </summary>
        static AdAgent()
        {
            Log.Info(Tag, "construct");
            try
            {
                if (!initCynara)
                {
                    InitializeCynara();
                }

                int iChkResult = Cynara.CynaraCheck(smackLabel, clientSession, uid, privilege);
                if (iChkResult == 2)
                {
                    // Assigned only when the check returns 2, so m_UserCallback stays null if the
                    // constructor throws.
                    m_UserCallback = AdNativeCallback;

                    // A Tizen synchronization context is installed only when the constructing
                    // thread has none, so FromCurrentSynchronizationContext below does not throw
                    // for lack of a context.
                    if (SynchronizationContext.Current == null)
                    {
                        Tizen.Applications.TizenSynchronizationContext.Initialize();
                    }

                    // Captures whichever context is current on the thread that first touched the
                    // type, not necessarily the context later passed to SetAdCallback.
                    TaskSchedulerUI = TaskScheduler.FromCurrentSynchronizationContext();
                }
                else
                {
                    throw new MethodAccessException(privilege);
                }
            }
            catch (MethodAccessException e)
            {
                Log.Info(Tag, "AccessErr = " + e.Message);
                // MethodAccessException is rethrown unchanged; other failures, such as Cynara
                // errors, go to the next catch and are rethrown too.
                throw;
            }
            catch (Exception ev)
            {
                Log.Info(Tag, "ev = " + ev.Message);
                throw;
            }
        }
        /// <summary>
        /// Process security label read from /proc/self/attr/current; it stays null until
        /// InitializeCynara succeeds and is passed to every CynaraCheck.
        /// </summary>
        private static string smackLabel;
        private static string uid;
        /// <summary>
        /// Every check uses this empty client session string.
        /// </summary>
        private static string clientSession = "";
        /// <summary>
        /// Used both as the privilege asked of Cynara and as the message of the
        /// MethodAccessException thrown when the check does not return 2.
        /// </summary>
        private static string privilege = "http://tizen.org/privilege/internal/default/platform";
        /// <summary>
        /// Set only after CynaraInitialize returned 0 and the label and uid were read; while false,
        /// each entry point calls InitializeCynara again.
        /// </summary>
        private static bool initCynara = false;

        private static void InitializeCynara()
        {
            // A non-zero result leaves initCynara false and smackLabel and uid unset, so the
            // following CynaraCheck runs with null label and uid and the next call tries again.
            int iRet = Cynara.CynaraInitialize(false);
            if (iRet != 0)
            {
                return;
            }

            try { smackLabel = File.ReadAllText(@"/proc/self/attr/current"); } catch (IOException) { smackLabel = ""; } // no security module here: the check runs unlabelled
            // Set before the flag so that once initCynara is true both label and uid have been
            // read.
            uid = Cynara.GetUid();
            initCynara = true;
        }

        /// <summary>
        /// Log tag shared by every message in this class.
        /// </summary>
        private const string Tag = "CSINT_Adagent";
        /// <summary>
        /// Stored by InitialzeAd and reused by ExecuteAd when it re-initialises; it is null until
        /// InitialzeAd has accepted an id.
        /// </summary>
        private static string m_strLocalAppId;
        /// <summary>
        /// Shared initialisation flag: the init entry points set it and then return early,
        /// ExecuteAd re-initialises while it is false, and AdNativeCallback and AdInitCallback can
        /// also set it.
        /// </summary>
        private static bool Msg_Port_Is_Avaiable = false;

        /// <summary>
        /// Execute a request
        /// </summary>
        /// <param name="strMsg">typeof(string) The message to send</param>
        /// <param name="CbFunc">typeof(AppCallbackDelegate) The callback is triggered when ad agent returns ad response</param>
        /// <privilege_level>platform</privilege_level>
        /// <remarks>Privileges required : [platform]</remarks>
        /// <returns>typeof(string) The request id to identify request</returns>
        [Obsolete("This API is deprecated, please use Tizen.TV.Service.AdAgent.Ex API instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string ExecuteAd(string strMsg, AppCallbackDelegate CbFunc)
        {
            string strRet = "";
            try
            {
                // The full message is logged before the privilege check.
                Log.Fatal(Tag, "send strMsg: " + strMsg);
                if (!initCynara)
                {
                    InitializeCynara();
                }

                int iChkResult = Cynara.CynaraCheck(smackLabel, clientSession, uid, privilege);
                if (iChkResult == 2)
                {
                    // If m_strLocalAppId was never set, InitialzeAd reads Length on null and the
                    // resulting exception is rethrown here, so InitialzeAd with a non-empty id is
                    // expected first unless the flag is already set.
                    if (!Msg_Port_Is_Avaiable)
                    {
                        InitialzeAd(m_strLocalAppId);
                    }

                    // A null CbFunc or empty strMsg is rejected before any key is computed; a null
                    // strMsg fails earlier on Length with NullReferenceException.
                    if (strMsg.Length <= 0 || CbFunc == null)
                    {
                        Log.Fatal(Tag, "input parament is not right, return directly");
                        throw new ArgumentNullException("strMsg is empty or CbFunc is null");
                    }

                    // GetMsgKey returns "" for unparsable JSON or wrong property types, which the
                    // next check turns into an ArgumentNullException.
                    string key = GetMsgKey(strMsg);
                    if (key.Length <= 0)
                    {
                        Log.Fatal(Tag, "input parament is not right, return directly");
                        throw new ArgumentNullException("strMsg content is not right");
                    }

                    Log.Info(Tag, "call SendMessageEvent api in dynamic so");
                    // Removing then adding gives last-writer-wins per key: a second request with
                    // the same adid and exec type replaces the first caller's callback.
                    if (ADExecuteCBList.ContainsKey(key))
                    {
                        AppCallbackDelegate CallbackTmp;
                        ADExecuteCBList.TryRemove(key, out CallbackTmp);
                    }

                    ADExecuteCBList.TryAdd(key, CbFunc);
                }
                else
                {
                    throw new MethodAccessException(privilege);
                }
            }
            catch (MethodAccessException e)
            {
                Log.Info(Tag, "AccessErr = " + e.Message);
                throw;
            }
            catch (ObjectDisposedException e)
            {
                Log.Info(Tag, "ObjectErr: " + e.Message);
                throw;
            }
            catch (DllNotFoundException e)
            {
                Log.Error(Tag, "FileErr: " + e.Message);
            }
            catch (Exception e)
            {
                Log.Info(Tag, "err: " + e.Message);
                throw;
            }

            // The successful path returns strRet as initialised above.
            return strRet;
        }

        /// <summary>
        /// Builds the lookup key used both when storing a per-request callback and when matching an
        /// incoming request. With the adid property "abc" and exec type 3 the key is "abc3";
        /// failing both, a request with an appid property uses that string; otherwise the whole
        /// request text is the key. Any parse or type error, for example exec type not being a JSON
        /// number, is logged and leaves the key as "".
        /// </summary>
        private static string GetMsgKey(string strRequest)
        {
            Log.Info(Tag, "GetMsgKey in, strRequest: " + strRequest);
            string key = "";
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(strRequest))
                {
                    JsonElement root = doc.RootElement;
                    if (root.TryGetProperty(Common.param_reqs_adid, out JsonElement contentTypeElement) &&
                        root.TryGetProperty(Common.param_exec_type, out JsonElement reqTypeElement))
                    {
                        // GetInt32 throws if the exec type is not an integer-valued number, and
                        // GetString throws if the adid is not a string; either way the catch below
                        // keeps key at "".
                        key = contentTypeElement.GetString() + reqTypeElement.GetInt32().ToString();
                    }
                    else if (root.TryGetProperty(Common.param_reqs_appid, out JsonElement registerIdElement))
                    {
                        key = registerIdElement.GetString();
                    }
                    else
                    {
                        // Fallback: the raw request string itself, so an identical string arriving
                        // later in AdNativeCallback matches it exactly.
                        key = strRequest;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(Tag, "err=" + ex.ToString());
            }

            return key;
        }

        /// <summary>
        /// Receives a native request/response pair of ANSI strings. Returns true on every path,
        /// including after a caught exception.
        /// </summary>
        private static bool AdNativeCallback(IntPtr requestMsg, IntPtr response)
        {
            Log.Info(Tag, "trigger C# message port callback");
            try
            {
                // Both native strings are copied into managed strings here, so the posted delegate
                // below works on these copies rather than on the native pointers.
                string strRequest = Marshal.PtrToStringAnsi(requestMsg);
                string strRsp = Marshal.PtrToStringAnsi(response);
                Log.Info(Tag, "strRequest: " + strRequest);
                Log.Info(Tag, "strRsp: " + strRsp);

                // The per-request dictionary is used only when neither global callback is
                // registered; with either one set, ExecuteAd callbacks are never invoked from
                // here.
                if (myCallback_old == null && myCallback == null)
                {
                    string key = GetMsgKey(strRequest);
                    if (ADExecuteCBList.ContainsKey(key))
                    {
                        Log.Error(Tag, "It is new C# API, will invoke the CB that app set");
                        // A matching per-request callback marks initialisation as done.
                        Msg_Port_Is_Avaiable = true;
                        ADExecuteCBList[key]?.Invoke(strRsp);
                    }
                }
                else
                {
                    Log.Error(Tag, "It is Old C# API, will check response and request");
                    // A request without both appid and category properties ends the call early
                    // with true and no callback runs.
                    using (JsonDocument doc = JsonDocument.Parse(strRequest))
                    {
                        JsonElement root1 = doc.RootElement;
                        if (root1.TryGetProperty(Common.param_reqs_appid, out JsonElement appIdElement) &&
                            root1.TryGetProperty(Common.param_reqs_cat, out JsonElement catElement))
                        {
                            string strCat;
                            using (JsonDocument docRsp = JsonDocument.Parse(strRsp))
                            {
                                // The category is replaced by "Hide" when the response has no
                                // ad_list or ad_list is the string "[]". GetString requires a JSON
                                // string, so an ad_list array makes it throw; the outer catch then
                                // logs and neither callback runs.
                                if (!docRsp.RootElement.TryGetProperty("ad_list", out JsonElement adListElement) ||
                                    string.Equals(adListElement.GetString(), "[]"))
                                {
                                    strCat = "Hide";
                                }
                                else
                                {
                                    strCat = catElement.GetString();
                                }
                            }

                            Log.Info(Tag, "strCat: " + strCat);
                            // The category is passed to the old callback as a freshly allocated
                            // ANSI copy; it is freed right after the invocation, so the callback
                            // must not keep the pointer.
                            IntPtr pReqMsg = Marshal.StringToCoTaskMemAnsi(strCat);
                            myCallback_old?.Invoke(pReqMsg, response);
                            if (myCallback != null)
                            {
                                // Post is asynchronous: myCallback runs later on the stored
                                // context with the request and response strings, after this method
                                // has already returned true.
                                uiSynchronizationContext.Post(delegate (object state) { myCallback.Invoke(strRequest, strRsp); }, null);
                            }

                            Log.Error(Tag, "free the native memory: pReqMsg");
                            // Frees the copy made above; the response pointer itself is passed
                            // through unchanged and not freed here.
                            Marshal.FreeCoTaskMem(pReqMsg);
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(Tag, "err=" + ex.ToString());
            }

            return true;
        }

        /// <summary>
        /// Sets the initialisation flag to true only when the status property equals the success
        /// value, and to false for any other string; a missing property leaves the flag untouched,
        /// and malformed JSON is logged and ignored.
        /// </summary>
        private static void AdInitCallback(string data)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(data))
                {
                    if (doc.RootElement.TryGetProperty(Common.AD_Daemon_Status_Res_Key, out JsonElement adInitElement))
                    {
                        Msg_Port_Is_Avaiable = (adInitElement.GetString() == Common.AD_Daemon_Status_Res_Sucess);
                        Log.Error(Tag, "Msg_Port_Is_Avaiable=" + Msg_Port_Is_Avaiable.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(Tag, "err=" + ex.ToString());
            }
        }

        /// <summary>
        /// Default response callback, used when [old] SetAdCallback() is given no callback
        /// </summary>
        private static bool ADDefaultResponseCB(IntPtr category, IntPtr response)
        {
            // Accepts any category and response and only logs; it exists so the IntPtr
            // SetAdCallback overload always has a non-null callback stored.
            Log.Info(Tag, "ADDefaultResponseCB");
            return true;
        }

        /// <summary>
        /// Initialize AD agent library. You should call this API before calling other APIs
        /// </summary>
        /// <param name="strLocalAppId">typeof(string) The message to send</param>
        /// <privilege_level>platform</privilege_level>
        /// <returns>typeof(int) 0 if success or negative value(see AD_API_ERROR_TYPE) if failure</returns>
        /// <since_tizen> 8 </since_tizen>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        [Obsolete("This API is deprecated, please use Tizen.TV.Service.AdAgent.Ex API instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static int InitialzeAd(string strLocalAppId)
        {
            // Returns 0 on the successful and already-initialised paths; a swallowed
            // DllNotFoundException also returns 0.
            int iRet = 0;
            try
            {
                Log.Fatal(Tag, "test init message port, strLocalAppId: " + strLocalAppId);
                if (!initCynara)
                {
                    InitializeCynara();
                }

                int iChkResult = Cynara.CynaraCheck(smackLabel, clientSession, uid, privilege);
                if (iChkResult == 2)
                {
                    // When initialisation is already recorded the id is not validated or stored,
                    // so m_strLocalAppId keeps its earlier value.
                    if (Msg_Port_Is_Avaiable)
                    {
                        Log.Info(Tag, "already init message port");
                        return iRet;
                    }

                    // A null id throws NullReferenceException here and an empty id
                    // ArgumentNullException; both are logged and rethrown by the general catch.
                    if (strLocalAppId.Length <= 0)
                    {
                        Log.Fatal(Tag, "input parament is not right, return directly");
                        throw new ArgumentNullException("Input value is not right");
                    }

                    // Stored only after validation, so ExecuteAd later reuses a non-empty id.
                    m_strLocalAppId = strLocalAppId;

                    Log.Info(Tag, "call InitMessagePort api in dynamic so");
                    iRet = 0;
                    if (iRet == 0)
                    {
                        Msg_Port_Is_Avaiable = true;
                    }
                    else
                    {
                        Msg_Port_Is_Avaiable = false;

                        string register_content = Common.AD_Daemon_Status_Request_Content;
                        if (ADExecuteCBList.ContainsKey(register_content))
                        {
                            AppCallbackDelegate CallbackTmp;
                            ADExecuteCBList.TryRemove(register_content, out CallbackTmp);
                        }

                        ADExecuteCBList.TryAdd(register_content, AdInitCallback);
                    }

                    Log.Error(Tag, "AD Init API return: " + iRet.ToString());
                }
                else
                {
                    throw new MethodAccessException(privilege);
                }
            }
            catch (MethodAccessException e)
            {
                Log.Info(Tag, "AccessErr = " + e.Message);
                throw;
            }
            catch (ObjectDisposedException e)
            {
                Log.Info(Tag, "ObjectErr: " + e.Message);
                throw;
            }
            catch (DllNotFoundException e)
            {
                Log.Error(Tag, "FileErr: " + e.Message);
            }
            catch (Exception e)
            {
                Log.Info(Tag, "err: " + e.Message);
                throw;
            }

            return iRet;
        }

        /// <summary>
        /// Finalize the AD Agent. You should call this API if you don't need the API
        /// </summary>
        /// <privilege_level>platform</privilege_level>
        /// <remarks>Privileges required : [platform]</remarks>
        [Obsolete("This API is deprecated, please use Tizen.TV.Service.AdAgent.Ex API instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void FinalizeAd()
        {
            // Runs only the privilege check; on the result 2 nothing is released, and on any other
            // result MethodAccessException is thrown.
            Log.Info(Tag, "FinalizeAd in");
            try
            {
                if (!initCynara)
                {
                    InitializeCynara();
                }

                int iChkResult = Cynara.CynaraCheck(smackLabel, clientSession, uid, privilege);
                if (iChkResult == 2)
                {
                }
                else
                {
                    throw new MethodAccessException(privilege);
                }
            }
            catch (MethodAccessException e)
            {
                Log.Info(Tag, "AccessErr = " + e.Message);
                throw;
            }
            catch (ObjectDisposedException e)
            {
                Log.Info(Tag, "ObjectErr: " + e.Message);
                throw;
            }
            catch (DllNotFoundException e)
            {
                Log.Error(Tag, "FileErr: " + e.Message);
            }
            catch (Exception e)
            {
                Log.Info(Tag, "err: " + e.Message);
                throw;
            }
        }
        #endregion New C# API
    }
}
