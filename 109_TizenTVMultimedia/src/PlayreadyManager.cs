/*
 * Manages a PlayReady DRM session over the native DRM manager, passing each request as a named
 * SetData key. Init registers a managed challenge callback that base64-encodes the native
 * challenge and raises the license-request event. Properties gathered by AddProperty and
 * RemoveProperty are sent as one JSON string when Open runs. Url and InstallLicense push the
 * manifest and license text. For struct-shaped data, a SetDataParam is marshalled into a temporary
 * unmanaged block, and that block is freed after the call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using static Interop.DRMManagerAPI;

namespace Tizen.TV.Multimedia
{
#pragma warning disable 419
    /// <summary>
    /// This class is for managing PlayReady DRM.
    /// </summary>
    internal sealed class PlayreadyManager : DRMManager
    {
        /// <summary>
        /// Name to value pairs kept until Open serializes them. Dictionary keys are unique.
        /// </summary>
        private Dictionary<string, object> _properties;
        private string _url = null;

        private delegate int ChallengeDataCallback(string challengeData, int length, IntPtr userData = default(IntPtr));
        /// <summary>
        /// Held in a field so the delegate stays reachable for as long as native code may call
        /// through the pointer made from it.
        /// </summary>
        private ChallengeDataCallback _challengeDataCallback;

        /// <summary>
        /// Only param1 is set. param2 keeps its default zero.
        /// </summary>
        SetDataParam _setChallengeDataCallbackParam;

        internal PlayreadyManager() : base()
        {
            _properties = new Dictionary<string, object>();
        }

        /// <summary>
        /// Initializes the DRM manager and registers the challenge data callback.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        /// <param name="appId">The application id.</param>
        public override void Init(string appId = null)
        {
            base.Init(appId);
            // The callback is registered with DRMSession only after base.Init has returned.
            SetChallengeDataCallback();
        }

        /// <summary>
        /// Opens the DRM video stream.
        /// </summary>
        public override void Open()
        {
            string str = GetJsonFromProperties(_properties);
            // When the JSON text is empty, no json_string data is sent and only base.Open runs.
            if (str.Length != 0)
            {
                DRMErrorCodeExtensions.ThrowIfFailed(Interop.DRMManagerAPI.SetData(DRMSession, "json_string",
                                                    Marshal.StringToHGlobalAnsi(str)), this,
                                                    string.Format("{0} open is failed.", Type.ToString()));
            }

            base.Open();
        }

        /// <summary>
        /// Add the PlayreadyProperty contents
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        /// <param name="propertyName">The name of each Playready property field.</param>
        /// <param name="propertyValue">The value of each Playready property field.</param>
        public override void AddProperty(string propertyName, object propertyValue)
        {
            // Dictionary.Add throws ArgumentException for a name already present and
            // ArgumentNullException for a null name. To replace a value, remove the name first.
            _properties.Add(propertyName, propertyValue);
        }

        /// <summary>
        /// Remove a specific PlayreadyProperty content
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        /// <param name="propertyName">The name of each Playready property field.</param>
        /// <returns>True if successful; otherwise false.</returns>
        public override bool RemoveProperty(string propertyName)
        {
            // Returns false when the name was not present.
            return _properties.Remove(propertyName);
        }

        /// <summary>
        /// Install the DRM license
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        /// <exception cref="ArgumentNullException">license is null.</exception>
        public override void InstallLicense(string license)
        {
            if (license == null)
            {
                throw new System.ArgumentNullException("need to pass valid license string");
            }

            SetDataParam param;
            // param1 points at an ANSI copy of the license. param2 carries its length in
            // characters, widened to a pointer-sized value.
            param.param1 = Marshal.StringToHGlobalAnsi(license);
            param.param2 = new IntPtr(license.Length);
            var ptrResult = Marshal.AllocHGlobal(Marshal.SizeOf<SetDataParam>(param));
            // The block is freshly allocated, so there is no old content to release and fDeleteOld
            // is false.
            Marshal.StructureToPtr(param, ptrResult, false);
            try
            {
                DRMErrorCodeExtensions.ThrowIfFailed(Interop.DRMManagerAPI.SetData(DRMSession,
                    "install_license", ptrResult), this,
                    string.Format("InstallLicense for {0} is failed.", Type.ToString()));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs whether SetData succeeded or threw, releasing the struct block.
                Marshal.FreeHGlobal(ptrResult);
            }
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
                    throw new System.ArgumentNullException("value");
                }
                // The field is assigned before SetData, so if the native call fails the getter
                // still returns the new value.
                _url = value;
                DRMErrorCodeExtensions.ThrowIfFailed(Interop.DRMManagerAPI.SetData(DRMSession, "set_playready_manifest",
                                      Marshal.StringToHGlobalAnsi(_url)), this,
                                      string.Format("Url setting for {0} is failed.", Type.ToString()));
                Log.Info(DRMManager.LogTag, "manifest url : " + _url);
            }
        }

        /// <summary>
        /// Gets the type of DRM Manager.
        /// </summary>
        public override DRMType Type { get => DRMType.Playready; }

        internal override void UpdatePSSHDataCallback(int initType, IntPtr psshData, int length)
        {
            SetDataParam param;
            // param1 refers to the caller's buffer directly, with no copy. Native code reads it
            // during SetData.
            param.param1 = psshData;
            param.param2 = new IntPtr(length);
            var psshBytes = new byte[length];
            // This copy is used only for the base64 log entry written when SetData fails.
            Marshal.Copy(psshData, psshBytes, 0, length);

            var strPsshData = Convert.ToBase64String(psshBytes);
            var ptrResult = Marshal.AllocHGlobal(Marshal.SizeOf<SetDataParam>(param));
            Marshal.StructureToPtr(param, ptrResult, false);
            try
            {
                DRMErrorCodeExtensions.ThrowIfFailed(Interop.DRMManagerAPI.SetData(DRMSession,
                    "update_pssh_data", ptrResult), this,
                    string.Format("UpdatePSSHDataCallback for {0} is failed.", Type.ToString()));
            }
            catch (Exception ex)
            {
                Log.Error(DRMManager.LogTag, "PSSH Data : " +
                        Convert.ToBase64String(psshBytes));
                throw ex;
            }
            finally
            {
                Marshal.FreeHGlobal(ptrResult);
            }
        }

        private void SetChallengeDataCallback()
        {
            _challengeDataCallback = delegate (string challengeData, int length, IntPtr userData)
            {
                Log.Info(DRMManager.LogTag, string.Format("challengeData length : {0}, challengeData : {1}", length, challengeData));
                // Encodes the first length bytes of the ASCII form of challengeData. For "abc"
                // with length 3 the result is "YWJj". A length larger than the byte count makes
                // Convert throw ArgumentOutOfRangeException.
                string base64EncodedData = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(challengeData), 0, length);
                OnLicenseRequsted(new DRMLicenseRequestEventArgs(Type, base64EncodedData));
                // Zero goes back to native code after the license-request handlers have run.
                return 0;
            };
            _setChallengeDataCallbackParam.param1 = Marshal.GetFunctionPointerForDelegate(_challengeDataCallback);

            var ptrResult = Marshal.AllocHGlobal(Marshal.SizeOf<SetDataParam>(_setChallengeDataCallbackParam));
            Marshal.StructureToPtr(_setChallengeDataCallbackParam, ptrResult, false);
            Interop.DRMManagerAPI.SetData(DRMSession, "challenge_data_callback", ptrResult);
            // Frees only the temporary struct block. The delegate behind the pointer stays alive
            // through _challengeDataCallback.
            Marshal.FreeHGlobal(ptrResult);
        }
    }

}
