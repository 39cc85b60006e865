using System;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.System.Mbr;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    /// <summary>
    /// The SourceMbrActivityMode Enum Type
    /// </summary>
    public enum SourceMbrActivityMode
    {
        /// <summary>
        /// SourceMbrActivityMode None
        /// </summary>
        [UseDefaultValue]
        None = -1,
        /// <summary>
        /// SourceMbrActivityMode STB
        /// </summary>
        STB = 0,
        /// <summary>
        /// SourceMbrActivityMode BD
        /// </summary>
        BD,
        /// <summary>
        /// SourceMbrActivityMode HTSOut
        /// </summary>
        HTSOut,
        /// <summary>
        /// SourceMbrActivityMode HTSIn
        /// </summary>
        HTSIn,
        /// <summary>
        /// SourceMbrActivityMode STBHTS
        /// </summary> 
        STBHTS,
        /// <summary>
        /// SourceMbrActivityMode BDHTS
        /// </summary> 
        BDHTS,
        /// <summary>
        /// SourceMbrActivityMode OTT
        /// </summary> 
        OTT,
        /// <summary>
        /// SourceMbrActivityMode OTTHTS
        /// </summary> 
        OTTHTS,
        /// <summary>
        /// SourceMbrActivityMode CDB
        /// </summary>
        CDB,
        /// <summary>
        /// SourceMbrActivityMode Max
        /// </summary>
        Max = 10,
        // Names the Source component (010) uses.
        MbrSTB = STB,
        MbrBD = BD,
        MbrHTS = HTSOut,
        MBR_ACTIVITY_MODE_DEFAULT = None,
        HardwareSTB = 20,
        HardwareBD = 21,
        MBR_ACTIVITY_MODE_TV_EXIST = 22,
        MBR_ACTIVITY_MODE_TV_SECOND_DEVICE = 23,
        MBR_ACTIVITY_MODE_DISPLAY_EXIST = 24,
        MBR_ACTIVITY_MODE_DISPLAY_SECOND_DEVICE = 25,
        // Modes the Live TV component (008) counts set-top boxes by; the engine gives neither.
        Active = 26,
        MultiActive = 27,
    }

    /// <summary>
    /// SourceMbrActivityIndex
    /// </summary>
    public enum SourceMbrActivityIndex
    {
        /// <summary>
        /// SourceMbrActivityIndex Invalid
        /// </summary>
        Invalid    = -2,
        /// <summary>
        /// SourceMbrActivityIndex Current
        /// </summary>
        Current = -1,
        /// <summary>
        /// SourceMbrActivityIndex First
        /// </summary>
        First = 0,
        /// <summary>
        /// SourceMbrActivityIndex Second
        /// </summary>
        Second,
        /// <summary>
        /// SourceMbrActivityIndex Third
        /// </summary>
        Third,
        /// <summary>
        /// SourceMbrActivityIndex Fourth
        /// </summary>
        Fourth,
        /// <summary>
        /// SourceMbrActivityIndex Fifth
        /// </summary>
        Fifth,
        /// <summary>
        /// SourceMbrActivityIndex Max
        /// </summary>
        Max = 5,
        // The names the Source (010) and Live TV (008) components use: the last index is the one no activity holds.
        Last = Invalid,
        UNDEFINED = Invalid,
        None = Invalid, NONE = Invalid,
        Error = Invalid,
        Unknown = Invalid,
        // Name the ViewPlugin Home tiles (139) use.
        Undefined = Invalid,
    }

    /// <summary>
    /// The MbrStateEvent Enum Type
    /// </summary>
    public enum MbrStateEvent
    {
        ///<summary>
        /// MbrStateEvent ADD
        ///</summary>
        ADD = 0,
        ///<summary>
        /// MbrStateEvent DELETE
        ///</summary>
        DELETE,
        ///<summary>
        /// MbrStateEvent MODIFY
        ///</summary>
        MODIFY,
        ///<summary>
        /// MbrStateEvent OPTICAL_ADD
        ///</summary>
        OPTICAL_ADD,
        ///<summary>
        /// MbrStateEvent OPTICAL_DELETE
        ///</summary>
        OPTICAL_DELETE,
        ///<summary>
        /// MbrStateEvent UPDATED_CODESET
        ///</summary>
        UPDATED_CODESET,
        ///<summary>
        /// MbrStateEvent UNDEFINED
        ///</summary>
        [UseDefaultValue]
        UNDEFINED = 99,
        // Names the Setting package (006) uses.
        MbrStateEvent_Huc = 100,
        MbrStateEvent_Source = 101,
        // The name VRView (142) uses for the online key code update's event.
        OnlineUpdated = UPDATED_CODESET,
    }

    /// <summary>
    /// The ReceiverConnectionState Enum Type
    /// </summary>
    public enum ReceiverConnectionState
    {
        /// <summary>
        /// ReceiverConnectionState Unknown
        /// </summary>
        [UseDefaultValue]
        Unknown = -1,
        /// <summary>
        /// ReceiverConnectionState HTS1st
        /// </summary>
        HTS1st = 0,
        /// <summary>
        /// ReceiverConnectionState Receiver
        /// </summary>
        Receiver = 1,
        /// <summary>
        /// ReceiverConnectionState Detected2nd
        /// </summary>
        Detected2nd = 2,
        // Names the Source component (010) uses.
        CEC_RECEIVER_UNKNOWN = Unknown,
        CEC_RECEIVER_CONNECTED = Receiver,
        CEC_RECEIVER_ONLY = 3,
    }

    /// <summary>
    /// This enum has only two sentinel values: -5 for an invalid source and 99 for an optical
    /// source. Unlike the public enums above, it has no [UseDefaultValue] member and no member at
    /// 0. An unassigned field or default(MbrSourceType) therefore holds 0, which matches neither
    /// name. Code reading this type must compare against both members explicitly and cannot rely on
    /// a default.
    /// </summary>
    internal enum MbrSourceType
    {
        /// <summary>
        /// MbrSourceType for invalid MBR Source
        /// </summary>
        InvalidSourceType = -5,
        /// <summary>
        /// MbrSourceType for Optical.   
        /// </summary>
        MbrSourceTypeOptical = 99,
    }
}
