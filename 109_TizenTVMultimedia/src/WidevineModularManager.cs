/*
 * Manages a Widevine modular DRM session over the native DRM manager. Init registers two managed
 * callbacks, one for challenge data and one for session ids. Each function pointer is marshalled
 * inside a SetDataParam into a temporary unmanaged block. The Url and AppSession setters store the
 * value and pass an ANSI copy to native code under a named SetData key. Both registered callbacks
 * return 0 without reading their arguments.
 */
using System;
using System.Runtime.InteropServices;
using static Interop.DRMManagerAPI;

namespace Tizen.TV.Multimedia
{
#pragma warning disable 419
    /// <summary>
    /// This class is for managing Widevine modular DRM.
    /// </summary>
    internal sealed class WidevineModularManager : DRMManager
    {
        private string _url = null;
        private string _appSession = null;

        private delegate int ChallengeDataCallback(int sessionId, string keyRequest, int keyRequestLen, string serverUrl, int serverUrlLen, IntPtr userData = default(IntPtr));
        /// <summary>
        /// Kept in a field so the delegate stays reachable while native code holds the pointer made
        /// from it. The same holds for _sessionIDCallback.
        /// </summary>
        private ChallengeDataCallback _challengeDataCallback;

        private delegate int SessionIDCallback(int sessionId, int mimeType, IntPtr userData = default(IntPtr));
        private SessionIDCallback _sessionIDCallback;

        /// <summary>
        /// Only param1 of each struct is set. param2 keeps its default zero.
        /// </summary>
        SetDataParam _setChallengeDataCallbackParam;
        SetDataParam _setSessionIDCallbackParam;

        public WidevineModularManager() : base()
        {
        }

        /// <summary>
        /// Initializes the DRM manager and registers the challenge data and session id callbacks.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        /// <param name="appId">The application id.</param>
        public override void Init(string appId = null)
        {
            base.Init(appId);
            // Both registrations use DRMSession and run after base.Init has returned, with the
            // challenge callback registered first.
            SetChallengeDataCallback();
            SetSessionIDCallback();
        }

        /// <summary>
        /// Set manifest file url
        /// </summary>
        public override string Url
        {
            get
            {
                return _url;
            }
            set
            {
                if(value == null)
                {
                    // Null is refused before anything is stored. An empty string passes through.
                    throw new System.ArgumentNullException("value");
                }
                // The field is updated before the native call.
                _url = value;
                Interop.DRMManagerAPI.SetData(DRMSession, "set_playready_manifest",
                Marshal.StringToHGlobalAnsi(_url));
                Log.Info(DRMManager.LogTag, "manifest url : " + _url);
            }
        }
        /// <summary>
        /// Set app session
        /// </summary>
        internal override string AppSession
        {
            get
            {
                return _appSession;
            }
            set
            {
                if(value == null)
                {
                    // Same rule as Url: null throws before the field or native state changes.
                    throw new System.ArgumentNullException("value");
                }
                _appSession = value;
                Interop.DRMManagerAPI.SetData(DRMSession, "widevine_app_session",
                Marshal.StringToHGlobalAnsi(_appSession));
                Log.Info(DRMManager.LogTag, "widevine app session : " + _appSession);
            }
        }

        /// <summary>
        /// Install the DRM license
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public override void InstallLicense(string license)
        {
        }

        private void SetChallengeDataCallback()
        {
            _challengeDataCallback = delegate (int sessionId, string keyRequest, int keyRequestLen, string serverUrl, int serverUrlLen, IntPtr userData)
            {
                // Returns 0 to native code and ignores the key request and server URL it receives.
                return 0;
            };
            _setChallengeDataCallbackParam.param1 = Marshal.GetFunctionPointerForDelegate(_challengeDataCallback);

            var ptrResult = Marshal.AllocHGlobal(Marshal.SizeOf<SetDataParam>(_setChallengeDataCallbackParam));
            // The block is freshly allocated, so fDeleteOld is false. It is freed right after
            // SetData, while the delegate itself stays alive in its field.
            Marshal.StructureToPtr(_setChallengeDataCallbackParam, ptrResult, false);
            Interop.DRMManagerAPI.SetData(DRMSession, "widevine_challenge_callback", ptrResult);
            Marshal.FreeHGlobal(ptrResult);
        }

        private void SetSessionIDCallback()
        {
            _sessionIDCallback = delegate (int sessionId, int mimeType, IntPtr userData)
            {
                // Returns 0 without using the session id or mime type.
                return 0;
            };
            _setSessionIDCallbackParam.param1 = Marshal.GetFunctionPointerForDelegate(_sessionIDCallback);

            var ptrResult = Marshal.AllocHGlobal(Marshal.SizeOf<SetDataParam>(_setSessionIDCallbackParam));
            Marshal.StructureToPtr(_setSessionIDCallbackParam, ptrResult, false);
            Interop.DRMManagerAPI.SetData(DRMSession, "widevine_get_session_id_callback", ptrResult);
            // Frees only the struct block. _sessionIDCallback keeps the delegate behind the
            // pointer alive.
            Marshal.FreeHGlobal(ptrResult);
        }
    }
}
