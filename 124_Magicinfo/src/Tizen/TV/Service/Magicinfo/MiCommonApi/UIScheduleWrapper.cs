/*
 * Connects the managed schedule classes (stProgram, stChannel, stFrame, stSchedule, stContent,
 * stFile) with native XML code. readLocalScheduleData wraps a native schedule read from a path.
 * stContent and stFile copy their native values into plain fields when their pointers are set.
 * createXMLInterface goes the other way: it writes XML either from a program's existing native
 * object or from a native tree rebuilt out of the managed fields. Unlike the MIParserBase
 * wrappers, stContent and stFile hold copied values that callers can change before writing.
 */
using System.Text;

namespace Tizen.TV.Service.Magicinfo.MiCommonApi
{
    public class UIScheduleWrapper
    {
        public UIScheduleWrapper()
        {
        }

        /// <summary>
        /// The result is never null; whatever pointer the native read returns for file.strPath is
        /// passed to the new stProgram as it is.
        /// </summary>
        public static stProgram readLocalScheduleData(MIFileIndicator file)
        {
            System.IntPtr schedule_UnmanagedPtr = Interop.MICommonApis.mi_common_read_localschedule_data(file.strPath);
            stProgram localschedule = new stProgram();
            localschedule.SetUnManagedPtr(schedule_UnmanagedPtr);

            return localschedule;
        }

        /// <summary>
        /// An existing native program is serialized directly; otherwise a native object tree is
        /// built from the managed fields first and released once it is written. The output XML is
        /// limited to 262144 characters (1024 * 256).
        /// </summary>
        public static bool createXMLInterface(ref stProgram prog, string filepath, ref string xml, write_location mode)
        {
            Log.Info(MICommonDef.LogTag, "createXMLInterface");
            // In this branch the managed channel fields are ignored, so edits made to them do not
            // reach the XML, and no native object is built or freed.
            if (prog.Program_Unmanaged_Ptr != System.IntPtr.Zero)
            {
                Log.Info(MICommonDef.LogTag, "Program_Unmanaged_Ptr is not NULL ");
                StringBuilder str = new StringBuilder("", 1024 * 256);

                // mode is passed as its integer value, and xml receives whatever the native call
                // wrote, even when result is false.
                bool result = Interop.MICommonApis.mi_common_xml_cretate_xml_interface(prog.Program_Unmanaged_Ptr, filepath, str, (int)mode);
                xml = str.ToString();
                return result;
            }
            else
            {
                Log.Info(MICommonDef.LogTag, "Program_Unmanaged_Ptr is NULL ");
                // This first pass only logs. It reads schduel.content.file.name whenever a
                // playlist is empty, so such a schedule needs content and content.file set, or a
                // NullReferenceException is thrown here.
                foreach (stChannel channel in prog.channel)
                {
                    Log.Info(MICommonDef.LogTag, "channel_no : " + channel.channel_no.ToString());
                    Log.Info(MICommonDef.LogTag, "channel_name : " + channel.channel_name);
                    Log.Info(MICommonDef.LogTag, "channel frame size : " + channel.frame.Count.ToString());
                    foreach (stFrame frame in channel.frame)
                    {
                        Log.Info(MICommonDef.LogTag, "frame scheudle size : " + frame.frame_schedule.Count.ToString());
                        foreach (stSchedule schduel in frame.frame_schedule)
                        {
                            Log.Info(MICommonDef.LogTag, "start date tm_hour : " + schduel.start_date.tm_hour.ToString() + " tm_min : " + schduel.start_date.tm_min.ToString());
                            Log.Info(MICommonDef.LogTag, "stop date tm_hour : " + schduel.stop_date.tm_hour.ToString() + " tm_min : " + schduel.stop_date.tm_min.ToString());
                            if (schduel.playlist.content.Count == 0)
                            {
                                Log.Info(MICommonDef.LogTag, "Content Duration : " + schduel.content.duration.ToString());
                                Log.Info(MICommonDef.LogTag, "content id : " + schduel.content.content_id);
                                Log.Info(MICommonDef.LogTag, "file name : " + schduel.content.file.name);
                            }
                            else
                            {
                                foreach (stContent content in schduel.playlist.content)
                                {
                                    Log.Info(MICommonDef.LogTag, "Content Duration : " + content.duration.ToString());
                                    Log.Info(MICommonDef.LogTag, "content id : " + content.content_id);
                                    Log.Info(MICommonDef.LogTag, "file name : " + content.file.name);
                                }
                            }
                        }
                    }
                }
                // The second pass builds the native tree bottom-up. Files go into contents,
                // contents into a playlist or schedule, schedules into frames, frames into
                // channels and channels into the program. Each child is complete before it is
                // added to its parent.
                System.IntPtr program_ptr = Interop.MICommonApis.mi_common_xml_create_program_object();

                foreach (stChannel channel in prog.channel)
                {
                    System.IntPtr Channelptr = Interop.MICommonApis.mi_common_xml_create_channel_object(channel.channel_no, channel.channel_name);
                    foreach (stFrame frame in channel.frame)
                    {
                        System.IntPtr framePtr = Interop.MICommonApis.mi_common_xml_create_frame_object();
                        foreach (stSchedule sch in frame.frame_schedule)
                        {
                            // start_date, stop_date and start_time are passed by ref from the
                            // managed schedule, and duration is passed by value.
                            System.IntPtr schedulePtr = Interop.MICommonApis.mi_common_xml_create_schedule_object(ref sch.start_date, ref sch.stop_date, ref sch.start_time, sch.duration);
                            // Same choice as the logging pass: an empty playlist means the
                            // schedule's single content is attached directly. A playlist with 2
                            // entries instead produces one playlist object holding 2 content
                            // objects, each with its own file object.
                            if (sch.playlist.content.Count == 0)
                            {
                                System.IntPtr file_ptr = Interop.MICommonApis.mi_common_xml_create_file_object(sch.content.file.name);
                                System.IntPtr content_ptr = Interop.MICommonApis.mi_common_xml_create_content_object(file_ptr, sch.content.content_id, sch.content.duration);
                                Interop.MICommonApis.mi_common_xml_add_content_to_schedule(schedulePtr, content_ptr);
                            }
                            else
                            {
                                System.IntPtr playlist_ptr = Interop.MICommonApis.mi_common_xml_create_playlist_object();
                                foreach (stContent content in sch.playlist.content)
                                {
                                    System.IntPtr file_ptr = Interop.MICommonApis.mi_common_xml_create_file_object(content.file.name);
                                    System.IntPtr content_ptr = Interop.MICommonApis.mi_common_xml_create_content_object(file_ptr, content.content_id, content.duration);
                                    Interop.MICommonApis.mi_common_xml_add_content_to_playlist(playlist_ptr, content_ptr);
                                }
                                Interop.MICommonApis.mi_common_xml_add_playlist_to_schedule(schedulePtr, playlist_ptr);
                            }
                            Interop.MICommonApis.mi_common_xml_add_schedule_to_frame(framePtr, schedulePtr);
                        }
                        Interop.MICommonApis.mi_common_xml_add_frame_to_channel(Channelptr, framePtr);
                    }
                    Interop.MICommonApis.mi_common_xml_add_channel_to_program(program_ptr, Channelptr);
                }
                // Only program_ptr is passed to the delete call, after the XML has been copied
                // into xml; the child pointers are not deleted separately here.
                StringBuilder str = new StringBuilder("", 1024 * 256);
                bool result = Interop.MICommonApis.mi_common_xml_cretate_xml_interface(program_ptr, filepath, str, (int)mode);
                xml = str.ToString();
                Interop.MICommonApis.mi_common_delete_program_object_memory(program_ptr);
                return result;
            }
        }
    }

    /// <summary>
    /// Managed copy of a native file. name is copied once when the pointer is set, and unlike
    /// MISchFile.name it does not read native code again. createXMLInterface reads this name when
    /// it rebuilds the tree.
    /// </summary>
    public class stFile
    {
        public string name;
        public System.IntPtr File_Unmanaged_Ptr;

        public stFile()
        {
            Log.Info(MICommonDef.LogTag, "File : ");
        }

        public void SetUnManagedPtr(System.IntPtr ptr)
        {
            File_Unmanaged_Ptr = ptr;
            StringBuilder name_str = new StringBuilder("", 256);
            Interop.MICommonApis.mi_common_xml_get_file_name(File_Unmanaged_Ptr, name_str);
            name = name_str.ToString();
        }
    }

    /// <summary>
    /// Copies file, id and duration out of native memory in SetUnManagedPtr. These are the fields
    /// createXMLInterface's rebuild branch reads, so edits to them appear in XML written from the
    /// managed fields.
    /// </summary>
    public class stContent
    {
        public stFile file;
        public string content_id;
        public int duration;
        public System.IntPtr Content_Unmanaged_Ptr;

        public stContent()
        {
            Log.Info(MICommonDef.LogTag, "Playlist : ");
        }

        /// <summary>
        /// file stays null until this runs, and the id is read through a buffer of capacity 256.
        /// </summary>
        public void SetUnManagedPtr(System.IntPtr ptr)
        {
            Content_Unmanaged_Ptr = ptr;
            file = new stFile();
            System.IntPtr file_ptr = Interop.MICommonApis.mi_common_xml_get_content_file(Content_Unmanaged_Ptr);
            file.SetUnManagedPtr(file_ptr);
            StringBuilder id = new StringBuilder("", 256);
            Interop.MICommonApis.mi_common_xml_get_content_id(Content_Unmanaged_Ptr, id);
            content_id = id.ToString();
            duration = Interop.MICommonApis.mi_common_xml_get_content_duration(Content_Unmanaged_Ptr);
        }
    }
}
