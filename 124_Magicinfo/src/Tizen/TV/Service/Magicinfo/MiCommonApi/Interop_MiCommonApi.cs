/*
 * Declares entry points into one native shared object that reads schedule XML into native object
 * trees, walks those trees, and builds a new tree to write back out, along with the tm and small
 * value types the signatures need. Reading works on opaque handles: each level (program or
 * schedule container, channel, frame, frame schedule, playlist, content, file) is listed by a size
 * call plus a matching call that fills a caller-allocated IntPtr array. Scalar fields come back as
 * int return values, names and ids through StringBuilder buffers, and dates through a ref tm whose
 * layout mirrors the native struct. Writing runs the other way: create calls return handles, add
 * calls link them bottom-up into a program, and mi_common_xml_cretate_xml_interface receives that
 * program.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

using Tizen.TV.Service.Magicinfo.MiCommonApi;

internal static partial class Interop
{
    /// <summary>
    /// Every handle is a bare IntPtr, so nothing at compile time stops a channel handle from being
    /// passed where a frame handle is expected. The parameter names are the only guide to which
    /// native object each call takes.
    /// </summary>
    internal static class MICommonApis
    {
        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_api_test();

        /// <summary>
        /// Returns a flag and writes a path into LocalSchedulePath. The buffer is passed with no
        /// length, so its capacity must already cover the longest path the native side can write.
        /// </summary>
        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool mi_common_check_local_schedule(StringBuilder LocalSchedulePath);

        /// <summary>
        /// XmlPath is marshalled as a null-terminated single-byte string. The returned IntPtr is an
        /// opaque native pointer that the runtime neither tracks nor frees.
        /// </summary>
        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr mi_common_load_parser([MarshalAs(UnmanagedType.LPStr)] string XmlPath);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr mi_common_load_extent_parser([MarshalAs(UnmanagedType.LPStr)] string name);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool mi_common_is_file_container_object_null(IntPtr FileContainerPtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_delete_file_container_object_memory(IntPtr FileContainerPtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_get_schfiles_size(IntPtr FileContainerPtr, [MarshalAs(UnmanagedType.LPStr)] string name);

        /// <summary>
        /// files_array is a blittable IntPtr[] and is pinned, so pointers the native side writes
        /// appear in it directly. Its length is not passed, so it has to hold as many slots as get
        /// filled; that is why it is sized from mi_common_get_schfiles_size called with the same
        /// container and the same name. A count of zero means an empty array.
        /// </summary>
        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_get_schfiles(IntPtr FileContainerPtr, [MarshalAs(UnmanagedType.LPStr)] string name, IntPtr[] files_array);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_free_sch_file_memory(IntPtr SchFilePtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool mi_common_is_schedule_object_null(IntPtr ScheduleContainerPtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_delete_schedule_object_memory(IntPtr ScheduleContainerPtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr mi_common_get_schedule_data(IntPtr ScheduleContainerPtr, [MarshalAs(UnmanagedType.LPStr)] string XmlPath);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool mi_common_is_schglobal_object_null(IntPtr SchGlobalPtr);

        /// <summary>
        /// Writes the program name into the caller's builder with no length passed, so the
        /// builder's capacity must be set large enough before the call. The channel, frame,
        /// playlist and file text getters below follow the same rule.
        /// </summary>
        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_get_program_name(IntPtr SchGlobalPtr, StringBuilder programName);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_get_channel_size(IntPtr SchGlobalPtr);

        /// <summary>
        /// Fills channel_array with one handle per channel, so the array is sized from
        /// mi_common_get_channel_size on the same SchGlobalPtr. The frame, frame-schedule and
        /// playlist-content lists below are read with the same count-then-fill pairing.
        /// </summary>
        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_get_channels(IntPtr SchGlobalPtr, IntPtr[] channel_array);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_get_channel_no(IntPtr SchChannelPtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_get_channel_name(IntPtr SchChannelPtr, StringBuilder channelName);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_get_channel_description(IntPtr SchChannelPtr, StringBuilder channelDescription);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_get_frame_size(IntPtr SchFramePtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_get_frames(IntPtr SchFramePtr, IntPtr[] frame_array);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_get_frame_index(IntPtr SchFramePtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_get_frame_name(IntPtr SchFramePtr, StringBuilder frameName);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_get_frame_schedule_size(IntPtr SchFrameSchedulePtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_get_frameSchedules(IntPtr SchFrameSchedulePtr, IntPtr[] frameSchedule_array);

        /// <summary>
        /// Passing ref tm hands the native side a pointer to the managed struct. Because tm holds
        /// only int and IntPtr fields, it is blittable and gets pinned, so the native side fills it
        /// in place and the caller sees the new values after the call.
        /// </summary>
        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_get_frame_schedule_start_date(IntPtr SchFrameSchedulePtr, ref tm startDate);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_get_frame_schedule_stop_date(IntPtr SchFrameSchedulePtr, ref tm stopDate);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_get_frame_schedule_duration(IntPtr SchFrameSchedulePtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_get_frame_schedule_priority(IntPtr SchFrameSchedulePtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_get_frame_schedule_nid(IntPtr SchFrameSchedulePtr);

        /// <summary>
        /// The repeat setting comes back as text through a builder rather than as an int, so the
        /// builder's capacity has to cover the longest value written.
        /// </summary>
        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_get_frame_schedule_repeat(IntPtr SchFrameSchedulePtr, StringBuilder repeat);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr mi_common_get_frame_schedule_playlist(IntPtr SchFrameSchedulePtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr mi_common_get_frame_schedule_content(IntPtr SchFrameSchedulePtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_get_playlist_name(IntPtr SchPlaylistPtr, StringBuilder name);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_get_playlist_content_size(IntPtr SchPlaylistPtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_get_playlist_contents(IntPtr SchPlaylistPtr, IntPtr[] contents_array);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_get_content_duration(IntPtr SchContentPtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr mi_common_get_content_file(IntPtr SchContentPtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_get_file_id(IntPtr SchFilePtr, StringBuilder id);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_get_file_name(IntPtr SchFilePtr, StringBuilder name);

        /// <summary>
        /// Entry point of the mi_common_xml read family. It returns a program handle of the kind
        /// taken by mi_common_xml_get_program_channel_size, mi_common_xml_get_program_channels and
        /// mi_common_delete_program_object_memory.
        /// </summary>
        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr mi_common_read_localschedule_data([MarshalAs(UnmanagedType.LPStr)] string XmlPath);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_delete_program_object_memory(IntPtr ProgramPtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_xml_get_program_channel_size(IntPtr ProgramPtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_xml_get_program_channels(IntPtr ProgramPtr, IntPtr[] channels_array);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_xml_get_channel_no(IntPtr ChannelPtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_xml_get_channel_name(IntPtr ChannelPtr, StringBuilder name);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_xml_get_channel_frame_size(IntPtr ChannelPtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_xml_get_channel_frames(IntPtr ChannelPtr, IntPtr[] frames_array);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_xml_get_frame_schedules_size(IntPtr FramePtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_xml_get_frame_schedules(IntPtr FramePtr, IntPtr[] schedules_array);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr mi_common_xml_get_schedule_playlist(IntPtr SchedulePtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr mi_common_xml_get_schedule_content(IntPtr SchedulePtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_xml_get_frame_schedule_start_date(IntPtr SchedulePtr, ref tm startDate);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_xml_get_frame_schedule_stop_date(IntPtr SchedulePtr, ref tm stopDate);

        /// <summary>
        /// The start time also arrives as a full tm, filled in place in the same way as the start
        /// and stop dates.
        /// </summary>
        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_xml_get_frame_schedule_start_time(IntPtr SchedulePtr, ref tm startTime);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_xml_get_frame_schedule_duration(IntPtr SchedulePtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_xml_get_playlist_contents_size(IntPtr PlaylistPtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_xml_get_playlist_contents(IntPtr PlaylistPtr, IntPtr[] contents_array);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr mi_common_xml_get_content_file(IntPtr ContentPtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mi_common_xml_get_content_duration(IntPtr ContentPtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_xml_get_content_id(IntPtr ContentPtr, StringBuilder id);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_xml_get_file_name(IntPtr iFlePtr, StringBuilder name);

        /// <summary>
        /// output is written natively into the builder, while usbpath goes in as a null-terminated
        /// single-byte string; the bool return is the call's only status.
        /// </summary>
        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool mi_common_check_deployed_sch_filepath(StringBuilder output, [MarshalAs(UnmanagedType.LPStr)] string usbpath);

        /// <summary>
        /// Takes the root program handle built by the create and add calls below, a target file
        /// path and an output builder the native side can write text into. mode is a plain int, so
        /// an enum value such as write_location.BY_FILE needs an explicit cast to int to be passed.
        /// </summary>
        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool mi_common_xml_cretate_xml_interface(IntPtr ProgramPtr, [MarshalAs(UnmanagedType.LPStr)] string filepath, StringBuilder output, int mode);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr mi_common_xml_create_program_object();

        /// <summary>
        /// channel_name carries no MarshalAs, but DllImport's default CharSet is Ansi, so it still
        /// crosses as a null-terminated string like the LPStr parameters; on Unix, .NET encodes it
        /// as UTF-8.
        /// </summary>
        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr mi_common_xml_create_channel_object(int channel_no, string channel_name);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr mi_common_xml_create_frame_object();

        /// <summary>
        /// All three tm values go by ref, so the native side gets pointers rather than copies.
        /// Nothing in the signature marks them read-only, so any change made natively is visible in
        /// the caller's structs afterwards.
        /// </summary>
        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr mi_common_xml_create_schedule_object(ref tm startDate, ref tm stopDate, ref tm startTime, int duration);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr mi_common_xml_create_file_object(string name);

        /// <summary>
        /// FilePtr takes a handle from mi_common_xml_create_file_object, so a content object is
        /// built around a file object created first. content_id and duration are passed alongside
        /// it.
        /// </summary>
        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr mi_common_xml_create_content_object(IntPtr FilePtr, string content_id, int duration);

        /// <summary>
        /// The add calls link handles child into parent: content into a playlist or schedule,
        /// playlist into schedule, schedule into frame, frame into channel, and channel into
        /// program. Building therefore runs bottom-up, and the program handle ends up as the root
        /// passed to mi_common_xml_cretate_xml_interface.
        /// </summary>
        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_xml_add_content_to_schedule(IntPtr SchedulePtr, IntPtr ContentPtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr mi_common_xml_create_playlist_object();

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_xml_add_content_to_playlist(IntPtr PlaylistPtr, IntPtr ContentPtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_xml_add_playlist_to_schedule(IntPtr SchedulePtr, IntPtr PlaylistPtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_xml_add_schedule_to_frame(IntPtr FramePtr, IntPtr SchedulePtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_xml_add_frame_to_channel(IntPtr ChannelPtr, IntPtr FramePtr);

        [DllImport(Libraries.MICOMMONAPI_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_common_xml_add_channel_to_program(IntPtr ProgramPtr, IntPtr ChannelPtr);
    }
}
#pragma warning restore 1591

namespace Tizen.TV.Service.Magicinfo.MiCommonApi
{
    /// <summary>
    /// Macro, Global definition
    /// </summary>
    /// <remarks>
    /// xml location indicator
    /// </remarks>
    public enum write_location
    {
        BY_FILE,				// #define XMLLOCATION1_BY_FILE       0
        BY_REFERENCE,			// #define XMLLOCATION2_BY_REFERENCE  1
    }

    public struct MIFileIndicator
    {
        public string strPath;
    }

    /// <summary>
    /// Mirrors the C library's struct tm using default sequential layout. Nine 4-byte ints fill
    /// offsets 0 to 35. In a 64-bit process, tm_gmtoff is aligned to offset 40 after 4 padding
    /// bytes and tm_zone sits at 48, for 56 bytes in all; in a 32-bit process they sit at 36 and
    /// 40, for 44 bytes. Declaring them as IntPtr keeps those two fields at native long and pointer
    /// width.
    /// </summary>
    public struct tm
    {
        public int tm_sec;         // seconds after the minute - [0, 60] including leap second                           
        public int tm_min;         // minutes after the hour - [0, 59]    
        public int tm_hour;        // hours since midnight - [0, 23]     
        public int tm_mday;        // day of the month - [1, 31]                  
        public int tm_mon;         // months since January - [0, 11]              
        public int tm_year;        // years since 1900                            
        public int tm_wday;        // days since Sunday - [0, 6]                 
        public int tm_yday;        // days since January 1 - [0, 365]             
        public int tm_isdst;       // daylight savings time flag     
        public IntPtr tm_gmtoff;   // seconds east of UTC, native long width
        /// <summary>
        /// Left as a raw pointer into native memory; turning it into a managed string takes an
        /// explicit call such as Marshal.PtrToStringAnsi.
        /// </summary>
        public IntPtr tm_zone;     // time zone abbreviation, native pointer
    }
}
