using System;
using System.Diagnostics;
using System.IO;
using Tizen;
using static Interop.BridgeAPI;
using BridgeAPI = Interop.BridgeAPI;
using System.Runtime.InteropServices;
using static Tizen.TV.Security.Privilege.Cynara;

internal static partial class Interop
{
    internal static partial class ExternalSpeakerLibraries
    {
        public const string Bridge = "libsscservice-api.so";
    }
}

namespace Tizen.TV.Connectivity.ExternalSpeaker
{
    public enum SSCState
    {
        /// <summary>
        /// The cast from the native int relies on 0 meaning Ready and 1 meaning Busy.
        /// </summary>
        Ready = 0,
        Busy,
    }

    public enum SoundbarConnectionStatus
    {
        Disconnected = 0,
        Connnected,
    }

    public enum WooferLevel
    {
        /// <summary>
        /// The numbering is not contiguous: 0 is -12, then 6 to 18 stand for -6 to +6, with Zero at
        /// 12.
        /// </summary>
        Minus12 = 0,
        Minus6 = 6,
        Minus5,
        Minus4,
        Minus3,
        Minus2,
        Minus1,
        Zero,
        Plus1,
        Plus2,
        Plus3,
        Plus4,
        Plus5,
        Plus6,
    }


    public enum WooferState
    {
        Connected = 0,
        Disconnected,
    }

    public enum SoundmodeType
    {
        /// <summary>
        /// Members after Standard count up from 100, so Adaptive is 109.
        /// </summary>
        Standard = 100,
        Music,
        Voice,
        Sports,
        Cinema,
        Night,
        Surround,
        SmartMode,
        Game,
        Adaptive,
        /// <summary>
        /// Each Unknown name shares its value with the name after it: Unknown6 and DTSVirtualX are
        /// both 110, Unknown5 and BassBoost 111, and Unknown4 and AdaptivePlus 112.
        /// </summary>
        Unknown6, DTSVirtualX = 110,
        Unknown5, BassBoost = 111,
        Unknown4, AdaptivePlus = 112,
        Unknown3 = 113,
        Unknown2 = 114,
        Unknown1 = 115,

    }

    public enum UserEQLevels
    {
        /// <summary>
        /// These are 13 steps from 0 to 12. The equalizer arrays carry these ints, where 6 is the
        /// flat level.
        /// </summary>
        Minus6 = 0,
        Minus5,
        Minus4,
        Minus3,
        Minus2,
        Minus1,
        zero,
        Plus1,
        Plus2,
        Plus3,
        Plus4,
        Plus5,
        Plus6,

    }

    public enum FeatureSupportStatus
    {
        Supported = 0,
        NotSupported = -1,
        SupportedNotEnabled = -2,
    }

    /// <summary>
    /// This is Soundmode Changed event args class.
    /// </summary>
    public class SoundmodeEventArgs : EventArgs
    {
        private IntPtr _user_data;
        private SoundmodeType _soundmode;

        /// <summary>
        /// Built only by the native callback wrapper, so the sound mode is whatever value the
        /// native side reports, even one with no name in the enum.
        /// </summary>
        internal SoundmodeEventArgs(SoundmodeType soundmode, IntPtr user_data)
        {
            _soundmode = soundmode;
            _user_data = user_data;
        }

        public IntPtr UserData
        {
            get
            {
                return _user_data;
            }
        }         
        
        public SoundmodeType ChangedSoundMode
        {
            get
            {
                return _soundmode;
            }
        }

    }

    /// <summary>
    /// SSC is the External Speaker Service Component.
    /// This class controls a connected SoundBar or external speaker:
    /// connection state, sound mode, woofer level and equalizer.
    /// </summary>
    public class SSCBridgeAPI
    {
        public static event EventHandler<SoundmodeEventArgs> SoundmodeChanged
        {
            add
            { 
                // Native registration happens only when the event has no subscribers yet. Removing
                // every handler does not unregister the native callback, so adding a handler later
                // registers it again.
                if (SoundmodeChangedEvent == null)
                {
                    RegisterSoundModeChangedCallback();
                }
                SoundmodeChangedEvent += value;
            }
            remove
            {
                SoundmodeChangedEvent -= value;
            }
        }

        private const string LOG_TAG = "SSCB_API";

        /// <summary>
        /// The session is always empty, and the same value is passed to every access check.
        /// </summary>
        private static string clientSession = "";

        /// <summary>
        /// Every public call requires this privilege.
        /// </summary>
        private static string privilege = "http://tizen.org/privilege/internal/default/platform";

        private static string smackLabel;
        private static string uid;
        private static event EventHandler<SoundmodeEventArgs> SoundmodeChangedEvent;
        private static BridgeAPI.ExtSpkSoundModeChangedCallback _ExtSpkSetSoundModeChangedCallback;
        private static bool cynaraInitialised = false;
        #region Helper Methods

        /// <summary>
        /// Runs once per process, when the first public call arrives. The flag is set only after
        /// the label and uid are both read, so a failure here is retried on the next call.
        /// </summary>
        private static void InitialiseCynaraCheck()
        {
            try
            {
                if (CynaraInitialize(false) != 0)
                {
                    throw new UnauthorizedAccessException("Unable to Check Access, Try later");
                }

                // The caller's security label is read from the process's own attribute file and
                // cached with the uid for every later access check.
                try { smackLabel = File.ReadAllText("/proc/self/attr/current"); }
                catch (IOException) { smackLabel = ""; } // a host without a security module has no label: the check runs unlabelled
                uid = GetUid();
                cynaraInitialised = true;
            }
            catch (ObjectDisposedException e)
            {
                Log.Error(LOG_TAG, "cynara INIT failed");
                throw e;
            }
        }

        private static void CheckSecurityAccess()
        {
            try
            {
                // Initialisation is lazy and has no lock, so two threads making their first call
                // together may both run it.
                if (!cynaraInitialised)
                {
                    InitialiseCynaraCheck();
                }

                // Only a result of 2 counts as access granted. Any other value becomes
                // MethodAccessException, so the caller never reaches the bridge.
                if (CynaraCheck(smackLabel, clientSession, uid, privilege) == 2)
                { 
                        Log.Debug(LOG_TAG, "Access Accept");
                }
                else
                {
                    throw new MethodAccessException(privilege);
                }
            }
            catch (ObjectDisposedException e)
            {
                Log.Error(LOG_TAG, "Access Denied");
                throw e;
            }
        }
        #endregion

        private static void RegisterSoundModeChangedCallback()
        {
            // The delegate is kept in a static field so it stays reachable while native code holds
            // the function pointer. A local delegate could be collected, and a later callback
            // would then call freed memory.
            _ExtSpkSetSoundModeChangedCallback = (SoundmodeType soundmode, IntPtr user_data) =>
            {
                // Events are raised with a null sender because the class is static. The snapshot
                // taken by ?. means a handler removed while this runs can still get this one
                // event.
                SoundmodeChangedEvent?.Invoke(null, new SoundmodeEventArgs(soundmode, user_data));
            };

            // IntPtr.Zero is passed as user data, so UserData in the raised event args is the
            // pointer the native side passes back.
            ExtSpkSetSoundModeChangedCb(_ExtSpkSetSoundModeChangedCallback, IntPtr.Zero);
        }

        private static void CheckSSCSupport()
        {
            // GetFrame(1) is the public method that called this check, so the log names the API
            // entry point and not this helper.
            Log.Info(LOG_TAG, "Parent Method Name " + "" + new StackTrace().GetFrame(1).GetMethod().Name);

            // The platform feature flag decides support. When it is false, every public method
            // throws NotImplementedException before touching the bridge.
            bool val = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/ssc.is_ssc_support");
            if (!val)
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// This function initialises dbus connection
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <exception cref="System.ObjectDisposedException">Security issue</exception>
        /// <exception cref="System.NotImplementedException">Feature not supported</exception>
        /// <returns> 0 in case of success, Non zero value in case of error.</returns>
        public static int InitDbusConnection()
        {
            Log.Info(LOG_TAG, "Parent Method Name " + "" + new StackTrace().GetFrame(1).GetMethod().Name);
            try
            {
                // The permission check always comes before the feature check, so a caller without
                // the privilege gets the security exception even on devices without the feature.
                CheckSecurityAccess();
                CheckSSCSupport();
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
            catch (NotImplementedException e)
            {
                throw e;
            }
            return BridgeAPI.InitDbusConnection();
        }

        /// <summary>
        /// This function closes dbus connection
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <exception cref="System.ObjectDisposedException">Security issue</exception>
        /// <exception cref="System.NotImplementedException">Feature not supported</exception>
        public static void FiniDbusConnection()
        {
            Log.Info(LOG_TAG, "Parent Method Name " + "" + new StackTrace().GetFrame(1).GetMethod().Name);
            try
            {
                CheckSecurityAccess();
                CheckSSCSupport();
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
            catch (NotImplementedException e)
            {
                throw e;
            }
            BridgeAPI.FiniDbusConnection();
        }

        /// <summary>
        /// This function checks if SoundBar is connected.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <exception cref="System.ObjectDisposedException">Security issue</exception>
        /// <exception cref="System.NotImplementedException">Feature not supported</exception>
        /// <returns>SoundbarConnectionStatus\n
        ///          SoundbarConnectionStatus.Connnected - Soundbar already connected.\n
        ///          SoundbarConnectionStatus.Disconnected - No Soundbar Connected.</returns>
        public static SoundbarConnectionStatus IsSoundBarConnected()
        {
            Log.Info(LOG_TAG, "Parent Method Name " + "" + new StackTrace().GetFrame(1).GetMethod().Name);
            try
            {
                CheckSecurityAccess();
                CheckSSCSupport();
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
            catch (NotImplementedException e)
            {
                throw e;
            }
            // The native int is cast without checking, so a value outside 0 and 1 becomes an
            // unnamed SoundbarConnectionStatus.
            return (SoundbarConnectionStatus)BridgeAPI.IsSoundBarConnected();
        }

        /// <summary>
        /// This function checks for feature support.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <exception cref="System.ObjectDisposedException">Security issue</exception>
        /// <exception cref="System.NotImplementedException">Feature not supported</exception>
        /// <returns>FeatureSupportStatus\n
        ///          FeatureSupportStatus.Supported - Sound mode supported.\n
        ///          FeatureSupportStatus.SupportedNotEnabled - Sound mode supported but not enabled at the moment.\n
        ///          FeatureSupportStatus.NotSupported - Sound mode not supported.</returns>
        public static FeatureSupportStatus IsFeatureSupported()
        {
            Log.Info(LOG_TAG, "Parent Method Name " + "" + new StackTrace().GetFrame(1).GetMethod().Name);
            try
            {
                CheckSecurityAccess();
                CheckSSCSupport();
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
            catch (NotImplementedException e)
            {
                throw e;
            }
            // The cast assumes the native side returns 0, -1 or -2. Other values pass through as
            // unnamed members.
            return (FeatureSupportStatus)BridgeAPI.IsFeatureSupported();
        }

        /// <summary>
        /// This function gets Soundmode.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <exception cref="System.ObjectDisposedException">Security issue</exception>
        /// <exception cref="System.NotImplementedException">Feature not supported</exception>
        /// <returns>SoundmodeType\n
        ///          SoundmodeType.Standard\n
        ///          SoundmodeType.Music\n
        ///          SoundmodeType.Voice\n
        ///          SoundmodeType.Sports\n
        ///          SoundmodeType.Cinema\n
        ///          SoundmodeType.Night\n
        ///          SoundmodeType.Surround\n
        ///          SoundmodeType.SmartMode\n
        ///          SoundmodeType.Game\n
        ///          SoundmodeType.Adaptive\n
        ///          SoundmodeType.Unknown6 = 110 / SoundmodeType.DTSVirtualX\n
        ///          SoundmodeType.Unknown5 = 111 / SoundmodeType.BassBoost\n
        ///          SoundmodeType.Unknown4 = 112 / SoundmodeType.AdaptivePlus\n
        ///          SoundmodeType.Unknown3 = 113\n
        ///          SoundmodeType.Unknown2 = 114\n
        ///          SoundmodeType.Unknown1 = 115\n
        /// </returns>
        public static SoundmodeType GetMode()
        {
            Log.Info(LOG_TAG, "Parent Method Name " + "" + new StackTrace().GetFrame(1).GetMethod().Name);
            try
            {
                CheckSecurityAccess();
                CheckSSCSupport();
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
            catch (NotImplementedException e)
            {
                throw e;
            }
            // The mode is cast straight from the native int. A value with an alias, such as 110,
            // compares equal to both of its names.
            return (SoundmodeType)BridgeAPI.GetMode();
        }

        /// <summary>
        /// This function is used to set Soundmode.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <param name="mode">Soundmode to be set.</param>
        /// <exception cref="System.ObjectDisposedException">Security issue</exception>
        /// <exception cref="System.ArgumentException">Invalid argument</exception>
        /// <exception cref="System.NotImplementedException">Feature not supported</exception>
        /// <returns> 0 in case of success, Non zero value in case of error.</returns>
        public static int SetMode(SoundmodeType mode)
        {
            Log.Info(LOG_TAG, "Parent Method Name " + "" + new StackTrace().GetFrame(1).GetMethod().Name);
            try
            {
                CheckSecurityAccess();
                CheckSSCSupport();
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
            catch (NotImplementedException e)
            {
                throw e;
            }
            // SoundmodeType has aliases with the same value (DTSVirtualX and Unknown6 are both
            // 110), so any value from 100 to 115 passes. Values outside that range are rejected
            // before they reach native code.
            if (!CheckBound("SoundmodeType", (int)mode))
            {
                throw new ArgumentException("mode out of range", "mode");
            }
            return BridgeAPI.SetMode((int)mode);
        }

        /// <summary>
        /// This function is used to retrieve Woofer volume level
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <exception cref="System.ObjectDisposedException">Security issue</exception>
        /// <exception cref="System.NotImplementedException">Feature not supported</exception>
        /// <returns>WooferLevel \n
        ///          WooferLevel.Minus12\n
        ///          WooferLevel.Minus6\n
        ///          WooferLevel.Minus5\n
        ///          WooferLevel.Minus4\n
        ///          WooferLevel.Minus3\n
        ///          WooferLevel.Minus2\n
        ///          WooferLevel.Minus1\n
        ///          WooferLevel.Zero\n
        ///          WooferLevel.Plus1\n
        ///          WooferLevel.Plus2\n
        ///          WooferLevel.Plus3\n
        ///          WooferLevel.Plus4\n
        ///          WooferLevel.Plus5\n
        ///          WooferLevel.Plus6
        /// </returns>
        public static WooferLevel GetWooferLevel()
        {
            Log.Info(LOG_TAG, "Parent Method Name " + "" + new StackTrace().GetFrame(1).GetMethod().Name);
            try
            {
                CheckSecurityAccess();
                CheckSSCSupport();
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
            catch (NotImplementedException e)
            {
                throw e;
            }
            // The raw level is returned without a range check. Levels 1 to 5 would arrive as
            // unnamed enum values.
            return (WooferLevel)BridgeAPI.GetWooferLevel();
        }

        /// <summary>
        /// This function is used to set Woofer volume level.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <param name="wooferLevel">Wooferlevel to be set</param>
        /// <exception cref="System.ObjectDisposedException">Security issue</exception>
        /// <exception cref="System.ArgumentException">Invalid argument</exception>
        /// <exception cref="System.NotImplementedException">Feature not supported</exception>
        /// <returns> 0 in case of success, Non zero value in case of error.</returns>
        public static int SetWooferLevel(WooferLevel wooferLevel)
        {
            Log.Info(LOG_TAG, "Parent Method Name " + "" + new StackTrace().GetFrame(1).GetMethod().Name);
            try
            {
                CheckSecurityAccess();
                CheckSSCSupport();
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
            catch (NotImplementedException e)
            {
                throw e;
            }
            // WooferLevel has a gap: Minus12 is 0 and Minus6 is 6, so values 1 to 5 are rejected.
            // The accepted values are 0 and 6 to 18, where 12 means Zero.
            if (!CheckBound("WooferLevel", (int)wooferLevel))
            {
                throw new ArgumentException("wooferLevel out of range", "wooferLevel");
            }
            return BridgeAPI.SetWooferLevel((int)wooferLevel);
        }

        /// <summary>
        /// This function is used to check if woofer mode is supported
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <exception cref="System.ObjectDisposedException">Security issue</exception>
        /// <exception cref="System.NotImplementedException">Feature not supported</exception>
        /// <returns>True in case of support. False in case of not supported.
        /// </returns>
        public static bool IsAvailableWooferMode()
        {
            Log.Info(LOG_TAG, "Parent Method Name " + "" + new StackTrace().GetFrame(1).GetMethod().Name);
            try
            {
                CheckSecurityAccess();
                CheckSSCSupport();
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
            catch (NotImplementedException e)
            {
                throw e;
            }
            return BridgeAPI.IsAvailableWooferMode();
        }

        /// <summary>
        /// This function is used to check if user equalizer is supported
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <exception cref="System.ObjectDisposedException">Security issue</exception>
        /// <exception cref="System.NotImplementedException">Feature not supported.</exception>
        /// <returns>True in case of support. False in case of not supported. 
        /// </returns>
        public static bool IsAvailableEqualizer()
        {
            Log.Info(LOG_TAG, "Parent Method Name " + "" + new StackTrace().GetFrame(1).GetMethod().Name);
            try
            {
                CheckSecurityAccess();
                CheckSSCSupport();
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
            catch (NotImplementedException e)
            {
                throw e;
            }
            return BridgeAPI.IsAvailableEqualizer();
        }

        /// <summary>
        /// This function check if SSC service is ready
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <exception cref="System.ObjectDisposedException">Security issue</exception>
        /// <exception cref="System.NotImplementedException">Feature not supported.</exception>
        /// <returns>SSCState.Ready - SSC service is ready, SSCState.Busy - SSC Service is busy.</returns>
        public static SSCState IsSSCReady()
        {
            Log.Info(LOG_TAG, "Parent Method Name " + "" + new StackTrace().GetFrame(1).GetMethod().Name);
            try
            {
                CheckSecurityAccess();
                CheckSSCSupport();
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
            catch (NotImplementedException e)
            {
                throw e;
            }
            return (SSCState)BridgeAPI.IsSSCReady();
        }

        /// <summary>
        /// This function is used to set equalizer level, need to give input as an Integer array of size 7.
        /// input is the array for UserEQLevels type to be set. Length of array should be 7, if invalid eq array or null is passed input exceptions is thrown.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <param name="eq">array for UserEQLevels type</param>
        /// <exception cref="System.ObjectDisposedException">Security issue</exception>
        /// <exception cref="System.ArgumentException">Invalid argument</exception>
        /// <exception cref="System.NotImplementedException">Feature not supported.</exception>
        public static void SetEqualizerLevel(int[] eq)
        {
            Log.Info(LOG_TAG, "Parent Method Name " + "" + new StackTrace().GetFrame(1).GetMethod().Name);
            try
            {
                CheckSecurityAccess();
                CheckSSCSupport();
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
            catch (NotImplementedException e)
            {
                throw e;
            }
            if (eq == null)
            {
                Log.Error(LOG_TAG, "Invalid argument \"eq\". \"eq\" is NULL");
                throw new ArgumentException("eq is NULL", "eq");
            }

            if (eq.Length != 7)
            {
                Log.Error(LOG_TAG, "Invalid argument \"eq\". \"eq\" needs to be integer array of size 7");
                throw new ArgumentException("eq needs to be integer array of size 7", "eq");
            }

            // Each of the 7 entries must be a UserEQLevels value, so 0 to 12 are accepted, with 6
            // meaning zero.
            if (!CheckEqBound(eq))
            {
                Log.Error(LOG_TAG, "Invalid argument \"eq\". 7band eq value is out of bounds: permissible range: 0 to 13.");
                throw new ArgumentException("7band eq value is out of bounds: permissible range: 0 to 13  ", "eq");
            }

            // The array is pinned so the garbage collector cannot move it while native code reads
            // through the raw address. The handle is freed in finally, even if the native call
            // throws.
            GCHandle arrayHandle = GCHandle.Alloc(eq, GCHandleType.Pinned);
            try
            {
                IntPtr addr = arrayHandle.AddrOfPinnedObject();
                // The length passed is always 7, because shorter or longer arrays were rejected
                // above.
                BridgeAPI.SetEqualizerLevel(addr, eq.Length);
            }
            finally
            {
                if (arrayHandle.IsAllocated)
                {
                    arrayHandle.Free();
                }
            }
        }

        /// <summary>
        /// This function is used to get equalizer level, returns int array of equalizer levels for UserEQLevels type
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <exception cref="System.ObjectDisposedException">Security issue</exception>
        /// <exception cref="System.NotImplementedException">Feature not supported.</exception>
        /// <returns>int array of equalizer levels for UserEQLevels type
        /// </returns>
        public static int[] GetEqualizerLevel()
        {
            Log.Info(LOG_TAG, "Parent Method Name " + "" + new StackTrace().GetFrame(1).GetMethod().Name);
            try
            {
                CheckSecurityAccess();
                CheckSSCSupport();
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
            catch (NotImplementedException e)
            {
                throw e;
            }
            // The result stays empty when the native side reports a length of zero or less.
            int[] eqLevel = new int[0];
            // The length goes in as the buffer capacity and comes back as the number of levels
            // written. The capacity is 10 ints, which is 40 bytes with a 4-byte int.
            var length = 10;
            // SizeOf on the boxed length gives the size of an int, so this allocates length times
            // 4 bytes.
            var unmanagedPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf<int>(length) * length);

            // The pointer is passed by ref, so the native side may replace it. Whatever pointer
            // comes back is the one copied from and then freed.
            BridgeAPI.GetEqualizerLevel(ref unmanagedPointer, ref length);

            if (length > 0)
            {
                eqLevel = new int[length];
                // The data is copied into a managed array before the unmanaged buffer is freed, so
                // the returned array does not depend on native memory.
                Marshal.Copy(unmanagedPointer, eqLevel, 0, length);
            }
            // This buffer is freed only on the normal path. If Copy throws, the allocation is not
            // released.
            Marshal.FreeCoTaskMem(unmanagedPointer);
            return eqLevel;
        }

        /// <summary>
        /// This function is used to get soundmode list, returns int array of supported soundmode levels
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <exception cref="System.ObjectDisposedException">Security issue</exception>
        /// <exception cref="System.NotImplementedException">Feature not supported.</exception>
        /// <returns>int array of supported soundmode levels.
        ///          SoundmodeType.Standard\n
        ///          SoundmodeType.Music\n
        ///          SoundmodeType.Voice\n
        ///          SoundmodeType.Sports\n
        ///          SoundmodeType.Cinema\n
        ///          SoundmodeType.Night\n
        ///          SoundmodeType.Surround\n
        ///          SoundmodeType.SmartMode\n
        ///          SoundmodeType.Game\n
        ///          SoundmodeType.Adaptive\n
        ///          SoundmodeType.Unknown6 = 110 / SoundmodeType.DTSVirtualX\n
        ///          SoundmodeType.Unknown5 = 111 / SoundmodeType.BassBoost\n
        ///          SoundmodeType.Unknown4 = 112 / SoundmodeType.AdaptivePlus\n
        ///          SoundmodeType.Unknown3 = 113\n
        ///          SoundmodeType.Unknown2 = 114\n
        ///          SoundmodeType.Unknown1 = 115\n
        /// </returns>
        public static int[] GetModeList()
        {
            Log.Info(LOG_TAG, "Parent Method Name " + "" + new StackTrace().GetFrame(1).GetMethod().Name);
            try
            {
                CheckSecurityAccess();
                CheckSSCSupport();
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
            catch (NotImplementedException e)
            {
                throw e;
            }
            int[] modeList = new int[0];
            // The capacity is 100 ints, which is 400 bytes. The native side overwrites length with
            // the number of modes it wrote.
            var length = 100;
            var unmanagedPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf<int>(length) * length);

            // The pointer and length are both in/out, as for the equalizer call. The returned
            // array holds raw ints matching SoundmodeType values.
            BridgeAPI.GetModeList(ref unmanagedPointer, ref length);

            if (length > 0)
            {
                modeList = new int[length];
                Marshal.Copy(unmanagedPointer, modeList, 0, length);
            }

            // Freed after the copy, so the caller only ever holds managed data.
            Marshal.FreeCoTaskMem(unmanagedPointer);

            return modeList;
        }

        /// <summary>
        /// This function is used to get woofer state, returns WooferState
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <exception cref="System.ObjectDisposedException">Security issue</exception>
        /// <exception cref="System.NotImplementedException">Feature not supported.</exception>
        /// <returns>WooferState\n
        ///          WooferState.Connected - Woofer State Connected\n
        ///          WooferState.Disconnected - Woofer State Disconnected\n
        /// </returns>
        public static WooferState GetWooferState()
        {
            Log.Info(LOG_TAG, "Parent Method Name " + "" + new StackTrace().GetFrame(1).GetMethod().Name);
            try
            {
                CheckSecurityAccess();
                CheckSSCSupport();
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
            catch (NotImplementedException e)
            {
                throw e;
            }
            return (WooferState)BridgeAPI.GetWooferState();
        }


        /// <summary>
        /// This function checks if enum value is present in Enum type enum's enumType=WooferLevel/SoundmodeType
        /// </summary>
        private static bool CheckBound(string enumType, int value)
        {
            bool ret = false;
            switch (enumType)
            {
                case "WooferLevel":
                    foreach (var v in Enum.GetValues(typeof(WooferLevel)))
                    {
                        if ((int)v == value)
                        {
                            ret = true;
                            break;
                        }
                    }
                    break;
                case "SoundmodeType":
                    foreach (var v in Enum.GetValues(typeof(SoundmodeType)))
                    {
                        if ((int)v == value)
                        {
                            ret = true;
                            break;
                        }
                    }
                    break;
                default:
                    break;
            }
            return ret;
        }

        /// <summary>
        /// This function checks if EQ value is within bound
        /// </summary>
        private static bool CheckEqBound(int[] eq)
        {
            bool ret = false;
            bool isLevel;
            for (int i = 0; i < 7; i++)
            {
                isLevel = false;
                foreach (var v in Enum.GetValues(typeof(UserEQLevels)))
                {
                    if ((int)v == eq[i])
                    {
                        isLevel = true;
                        break;
                    }
                }

                if (!isLevel)
                {
                    ret = false;
                    break;
                }
                else
                {
                    ret = true;
                }
            }
            return ret;
        }
    }
}

internal static partial class Interop
{
#pragma warning disable IDE1006 // Naming Styles
    internal static partial class BridgeAPI
    {
        /// <summary>
        /// This API is used to Initialise D-bus Connection.
        /// </summary>
        [DllImport(Interop.ExternalSpeakerLibraries.Bridge)]
        internal static extern int InitDbusConnection();

        /// <summary>
        /// This API is used to check if Soundbar is connected.
        /// </summary>
        [DllImport(Interop.ExternalSpeakerLibraries.Bridge)]
        internal static extern int IsSoundBarConnected();

        /// <summary>
        /// This API is used to check feature support.
        /// </summary>
        [DllImport(Interop.ExternalSpeakerLibraries.Bridge)]
        internal static extern int IsFeatureSupported();

        /// <summary>
        /// This API is used to get Soundmode
        /// </summary>
        [DllImport(Interop.ExternalSpeakerLibraries.Bridge)]
        internal static extern int GetMode();


        [DllImport(Interop.ExternalSpeakerLibraries.Bridge)]
        internal static extern int GetWooferLevel();

        [DllImport(Interop.ExternalSpeakerLibraries.Bridge)]
        internal static extern bool IsAvailableEqualizer();

        [DllImport(Interop.ExternalSpeakerLibraries.Bridge)]
        internal static extern int IsSSCReady();

        /// <summary>
        /// This API is used to set Soundmode
        /// </summary>
        [DllImport(Interop.ExternalSpeakerLibraries.Bridge)]
        internal static extern int SetMode(int mode);


        [DllImport(Interop.ExternalSpeakerLibraries.Bridge)]
        internal static extern int SetWooferLevel(int wooferLevel);

        /// <summary>
        /// This API is used to Finish D-bus Connection.
        /// </summary>
        [DllImport(Interop.ExternalSpeakerLibraries.Bridge)]
        internal static extern void FiniDbusConnection();

        [DllImport(Interop.ExternalSpeakerLibraries.Bridge)]
        internal static extern bool IsAvailableWooferMode();

        /// <summary>
        /// Native code reads exactly length ints from eqLevels, so the memory must stay fixed for
        /// the whole call.
        /// </summary>
        [DllImport(Interop.ExternalSpeakerLibraries.Bridge)]
        internal static extern void SetEqualizerLevel(IntPtr eqLevels, int length);

        /// <summary>
        /// Both arguments are in/out. The caller supplies a buffer and its capacity in ints, and
        /// gets back a pointer and the count written.
        /// </summary>
        [DllImport(Interop.ExternalSpeakerLibraries.Bridge)]
        internal static extern void GetEqualizerLevel(ref IntPtr eqLevel, ref int length);

        /// <summary>
        /// Both arguments are in/out. The caller supplies a buffer and its capacity in ints, and
        /// gets back a pointer and the count written.
        /// </summary>
        [DllImport(Interop.ExternalSpeakerLibraries.Bridge)]
        internal static extern void GetModeList(ref IntPtr modeList, ref int length);

        [DllImport(Interop.ExternalSpeakerLibraries.Bridge)]
        internal static extern int GetWooferState();

        /// <summary>
        /// This API is used to set Soundmode Changed callback function.
        /// </summary>
        [DllImport(Interop.ExternalSpeakerLibraries.Bridge)]
        internal static extern void ExtSpkSetSoundModeChangedCb(ExtSpkSoundModeChangedCallback ext_spk_set_soundmode_changed_cb, IntPtr user_data);

        /// <summary>
        /// This callback is used to get signal when sound setting change.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void ExtSpkSoundModeChangedCallback(Tizen.TV.Connectivity.ExternalSpeaker.SoundmodeType soundmode, IntPtr user_data);
#pragma warning restore IDE1006 // Naming Styles
    }
}
