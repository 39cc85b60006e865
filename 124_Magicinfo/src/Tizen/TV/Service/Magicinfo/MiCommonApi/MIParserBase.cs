/*
 * Presents a parsed native schedule as a managed tree: container, global program, channels,
 * frames, frame schedules, playlists, contents and files. MIScheduleContainer.GetScheduleData
 * returns the root MISchGlobal. Each SetUnManagedPtr builds the next level down by calling a size
 * function, then a fill function for the child pointers, so the whole tree is wrapped eagerly from
 * the root. Scalar and string properties are not cached, and every read calls native code again.
 * Only the container frees native memory, in its finalizer, and the MISchGlobal keeps a reference
 * to that container.
 */
using System.Text;
using System.Collections.Generic;

namespace Tizen.TV.Service.Magicinfo.MiCommonApi
{
    /// <summary>
    /// Owns the native schedule object returned by MIStringParser.LoadParser and frees it when
    /// finalized.
    /// </summary>
    public class MIScheduleContainer
    {
        public System.IntPtr ScheduleContainer_Unmanaged_Ptr;

        public MIScheduleContainer()
        {
        }

        ~MIScheduleContainer()
        {
            Interop.MICommonApis.mi_common_delete_schedule_object_memory(ScheduleContainer_Unmanaged_Ptr);
        }

        public void SetUnManagedPtr(System.IntPtr ptr)
        {
            ScheduleContainer_Unmanaged_Ptr = ptr;
        }

        /// <summary>
        /// Has native code build schedule data from rXmlSrc. The native null check, not a
        /// comparison with IntPtr.Zero, decides whether null is returned or a fully built
        /// MISchGlobal.
        /// </summary>
        public MISchGlobal GetScheduleData(string rXmlSrc)
        {
            System.IntPtr sch_global_UnManagedPtr = Interop.MICommonApis.mi_common_get_schedule_data(ScheduleContainer_Unmanaged_Ptr, rXmlSrc);

            bool is_schglobal_null = Interop.MICommonApis.mi_common_is_schglobal_object_null(sch_global_UnManagedPtr);
            Log.Info(MICommonDef.LogTag, "MISchGlobal isNullObj : " + is_schglobal_null.ToString());
            if (is_schglobal_null)
            {
                return null;
            }
            MISchGlobal sch_global = new MISchGlobal();
            sch_global.SetUnManagedPtr(sch_global_UnManagedPtr);
            // This back-reference keeps the container reachable, and its finalizer from running,
            // for as long as the returned MISchGlobal is reachable.
            sch_global.owner_container = this;

            return sch_global;
        }
    }

    /// <summary>
    /// Thin view over a native file pointer: it owns nothing, its finalizer frees nothing, and each
    /// property read goes back to native code.
    /// </summary>
    public class MISchFile
    {
        public System.IntPtr MISchFile_Unmanaged_Ptr;
        public MISchFile()
        {
            Log.Info(MICommonDef.LogTag, "MISchFile : ");
        }
        ~MISchFile()
        {
        }

        public void SetUnManagedPtr(System.IntPtr ptr)
        {
            MISchFile_Unmanaged_Ptr = ptr;
        }

        /// <summary>
        /// The native call writes the id into a fresh buffer of capacity 256 characters on every
        /// read; name works the same way.
        /// </summary>
        public string id
        {
            get{
                StringBuilder file_id = new StringBuilder("", 256);
                Interop.MICommonApis.mi_common_get_file_id(MISchFile_Unmanaged_Ptr, file_id);
                return file_id.ToString();
            }
        }
        public string name
        {
            get{
                StringBuilder file_name = new StringBuilder("", 256);
                Interop.MICommonApis.mi_common_get_file_name(MISchFile_Unmanaged_Ptr, file_name);
                return file_name.ToString();
            }
        }
    }

    /// <summary>
    /// Wraps a native content entry. Its file wrapper is created when the pointer is set, while
    /// duration is fetched from native code on each access.
    /// </summary>
    public class MISchContent
    {
        public System.IntPtr MISchContent_Unmanaged_Ptr;
        public MISchFile file;

        public MISchContent()
        {
            Log.Info(MICommonDef.LogTag, "MISchPlayList : ");
        }

        /// <summary>
        /// file stays null until this runs, and each call replaces it with a new MISchFile for the
        /// content's native file pointer.
        /// </summary>
        public void SetUnManagedPtr(System.IntPtr ptr)
        {
            MISchContent_Unmanaged_Ptr = ptr;
            file = new MISchFile();
            System.IntPtr file_ptr = Interop.MICommonApis.mi_common_get_content_file(MISchContent_Unmanaged_Ptr);
            file.SetUnManagedPtr(file_ptr);
        }

        public int duration
        {
            get{
                return Interop.MICommonApis.mi_common_get_content_duration(MISchContent_Unmanaged_Ptr);
            }
        }
    }

    public class MISchPlayList
    {
        public System.IntPtr MISchPlayList_Unmanaged_Ptr;
        public List<MISchContent> content = new List<MISchContent>();

        public MISchPlayList()
        {
            Log.Info(MICommonDef.LogTag, "MISchPlayList : ");
        }

        /// <summary>
        /// Size call first, then the fill call writes that many pointers, and each becomes an
        /// MISchContent in the same order. For example, with 3 native entries the list gains 3
        /// contents, each with its own MISchFile.
        /// </summary>
        public void SetUnManagedPtr(System.IntPtr ptr)
        {
            MISchPlayList_Unmanaged_Ptr = ptr;

            int playlist_content_size = Interop.MICommonApis.mi_common_get_playlist_content_size(MISchPlayList_Unmanaged_Ptr);
            Log.Info(MICommonDef.LogTag, "playlist_content_size : " + playlist_content_size.ToString());
            System.IntPtr[] playlist_content_ptr = new System.IntPtr[playlist_content_size];
            Interop.MICommonApis.mi_common_get_playlist_contents(MISchPlayList_Unmanaged_Ptr, playlist_content_ptr);
            for (int i = 0; i < playlist_content_size; ++i)
            {
                Log.Info(MICommonDef.LogTag, "IntPtr : " + playlist_content_ptr[i].ToString());
                MISchContent playlist_content = new MISchContent();
                playlist_content.SetUnManagedPtr(playlist_content_ptr[i]);
                content.Add(playlist_content);
            }
        }

        public string name
        {
            get{
                StringBuilder playlist_name = new StringBuilder("", 256);
                Interop.MICommonApis.mi_common_get_playlist_name(MISchPlayList_Unmanaged_Ptr, playlist_name);
                return playlist_name.ToString();
            }
        }
    }

    /// <summary>
    /// One scheduled item of a frame. Dates, repeat, duration, priority and nID are all read from
    /// native code on every access.
    /// </summary>
    public class MISchFrameSchedule
    {
        public System.IntPtr MISchFrameSchedule_Unmanaged_Ptr;
        public MISchPlayList playlist;
        public MISchContent content;

        /// <summary>
        /// Each read makes a fresh tm that the native call fills through ref; nothing is kept
        /// between reads. stop_date works the same way.
        /// </summary>
        public global::Tizen.TV.Service.Magicinfo.MiCommonApi.tm start_date{
            get{
                global::Tizen.TV.Service.Magicinfo.MiCommonApi.tm start_date = new global::Tizen.TV.Service.Magicinfo.MiCommonApi.tm();
                Interop.MICommonApis.mi_common_get_frame_schedule_start_date(MISchFrameSchedule_Unmanaged_Ptr, ref start_date);
                return start_date;
            }
        }

        public global::Tizen.TV.Service.Magicinfo.MiCommonApi.tm stop_date{
            get{
                global::Tizen.TV.Service.Magicinfo.MiCommonApi.tm stop_date = new global::Tizen.TV.Service.Magicinfo.MiCommonApi.tm();
                Interop.MICommonApis.mi_common_get_frame_schedule_stop_date(MISchFrameSchedule_Unmanaged_Ptr, ref stop_date);
                return stop_date;
            }
        }
        public string repeat
        {
            get{
                StringBuilder repeat = new StringBuilder("", 256);
                Interop.MICommonApis.mi_common_get_frame_schedule_repeat(MISchFrameSchedule_Unmanaged_Ptr, repeat);
                return repeat.ToString();
            }
        }
        public int duration
        {
            get{
                return Interop.MICommonApis.mi_common_get_frame_schedule_duration(MISchFrameSchedule_Unmanaged_Ptr);
            }
        }
        public int priority
        {
            get{
                return Interop.MICommonApis.mi_common_get_frame_schedule_priority(MISchFrameSchedule_Unmanaged_Ptr);
            }
        }
        public int nID
        {
            get{
                return Interop.MICommonApis.mi_common_get_frame_schedule_nid(MISchFrameSchedule_Unmanaged_Ptr);
            }
        }

        public MISchFrameSchedule()
        {
            Log.Info(MICommonDef.LogTag, "MISchFrameSchedule : ");
        }

        /// <summary>
        /// Both the playlist and the single content wrapper are built on every call, each from its
        /// own native pointer, so both fields are non-null afterwards.
        /// </summary>
        public void SetUnManagedPtr(System.IntPtr ptr)
        {
            MISchFrameSchedule_Unmanaged_Ptr = ptr;
            playlist = new MISchPlayList();
            System.IntPtr playlist_ptr = Interop.MICommonApis.mi_common_get_frame_schedule_playlist(MISchFrameSchedule_Unmanaged_Ptr);
            playlist.SetUnManagedPtr(playlist_ptr);
            content = new MISchContent();
            System.IntPtr content_ptr = Interop.MICommonApis.mi_common_get_frame_schedule_content(MISchFrameSchedule_Unmanaged_Ptr);
            content.SetUnManagedPtr(content_ptr);
        }
    }

    /// <summary>
    /// A frame inside a channel, holding its frame schedules in the order the native side returns
    /// them.
    /// </summary>
    public class MISchFrame
    {
        public System.IntPtr MISchFrame_Unmanaged_Ptr;
        public List<MISchFrameSchedule> frame_schedule = new List<MISchFrameSchedule>();

        public MISchFrame()
        {
            Log.Info(MICommonDef.LogTag, "MISchFrame : ");
        }

        /// <summary>
        /// Same size-then-fill pattern as the playlist. Each frame schedule in turn builds its
        /// playlist and content, so this one call constructs every wrapper below the frame.
        /// </summary>
        public void SetUnManagedPtr(System.IntPtr ptr)
        {
            MISchFrame_Unmanaged_Ptr = ptr;

            int frame_schedule_size = Interop.MICommonApis.mi_common_get_frame_schedule_size(MISchFrame_Unmanaged_Ptr);
            Log.Info(MICommonDef.LogTag, "frame_schedule_size : " + frame_schedule_size.ToString());
            System.IntPtr[] frame_schedule_ptr = new System.IntPtr[frame_schedule_size];
            Interop.MICommonApis.mi_common_get_frameSchedules(MISchFrame_Unmanaged_Ptr, frame_schedule_ptr);
            for (int i = 0; i < frame_schedule_size; ++i)
            {
                Log.Info(MICommonDef.LogTag, "IntPtr : " + frame_schedule_ptr[i].ToString());
                MISchFrameSchedule frame_sch = new MISchFrameSchedule();
                frame_sch.SetUnManagedPtr(frame_schedule_ptr[i]);
                frame_schedule.Add(frame_sch);
            }
        }

        public int frame_index
        {
            get{
                return Interop.MICommonApis.mi_common_get_frame_index(MISchFrame_Unmanaged_Ptr);
            }
        }
        public string frame_name
        {
            get{
                StringBuilder frame_name = new StringBuilder("", 256);
                Interop.MICommonApis.mi_common_get_frame_name(MISchFrame_Unmanaged_Ptr, frame_name);
                return frame_name.ToString();
            }
        }
    }

    /// <summary>
    /// A channel of the schedule; channel_no, channel_name and channel_description are read from
    /// native code on each access, the strings through buffers of capacity 256.
    /// </summary>
    public class MISchChannel
    {
        public System.IntPtr MISchChannel_Unmanaged_Ptr;
        public List<MISchFrame> frame = new List<MISchFrame>();

        public MISchChannel()
        {
            Log.Info(MICommonDef.LogTag, "MISchChannel : ");
        }

        /// <summary>
        /// Builds one MISchFrame per native frame, and each frame recursively builds its schedules.
        /// For example, a channel with 2 frames of 3 schedules each ends up with 6
        /// MISchFrameSchedule objects.
        /// </summary>
        public void SetUnManagedPtr(System.IntPtr ptr)
        {
            MISchChannel_Unmanaged_Ptr = ptr;
            int frame_size = Interop.MICommonApis.mi_common_get_frame_size(MISchChannel_Unmanaged_Ptr);
            Log.Info(MICommonDef.LogTag, "frame_size : " + frame_size.ToString());
            System.IntPtr[] frame_ptr = new System.IntPtr[frame_size];
            Interop.MICommonApis.mi_common_get_frames(MISchChannel_Unmanaged_Ptr, frame_ptr);
            for (int i = 0; i < frame_size; ++i)
            {
                Log.Info(MICommonDef.LogTag, "IntPtr : " + frame_ptr[i].ToString());
                MISchFrame channel_frame = new MISchFrame();
                channel_frame.SetUnManagedPtr(frame_ptr[i]);
                frame.Add(channel_frame);
            }
        }

        public int channel_no
        {
            get{
                return Interop.MICommonApis.mi_common_get_channel_no(MISchChannel_Unmanaged_Ptr);
            }
        }
        public string channel_name
        {
            get{
                StringBuilder channel_name = new StringBuilder("", 256);
                Interop.MICommonApis.mi_common_get_channel_name(MISchChannel_Unmanaged_Ptr, channel_name);
                return channel_name.ToString();
            }
        }
        public string channel_description
        {
            get{
                StringBuilder channel_desc = new StringBuilder("", 256);
                Interop.MICommonApis.mi_common_get_channel_description(MISchChannel_Unmanaged_Ptr, channel_desc);
                return channel_desc.ToString();
            }
        }
    }

    /// <summary>
    /// Root of the tree returned by GetScheduleData. Its pointer field is private, so only
    /// SetUnManagedPtr can set it.
    /// </summary>
    public class MISchGlobal
    {
        System.IntPtr MISchGlobal_Unmanaged_Ptr;
        /// <summary>
        /// Internal, so code outside this assembly can neither read nor set the owner link.
        /// </summary>
        internal MIScheduleContainer owner_container;
        public List<MISchChannel> channel = new List<MISchChannel>();

        public MISchGlobal()
        {
        }

        /// <summary>
        /// Fetching the channels here cascades through frames, frame schedules, playlists, contents
        /// and files, so the whole schedule is wrapped before GetScheduleData returns.
        /// </summary>
        public void SetUnManagedPtr(System.IntPtr ptr)
        {
            MISchGlobal_Unmanaged_Ptr = ptr;

            int channel_size = Interop.MICommonApis.mi_common_get_channel_size(MISchGlobal_Unmanaged_Ptr);
            Log.Info(MICommonDef.LogTag, "channel_size : " + channel_size.ToString());
            System.IntPtr[] channel_ptr = new System.IntPtr[channel_size];
            Interop.MICommonApis.mi_common_get_channels(MISchGlobal_Unmanaged_Ptr, channel_ptr);
            for (int i = 0; i < channel_size; ++i)
            {
                Log.Info(MICommonDef.LogTag, "IntPtr : " + channel_ptr[i].ToString());
                MISchChannel sch_channel = new MISchChannel();
                sch_channel.SetUnManagedPtr(channel_ptr[i]);
                channel.Add(sch_channel);
            }
        }

        /// <summary>
        /// Read from native code on each access into a buffer of capacity 256.
        /// </summary>
        public string program_name
        {
            get{
                StringBuilder program_name = new StringBuilder("", 256);
                Interop.MICommonApis.mi_common_get_program_name(MISchGlobal_Unmanaged_Ptr, program_name);
                return program_name.ToString();
            }
        }
    }
}
