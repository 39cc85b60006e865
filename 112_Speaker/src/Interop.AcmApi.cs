/*
 * Declares the native entry points of the speaker control library that the public AcmApi wrapper
 * calls, one extern per native function, plus the callback signature for service events. The
 * wrapper runs its privilege check before each call and then passes arguments straight through,
 * except for the list queries, which copy native structs out of buffers it supplies. Event
 * subscription is a pair: SubscribeNamServiceCallback registers a callback under a subscriber
 * name, and UnsubscribeNamServiceCallback removes it by that same name.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.TV.Network.Speaker;

internal static partial class Interop
{
    internal static partial class AcmApi
    {
        [DllImport(Libraries.AcmApi, EntryPoint = "GetNetSpkSettingMode")]
        internal static extern int GetNetSpkSettingMode();

        [DllImport(Libraries.AcmApi, EntryPoint = "GetMultiroomLinkUIMode")]
        internal static extern int GetMultiroomLinkUIMode();

        [DllImport(Libraries.AcmApi, EntryPoint = "SetMultiroomLinkUIMode")]
        internal static extern int SetMultiroomLinkUIMode(int multiroomUiMode);

        [DllImport(Libraries.AcmApi, EntryPoint = "StartNetSpkTest")]
        internal static extern int StartNetSpkTest(byte[] mac, int ip, int chType, int flag);

        [DllImport(Libraries.AcmApi, EntryPoint = "StopNetSpkTest")]
        internal static extern void StopNetSpkTest(byte[] mac, int ip, int flag);

        /// <summary>
        /// With no MarshalAs, the bool return is marshaled as a four-byte Win32 BOOL, so any
        /// nonzero native value reads as true.
        /// </summary>
        [DllImport(Libraries.AcmApi, EntryPoint = "FlagEnableNetworkSpeaker")]
        internal static extern bool FlagEnableNetworkSpeaker();

        [DllImport(Libraries.AcmApi, EntryPoint = "CanEnterMultiroomLinkSettings")]
        internal static extern bool CanEnterMultiroomLinkSettings();

        [DllImport(Libraries.AcmApi, EntryPoint = "CanSelectMultiroomLink")]
        internal static extern bool CanSelectMultiroomLink();

        [DllImport(Libraries.AcmApi, EntryPoint = "PreSelectMultiroomlink")]
        internal static extern bool PreSelectMultiroomlink();

        [DllImport(Libraries.AcmApi, EntryPoint = "CanCancelMultiroomLink")]
        internal static extern bool CanCancelMultiroomLink();

        [DllImport(Libraries.AcmApi, EntryPoint = "DisableSurround")]
        internal static extern int DisableSurround();

        /// <summary>
        /// The caller owns the buffer: the wrapper allocates room for 50 records of 1066 bytes,
        /// reads the return value as the record count and treats anything outside 1 to 20 as an
        /// empty result.
        /// </summary>
        [DllImport(Libraries.AcmApi, EntryPoint = "getNetSpkListInfo")]
        internal static extern int GetNetSpkListInfoArray(IntPtr spkList);

        /// <summary>
        /// SizeParamIndex 1 names the out size argument as the element count the marshaler uses
        /// when copying the array back.
        /// </summary>
        [DllImport(Libraries.AcmApi, EntryPoint = "GetNetSpkListInfoArrayOnly")]
        internal static extern int GetNetSpkListInfoArrayOnly([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] ref byte[] spkListArrayOnly, out int size);

        [DllImport(Libraries.AcmApi, EntryPoint = "getActiveNetSpkInfo")]
        internal static extern int GetActiveNetSpkInfoArray(IntPtr actviceSpksDisplayName, IntPtr atciveSpksSpeakerType, IntPtr activeSpks);

        [DllImport(Libraries.AcmApi, EntryPoint = "GetSpksConnectionTypeByID")]
        internal static extern int GetSpksConnectionTypeByID(int multiroomId);

        [DllImport(Libraries.AcmApi, EntryPoint = "IsSoundbarSupportSoundMode")]
        internal static extern bool IsSoundbarSupportSoundMode(byte[] soundbarMac);

        [DllImport(Libraries.AcmApi, EntryPoint = "SetSoundbarSupportSoundMode")]
        internal static extern void SetSoundbarSupportSoundMode(byte[] mac, int ip, int supportedOrNot);

        /// <summary>
        /// SizeParamIndex 2 ties the length of the returned version bytes to soundModeVersionLen.
        /// </summary>
        [DllImport(Libraries.AcmApi, EntryPoint = "GetSoundbarProtocolVersion")]
        internal static extern int GetSoundbarProtocolVersion(byte[] mac, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] out byte[] soundModeVersion, out int soundModeVersionLen);

        [DllImport(Libraries.AcmApi, EntryPoint = "GetSoundbarDeviceInfo")]
        internal static extern int GetSoundbarDeviceInfo(out byte[] soundbarDeviceInfo);

        [DllImport(Libraries.AcmApi, EntryPoint = "GetSoundbarSoundMode")]
        internal static extern int GetSoundbarSoundMode(byte[] soundbarDeviceInfo, out byte[] soundModeData);

        [DllImport(Libraries.AcmApi, EntryPoint = "SetSoundbarSoundMode")]
        internal static extern void SetSoundbarSoundMode(byte[] mac, int ip, byte[] data, int len);

        /// <summary>
        /// Both flags use the same four-byte BOOL marshaling, and the wrapper passes its arguments
        /// through unchanged.
        /// </summary>
        [DllImport(Libraries.AcmApi, EntryPoint = "StartNetworkSpeakerByID")]
        internal static extern int StartNetworkSpeakerByID(int speakerListItemID, bool pushDirect, bool showLoading);

        /// <summary>
        /// The native side keeps only a function pointer, so the delegate must stay referenced
        /// while it is subscribed. The wrapper holds it in a static field, which keeps it alive; a
        /// collected delegate would crash on the next event.
        /// </summary>
        [DllImport(Libraries.AcmApi, EntryPoint = "SubscribeNamServiceCallback")]
        internal static extern void SubscribeNamServiceCallback(string strSubscriber, NamServiceCallback pCallbackFunc);

        [DllImport(Libraries.AcmApi, EntryPoint = "UnsubscribeNamServiceCallback")]
        internal static extern void UnsubscribeNamServiceCallback(string strSubscriber);

        [DllImport(Libraries.AcmApi, EntryPoint = "Multiscreen_StartNetworkSpeakerByID")]
        internal static extern int Multiscreen_StartNetworkSpeakerByID(string vsid, int speakerListItemID, bool pushDirect, bool showLoading);

        /// <summary>
        /// The wrapper ignores events other than its multiroom state code and forwards nDataLen,
        /// not pData, as the change type.
        /// </summary>
        public delegate void NamServiceCallback(int nEvent, IntPtr pData, int nDataLen);
		
		[DllImport(Libraries.AcmApi, EntryPoint = "GetLastConnectSatIdx")]
		internal static extern int GetLastConnectSatIdx();

        [DllImport(Libraries.AcmApi, EntryPoint = "GetNetSpkListInfoNumber")]
        internal static extern int GetNetSpkListInfoNumber();

    }
}
