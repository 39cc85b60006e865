using System;
using System.Collections.Generic;
using Tizen.TV.Service.Sso;
using Tizen.TV.Service.Bnr;
using Tizen.Applications;
using Tizen.TV.Service.SourceList;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.UIFW.UIConfig;
using System.Net.NetworkInformation;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.System.Config;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    /// <summary>
    /// The source Category Enum Type
    /// </summary>
    public enum SourceCategory
    {
        /// <summary>
        /// source Category Invalid
        /// </summary>
        [UseDefaultValue]
        Invalid = -1,
        /// <summary>
        /// source Category None
        /// </summary>
        None = 0,
        /// <summary>
        /// source Category CABLE_BOX
        /// </summary>
        CABLE_BOX = 1,
        /// <summary>
        /// source Category GAME_CONSOLE
        /// </summary>
        GAME_CONSOLE = 2,
        /// <summary>
        /// source Category PC
        /// </summary>
        PC = 3,
        /// <summary>
        /// source Category DISC_PLAYER
        /// </summary>
        DISC_PLAYER = 4,
        /// <summary>
        /// source Category HOME_THEATER
        /// </summary>
        HOME_THEATER = 5,
        /// <summary>
        /// SourceCategory OTT
        /// </summary>
        OTT = 6,
        /// <summary>
        /// SourceCategory Unknown (named by CoBA2's CategoryManager, 018)
        /// </summary>
        Unknown = 7,
        /// <summary>
        /// SourceCategory LiveTV (named by CoBA2's CategoryManager, 018)
        /// </summary>
        LiveTV = 8,
        // Name the home Media service (069) uses.
        LIVETV_INPUT = LiveTV,
        /// <summary>
        /// SourceCategory MISC (left out of the add-to-home list)
        /// </summary>
        MISC = 9,
        // Names the Source (010) and Live TV (008) components use.
        SOURCECATEGORY_DVD_BLURAY = DISC_PLAYER,
        Stb = CABLE_BOX,
        STB = CABLE_BOX,
        HDMI = 20,
        SOURCECATEGORY_HDMI = HDMI,
        Internal = 21,
        External = 22,
        Streaming = 23,
        MBR = 24,
        TVPLUS = 25,
        Cable = CABLE_BOX,
        All = 26,
    }

    /// <summary>
    /// The source Type Enum Type
    /// </summary>
    public enum SourceType
    {

        /// <summary>
        /// SourceType Undefined
        /// </summary>
        [UseDefaultValue]
        Undefined = -1, /* Undefined Type */
        /// <summary>
        /// SourceType TV
        /// </summary>
        TV = 0,
        /// <summary>
        /// SourceType AV1
        /// </summary>
        AV1 = 1,
        /// <summary>
        /// SourceType AV2
        /// </summary>
        AV2 = 2,
        /// <summary>
        /// SourceType AV3
        /// </summary>
        AV3, /* 3 */
        /// <summary>
        /// SourceType COMP1
        /// </summary>
        COMP1 = 7,
        /// <summary>
        /// SourceType COMP2
        /// </summary>
        COMP2,  /* 8 */
        /// <summary>
        /// SourceType COMP3
        /// </summary>
        COMP3, /* 9 */
        /// <summary>
        /// SourceType HDMI1
        /// </summary>
        HDMI1 = 13,
        /// <summary>
        /// SourceType HDMI2
        /// </summary>
        HDMI2, /* 14 */
        /// <summary>
        /// SourceType HDMI3
        /// </summary>
        HDMI3, /* 15 */
        /// <summary>
        /// SourceType HDMI4
        /// </summary>
        HDMI4, /* 16 */
        /// <summary>
        /// SourceType HDMI5
        /// </summary>
        HDMI5 = 38,
        /// <summary>
        /// SourceType HDMI6
        /// </summary>
        HDMI6, /* 39 */
        /// <summary>
        /// SourceType HDMI7 
        /// Use not reserved value
        /// </summary>
        HDMI7 = 46,
        /// <summary>
        /// SourceType HDMI8 
        /// Use not reserved value
        /// </summary>
        HDMI8, /* 47 */
      
        /// <summary>
        /// SourceType HDMIPBP
        /// </summary>
        HDMIPBP = 40,

        /// <summary>
        /// SourceType PLAYBACK
        /// </summary>
        PLAYBACK = 29,
        /// <summary>
        /// SourceType DISPLAYPORT
        /// </summary>
        DISPLAYPORT = 33,
        /// <summary>
        /// SourceType OPS
        /// </summary>
        OPS = 34,
        /// <summary>
        /// SourceType SDI1
        /// Use not reserved value
        /// </summary>
        SDI1 = 42,
        /// <summary>
        /// SourceType SDI2
        /// Use not reserved value
        /// </summary>
        SDI2, /* 43 */
        /// <summary>
        /// SourceType SDI3
        /// Use not reserved value
        /// </summary>
        SDI3, /* 44 */
        /// <summary>
        /// SourceType SDI4
        /// Use not reserved value
        /// </summary>
        SDI4, /* 45 */
        /// <summary>
        /// SourceType USB_C
        /// </summary>
        USB_C = 41,
        /// <summary>
        /// SourceType for DVI1.   
        /// Use not reserved value
        /// </summary>
        DVI1 = 20,
        /// <summary>
        /// SourceType for DVI2.
        /// Use not reserved value
        /// </summary>
        DVI2, /* 21 */
        /// <summary>
        /// SourceType for DVI3.
        /// Use not reserved value
        /// </summary>
        DVI3, /* 22 */

        /* This serviceUsb is USB service special code, Not a normal source type */
        	/// <summary>
        	/// SourceType USB
        	/// </summary>
        USB = 53,	/* 53 */  /******   Caution!  Not Real SourceType *****/
        /// <summary>
        /// SourceType for Ethernet PTP(Picture Transfer Protocol).   
        /// This serviceRemoteAssistance is contents service code, Not a normal source type
        /// </summary>
        PTP = 55, /* SERVICERM_SRCTYPE_PTP_OCTO */
        /// <summary>
        /// SourceType for DLNA.   
        /// This serviceRemoteAssistance is contents service code, Not a normal source type
        /// </summary>
        DLNA = 56, /* SERVICERM_SRCTYPE_DLNA_OCTO */
        /// <summary>
        /// SourceType for RVU.   
        /// This serviceRvu is OtherShare contents service code, Not a normal source type
        /// </summary>
        RVU = 57,  /* 57 */
        /// <summary>
        /// SourceType WIDI.   
        /// Use not reserved value
        /// </summary>
        WIDI = 59, /* SERVICERM_SRCTYPE_WIDI_OCTO */
        /// <summary>
        /// SourceType for USBCAM.   
        /// </summary>
        USBCAM = 67, /* SERVICERM_SRCTYPE_USBCAM */
        
        /// <summary>
        /// SourceType for REMOTEWORKSPACE.   
        /// Work around for Remote Workspace
        /// </summary>
        REMOTEWORKSPACE = 100000, /* SERVICERM_SRCTYPE_REMOTEWORKSPACE */
        /* Kinds of input the TV-service source maps to, and the MBR's own sources; not real source types */
        AV = 100001,
        SCART,
        RGB,
        HDMI,
        DVI,
        SIDEAV,
        MEDIALINK,
        HDMIRACBCH,
        HDMIRACBCHBONDED,
        UrlSource,
        OpticalDiscService,
        /* Sources and groups the Source (010) and Live TV (008) components name that the engine has no number for */
        Tuner = 100020, Atv, Dtv, DTV, FAV_CHANNEL, TVPLUS, RF, COMPONENT, VIDEO, VIDEO2, VIDEO3, HDMI_ARC, HDMI_ARC1, HDMI_ARC2,
        DISPLAYPORT1, DISPLAYPORT2, HDMI1_DVI, HDMI2_DVI, HDMI1_PC, HDMI2_PC, DVI_PC, DVI_DTV_PC, TMDS_3, TMDS_4, CAMERA,
        MAGICINFO, MYCONTENTS, MYCONTENTS_MAGICINFO, MYCONTENTS_RECMEDIA, SAT, STB, STB_HDMI1, STB_HDMI2,
        // NONE is the Live TV component's "no source" (its cleared recent tile holds -1).
        NONE = Undefined, MIRACAST = STB_HDMI2 + 2, SLIVE, TUNER, OtherApp, MAX,
        // The component input and the provider's (MVPD) source as the Live TV component (008) names them.
        COMP, Mvdp,
        /* Kinds the home Media service (069) names that the engine has no number for */
        X3d = 100200, Pc, Cofdm, Digitalmedia, Camcorder, Screenshare, App,
    }

    /// <summary>
    /// The SourceServiceType Enum Type
    /// </summary>
    public enum SourceServiceType
    {

        /// <summary>
        /// SourceServiceType Unknown
        /// </summary>
        [UseDefaultValue]
        Unknown = -1,
        /// <summary>
        /// SourceServiceType TvService
        /// </summary>
        TvService = 0,
       /// <summary>
        /// SourceServiceType VcService
        /// </summary>
        VcService,

        /// <summary>
        /// SourceServiceType Rvu
        /// </summary>
        Rvu,

        /// <summary>
        /// SourceServiceType Dlna
        /// </summary>
        Dlna,

        /// <summary>
        /// SourceServiceType Ptp
        /// </summary>
        Ptp,

        /// <summary>
        /// SourceServiceType USB
        /// </summary>
        Usb,

        /// <summary>
        /// SourceServiceType Widi
        /// </summary>
        Widi,

        /// <summary>
        /// SourceServiceType AppSource
        /// </summary>
        AppSource,

        /// <summary>
        /// SourceServiceType RemoteWorkspace
        /// </summary>
        RemoteWorkspace,

        /// <summary>
        /// SourceServiceType UsbCam
        /// </summary>
        UsbCam,
    }

	/// <summary>
    /// The DeviceType Enum Type
    /// </summary>
    public enum DeviceType 
    {

        /// <summary>
        /// DeviceType Undefined
        /// </summary>
        [UseDefaultValue]
        Undefined 	= 0,
        /// <summary>
        /// DeviceType VCR
        /// </summary>
        VCR         = 1,
        /// <summary>
        /// DeviceType DVD
        /// </summary>
        DVD         = 2,
        /// <summary>
        /// DeviceType CableSTB
        /// </summary>
        CableSTB    = 3,
        /// <summary>
        /// DeviceType SatiSTB
        /// </summary>
        SatiSTB     = 4,
        /// <summary>
        /// DeviceType PVRSTB
        /// </summary>
        PVRSTB      = 5,
        /// <summary>
        /// DeviceType AVRCV
        /// </summary>
        AVRCV       = 6,
        /// <summary>
        /// DeviceType Game
        /// </summary>
        Game        = 7,
        /// <summary>
        /// DeviceType Cam
        /// </summary>
        Cam         = 8,
        /// <summary>
        /// DeviceType PC
        /// </summary>
        PC          = 9,
        /// <summary>
        /// DeviceType DVI
        /// </summary>
        DVI         = 10,
        /// <summary>
        /// DeviceType DVIPC
        /// </summary>
        DVIPC       = 11,
        /// <summary>
        /// DeviceType DVIDevices
        /// </summary>
        DVIDevices  = 12,
        /// <summary>
        /// DeviceType TV
        /// </summary>
        TV          = 13,
		/// <summary>
        /// DeviceType IPTV
        /// </summary>
		IPTV		= 14,
		/// <summary>
        /// DeviceType BluRay
        /// </summary>
		BluRay  	= 15,
		/// <summary>
        /// DeviceType HDDVD
        /// </summary>
		HDDVD  		= 16,
		/// <summary>
        /// DeviceType DigitalMediaAdapter
        /// </summary>
		DigitalMediaAdapter	= 17,
		/// <summary>
        /// DeviceType MagicInfo
        /// </summary>
		MagicInfo 	= 18,
		/// <summary>
        /// DeviceType DisplayPort
        /// </summary>
		DisplayPort	= 19,
		/// <summary>
        /// DeviceType OPS
        /// </summary>
		OPS 		= 20,
		/// <summary>
        /// DeviceType HDBT
        /// </summary>
		HDBT 		= 21,
		/// <summary>
        /// DeviceType DiscPlayer
        /// </summary>
		DiscPlayer	= 22,

        /// <summary>
        /// DeviceType STB
        /// </summary>
        STB     = 50,
        /// <summary>
        /// DeviceType BDDVR
        /// </summary>
        BDDVR   = 51,
        /// <summary>
        /// DeviceType HTS
        /// </summary>
        HTS     = 52,
        /// <summary>
        /// DeviceType OTT
        /// </summary>
        OTT     = 53,  //original device type
        /// <summary>
        /// DevicType Other
        /// </summary>
        Other   = 54, 
    }

    /// <summary>
    /// The SourcePowerState Enum Type
    /// </summary>
    public enum SourcePowerState
    {
        /// <summary>
        /// SourcePowerState Unknown
        /// </summary>
        Unknown     = 0,
        /// <summary>
        /// SourcePowerState On
        /// </summary>
        On          = 1,
        /// <summary>
        /// SourcePowerState Off
        /// </summary>
        Off         = 2,
        /* The names the Source component (010, 086) uses; no signal is a state of its own */
        NormalOn = On,
        CompletelyOff = Off,
        NoSignal = 3,
    }

    /// <summary>
    /// Source Menu Display Condition
    /// </summary>
    [Flags]
    public enum SourceCondition
    {
        /// <summary>
        /// SourceCondition None
        /// </summary>
        None = 0x00,
        /// <summary>
        /// SourceCondition BrandLogo
        /// </summary>
        BrandLogo = 0x01,
        /// <summary>
        /// SourceCondition Mbr
        /// </summary>
        Mbr = 0x02,
        /// <summary>
        /// SourceCondition Edited
        /// </summary>
        Edited = 0x04,
        /// <summary>
        /// SourceCondition UltraHD
        /// </summary>
        UltraHD = 0x08,
        /// <summary>
        /// SourceCondition MbrChanged
        /// </summary>
        MbrChanged  = 0x10,
        /// <summary>
        /// SourceCondition HDBT
        /// </summary>
        HDBT = 0x20,

        /// <summary>
        /// SourceCondition IsSourceNameReplaced
        /// </summary>
        IsSourceNameReplaced = 0x40,
        /// <summary>
        /// Source is available (left out when two infos are compared)
        /// </summary>
        IsAvailable = 0x80,
        // Names the Source component (010) uses.
        UHD = UltraHD,
        HasEditName = Edited,
        CONDITION_EDIT_NAME = Edited,
        CONDITION_MBR = Mbr,
        CONDITION_HDMI_NAME = IsSourceNameReplaced,
        HasIcon = BrandLogo,
        MDCEverConnectedIn = 0x100,
        PcOn = 0x200,
        UseEditInfo = 0x400,
        UseMediaModule = 0x800,
        UserWantChange = 0x1000,
        HasNoTitleInfo = 0x2000,
        CONN_IN_TUNNELLED = 0x4000,
        CONDITION_MANUAL_TUNING = 0x8000,
    }

    /// <summary>
    /// Source Setting Method
    /// </summary>
    public enum SourceSettingMethod
    {
        /// <summary>
        /// SourceSetting None
        /// </summary>
        None, 
        /// <summary>
        /// SourceSetting Method
        /// </summary>
        Manual, 
        /// <summary>
        /// SourceSetting AutoDetection
        /// </summary>
        AutoDetection,
        /// <summary>
        /// Set up by the setup wizard as a tuner box (named by CoBA2's CategoryManager, 018)
        /// </summary>
        SSM_Tuner,
        /// <summary>
        /// Set up by the setup wizard as an HDMI device (named by CoBA2's CategoryManager, 018)
        /// </summary>
        SSM_HDMI,
    }

    /// <summary>
    /// Current Source State type
    /// </summary>
    public enum CurrentSourceState 
    {
        /// <summary>
        /// CurrentSource Unknown
        /// </summary>
        Unknown     = -1,
          /// <summary>
        /// CurrentSource Unselected
        /// </summary>
        Unselected  = 0,
          /// <summary>
        /// CurrentSource Selected
        /// </summary>
        Selected    = 1,
        // Names the Source component (010) uses.
        On = Selected,
        Off = Unselected,
        LaunchApp = 2,
    }

    /// <summary>
    /// Bixby Method Index
    /// </summary>
    internal enum BixbyMethods
    {
        /// <summary>
        /// BixbyMethods CompleteApplicationStateRequestHandler
        /// </summary>
        CompleteApplicationStateRequestHandler = 0,
        /// <summary>
        /// BixbyMethods CompleteExecutionRequestHandler
        /// </summary>
        CompleteExecutionRequestHandler,
        /// <summary>
        /// BixbyMethods Dispose
        /// </summary>
        Dispose,
        /// <summary>
        /// Number of BixbyMethods
        /// </summary>
        NumOfBixbyMethods,
    }

    /// <summary>
    /// Current Source Listener Interface
    /// </summary>
    internal interface ICurrentSource
    {
        /// <summary>
        /// On Current Source Changed
        /// </summary>
        /// <param name="changed">changed</param>
        void OnCurrentSourceChanged(bool changed);
    }

    /// <summary>
    /// ServiceList Change Listener Interface
    /// </summary>
    public interface IServiceListChangedListener
    {
   
        /// <summary>
        /// On Service List Changed
        /// </summary>
        /// <param name="args">ServiceListChangedEventArgs</param>
        void OnServiceListChanged(ServiceListChangedEventArgs args);
    }

    /// <summary>
    /// MbrStateChanged Listener Interface
    /// </summary>
    public interface IMbrStateChangedListener
    {
        /// <summary>
        /// On Mbr State Changed
        /// </summary>
        /// <param name="args">MbrStateChangedEventArgs</param>
        void OnMbrStateChanged(MbrStateChangedEventArgs args);
    }

    /// <summary>
    /// Hybridcast Event Listener Interface
    /// </summary>
    public interface IHybridcastEventListener
    {
        /// <summary>
        /// On Hybridcast Event
        /// </summary>
        /// <param name="args">HybridcastEventArgs</param>
        void OnHybridcastEvent(HybridcastEventArgs args);
    }

    /// <summary>
    /// Bixby Command Event Interface
    /// </summary>
    public interface IBixbyHandler
    {
        /// <summary>
        /// On Bixby Action
        /// </summary>
        /// <param name="param">BixbyActionRequestEventArgs</param>
        void OnBixbyAction(BixbyActionRequestEventArgs param);
    }

    /// <summary>
    /// ITVKeyStatusListener Listener Interface
    /// </summary>
    public interface ITVKeyStatusListener
    {
        /// <summary>
        /// Called if TVKeyStatus changed.
        /// Return True if TVKey allowed and otherwise False
        /// </summary>
        /// <param name="isEnabled">isEnabled</param>
        void OnTVKeyStatusChanged(bool isEnabled);
    }


    /// <summary>
    /// Signal Listenerr Interface
    /// </summary>
    public interface ITvsSignalListener
    {
        /// <summary>
        /// On TvsSignal Received
        /// </summary>
        /// <param name="signal">SignalType</param>
        void OnTvsSignalReceived(SignalType signal);
    }

    /// <summary>
    /// Tvs SignalEvent Listener Interface
    /// </summary>
    public interface ITvsSignalEventListener : ITvsSignalListener
    {
        /// <summary>
        /// On TvsSignal Received
        /// </summary>
        /// <param name="signal">SignalType</param>
        new void OnTvsSignalReceived(SignalType signal);

        /// <summary>
        /// On TvsSignal Received WithS ignalData
        /// </summary>
        /// <param name="signal">SignalType</param>
        /// <param name="profile">Profile</param>
        /// <param name="screenid">screenid</param>
        /// <param name="signaldata">Signaldata</param>
        void OnTvsSignalReceivedWithSignalData(SignalType signal, Profile profile, ushort screenid, SignalData signaldata);
    }

    /// <summary>
    /// TVSourceType enum type
    /// </summary>
    public enum TVSourceType
    {
        /// <summary>
        /// TVSourceType NONE
        /// </summary>
		NONE = 0,
        /// <summary>
        /// TVSourceType RF
        /// </summary>
		RF,
        /// <summary>
        /// TVSourceType TVPlus
        /// </summary>
        TVPlus,
        // Name the home Media service (069) uses for the tuner.
        TV = RF,
        // Name the Live TV component (008) uses.
        TVPLUS = TVPlus,
        // Names the ViewPlugin Home tiles (139) use: Live TV is the TV Plus service, a video the tuner's.
        LiveTV = TVPlus,
        Video = RF,
    };
}
