/*
 * Declares the native player calls and the records they exchange. Every call takes the
 * PlayerHandle struct, which crosses as the single pointer it holds, and returns the native error
 * code. Track calls count tracks, select one and read the current one per stream type. The
 * adaptive calls fill caller-allocated arrays of fixed-layout audio, video and subtitle records.
 * The dual-mono call registers a managed callback.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.Multimedia;
using Tizen.TV.Multimedia;

internal static partial class Interop
{
    internal static partial class NativePlayer
    {
        /// <summary>
        /// Called with the C calling convention; a delegate given to SetAudioIsDualmonoCB must stay
        /// referenced from managed code while native code may call it, or the garbage collector can
        /// reclaim it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void AudioIsDualmonoCallback(bool isDualMono, IntPtr userData);

        /// <summary>
        /// Tells SetAdaptiveStreamingInfo which kind of value it receives; ResumeTime has the value
        /// 0.
        /// </summary>
        internal enum PlayerAdaptiveInfo
        {
            ResumeTime,
        }

        /// <summary>
        /// Members count up from 0 in declaration order and cross as int, so inserting or
        /// reordering one shifts every later code.
        /// </summary>
        internal enum PlayerSubtitleAttributeType
        {
            REGION_X_POS,
            REGION_Y_POS,
            REGION_WIDTH,
            REGION_HEIGHT,
            FONT_FAMILY,
            FONT_SIZE,
            FONT_WEIGHT,
            FONT_STYLE,
            FONT_COLOR,
            FONT_BG_COLOR,
            FONT_OPACITY,
            FONT_BG_OPACITY,
            FONT_TOC,
            FONT_TOT,
            FONT_TOBR,
            FONT_V_ALIGN,
            FONT_H_ALIGN,
            TIMESTAMP,
            EXSUB_INDEX,
            RAW_SUBTITLE,
        }

        /// <summary>
        /// A C-style union: all three fields share offset 0, so writing one overwrites the others
        /// and the struct is pointer-sized.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        internal struct SubtitleAttributeData
        {
            [FieldOffset(0)]
            public IntPtr _str;
            [FieldOffset(0)]
            public float _float;
            [FieldOffset(0)]
            public int _int;
        }

        /// <summary>
        /// Fields follow declaration order; StartTime and EndTime are marshalled as pointers to
        /// ANSI C strings.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct SubtitleAttribute
        {
            public PlayerSubtitleAttributeType Type;
            public SubtitleAttributeData UnionData;
            public int ExternalSubtitleIndex;
            public uint StartPosition;
            [MarshalAs(UnmanagedType.LPStr)]
            public string StartTime;
            public uint StopPosition;
            [MarshalAs(UnmanagedType.LPStr)]
            public string EndTime;
        }

        /// <summary>
        /// With the Ansi charset and ByValTStr, FourCC and Language are 16-byte character buffers
        /// inside the record rather than pointers, so each holds at most 15 characters plus the
        /// terminator.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct AdaptiveAudioInfo
        {
            public int TrackId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string FourCC;
            public int CodecType;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string Language;
            public int SampleRate;
            public int BitRate;
            public int Channel;
            public int AdaptationsetId;
            public int Index;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct AdaptiveVideoInfo
        {
            public int TrackId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string FourCC;
            public uint BitRate;
            public uint Width;
            public uint Height;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct AdaptiveSubtitleInfo
        {
            public int TrackId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string FourCC;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string Language;
        }

        /// <summary>
        /// Writes the new handle through the out parameter; this is where a PlayerHandle gets its
        /// pointer.
        /// </summary>
        [DllImport(Libraries.Player, EntryPoint = "player_create")]
        internal static extern PlayerErrorCode Create(out PlayerHandle player);

        [DllImport(Libraries.Player, EntryPoint = "player_destroy")]
        internal static extern PlayerErrorCode Destroy(PlayerHandle player);

        [DllImport(Libraries.Player, EntryPoint = "player_get_track_count")]
        internal static extern PlayerErrorCode GetTrackCount(PlayerHandle player, StreamType type, out int count);

        [DllImport(Libraries.Player, EntryPoint = "player_select_track")]
        internal static extern PlayerErrorCode SelectTrack(PlayerHandle player, StreamType type, int index);

        /// <summary>
        /// This overload picks a track by adaptation set id and alternate index instead of one flat
        /// index.
        /// </summary>
        [DllImport(Libraries.Player, EntryPoint = "player_select_track_ex")]
        internal static extern PlayerErrorCode SelectTrack(PlayerHandle player, StreamType type, int adaptationSetId, int alternateIndex);

        [DllImport(Libraries.Player, EntryPoint = "player_get_current_track")]
        internal static extern PlayerErrorCode GetCurrentTrack(PlayerHandle player, StreamType type, out int index);

        /// <summary>
        /// [In, Out] lets the native side fill the caller's array; no count is passed, so the array
        /// must already have room for every record written.
        /// </summary>
        [DllImport(Libraries.Player, EntryPoint = "player_get_adaptive_audio_info")]
        internal static extern PlayerErrorCode GetAdaptiveAudioInfo(PlayerHandle player, [In, Out] AdaptiveAudioInfo[] info);

        [DllImport(Libraries.Player, EntryPoint = "player_get_adaptive_video_info")]
        internal static extern PlayerErrorCode GetAdaptiveVideoInfo(PlayerHandle player, [In, Out] AdaptiveVideoInfo[] info);

        /// <summary>
        /// Unlike the audio and video forms, this call receives the array length in count.
        /// </summary>
        [DllImport(Libraries.Player, EntryPoint = "player_get_adaptive_subtitle_info")]
        internal static extern PlayerErrorCode GetAdaptiveSubtitleInfo(PlayerHandle player, [In, Out] AdaptiveSubtitleInfo[] info, uint count);

        /// <summary>
        /// value is passed by reference, so the native side receives its address.
        /// </summary>
        [DllImport(Libraries.Player, EntryPoint = "player_set_adaptive_streaming_info")]
        internal static extern PlayerErrorCode SetAdaptiveStreamingInfo(PlayerHandle player, ref nint value, PlayerAdaptiveInfo type);

        /// <summary>
        /// userData defaults to a null pointer.
        /// </summary>
        [DllImport(Libraries.Player, EntryPoint = "player_set_audio_is_dualmono_cb")]
        internal static extern PlayerErrorCode SetAudioIsDualmonoCB(PlayerHandle player, AudioIsDualmonoCallback callback, IntPtr userData = default);
    }
}
