using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Tizen.TV.System
{
    /// <summary>
    /// Error codes of the configuration store.
    /// </summary>
    public enum VconfErrorType
    {
        /// <summary>
        /// Only OK is zero and every failure is negative, so a result below zero means failure. The
        /// file codes start at -11, leaving gaps in the numbering.
        /// </summary>
        OK = 0,
        Error = -1,
        Wrong_Prefix = -2,
        Wrong_Type = -3,
        Wrong_Value = -4,
        Not_initialized = -5,
        No_Mem = -6,
        File_Perm = -11,
        File_Busy = -12,
        File_No_Mem = -13,
        File_No_Ent = -14,
        File_Open = -21,
        File_Fread = -22,
        File_Fgets = -23,
        File_Write = -24,
        File_Sync = -25,
        File_Close = -26,
        File_Access = -27,
        File_Chmod = -28,
        File_Lock = -29,
        File_Remove = -30,
        File_Seek = -31,
        File_Truncate = -32,
        Not_Supported = -33,
    }

    /// <summary>
    /// The name some apps use for the result codes of the configuration store.
    /// </summary>
    public enum TvVconfError
    {
        None = VconfErrorType.OK,
    }

    /// <summary>
    /// Options for reading keys of the configuration store.
    /// </summary>
    public enum VconfGetOption
    {
        /// <summary>
        /// Passed as an integer to the native store, so these values must stay as they are.
        /// </summary>
        Key = 0,
        All = 1,
        Dir = 2,
    }

    /// <summary>
    /// A key node of the configuration store.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    [Description("@So : libvconf.so.0@Function : get_size_of_keynode_t")]
    public class VconfKeyNode
    {
        /// <summary>
        /// Explicit offsets copy the native node layout. Changing any offset or the Size of 16
        /// breaks reading nodes from the native side.
        /// </summary>
        [FieldOffset(0)]
        public IntPtr keyname;
        [FieldOffset(4)]
        public VconfType type;
        /// <summary>
        /// Offset 8 is a union: intValue, boolValue, dblValue and strValue share the same bytes.
        /// Read only the member that matches type, so for example a Double node must be read
        /// through dblValue.
        /// </summary>
        [FieldOffset(8)]
        public int intValue;
        [FieldOffset(8)]
        public int boolValue;
        /// <summary>
        /// The 8-byte double at offset 8 ends exactly at byte 16, which is the declared Size.
        /// </summary>
        [FieldOffset(8)]
        public double dblValue;
        [FieldOffset(8)]
        public IntPtr strValue;
    }

    /// <summary>
    /// Value types of the configuration store.
    /// </summary>
    public enum VconfType
    {
        /// <summary>
        /// None is 0, and the real types run from 40 to 44, so a zeroed node reads as None.
        /// </summary>
        None = 0,
        String = 40,
        Int = 41,
        Double = 42,
        Bool = 43,
        Dir = 44,
    }
}
