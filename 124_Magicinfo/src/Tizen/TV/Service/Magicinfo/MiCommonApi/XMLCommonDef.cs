/*
 * Mirrors a native program object as a managed tree: program, channels, frames, schedules, and
 * each schedule's playlist and content. Each SetUnManagedPtr stores its pointer, asks the native
 * side for a child count, has it fill an IntPtr array of that size, then wraps each child and
 * calls the child's SetUnManagedPtr, so one call on stProgram walks the whole tree. The
 * constructors only log, so SetUnManagedPtr must be called before any field is read. Only
 * stProgram frees native memory; the other wrappers just hold raw pointers.
 */
namespace Tizen.TV.Service.Magicinfo.MiCommonApi
{
    using System;
	using System.Collections.Generic;
	using System.Text;

	public class stPlaylist
	{
		public IntPtr Playlist_Unmanaged_Ptr;
		/// <summary>
		/// Filled only by SetUnManagedPtr and never cleared, so a second call appends the same
		/// contents again.
		/// </summary>
		public List<stContent> content = new List<stContent>();
		public stPlaylist ()
		{
			Log.Info (MICommonDef.LogTag, "Playlist : ");
		}

		public void SetUnManagedPtr (IntPtr ptr)
		{
			Playlist_Unmanaged_Ptr = ptr;

			// The count sizes the array the next call fills, so the two native calls must agree. A
			// count of zero leaves the list empty, and a negative count makes the array allocation
			// throw.
			int no_content = Interop.MICommonApis.mi_common_xml_get_playlist_contents_size (Playlist_Unmanaged_Ptr);
			Log.Info (MICommonDef.LogTag, "channel_frame_size : " + no_content);
			IntPtr[] ptrPtr = new IntPtr[no_content];
			Interop.MICommonApis.mi_common_xml_get_playlist_contents (Playlist_Unmanaged_Ptr, ptrPtr);
			for (int i = 0; i < no_content; i++) {
				Log.Info (MICommonDef.LogTag, "IntPtr : " + ptrPtr [i].ToString());
				stContent temp = new stContent ();
				temp.SetUnManagedPtr (ptrPtr [i]);
				content.Add (temp);
			}
		}
	}

	public class stSchedule
	{
		public IntPtr Schedule_Unmanaged_Ptr;

		public stPlaylist playlist;

		public stContent content;
		public tm start_date;
		public tm stop_date;
		public tm start_time;
		public int duration;

		public stSchedule()
		{
			Log.Info (MICommonDef.LogTag, "Schedule : ");
		}

		public void SetUnManagedPtr (IntPtr ptr)
		{
			Schedule_Unmanaged_Ptr = ptr;

			// Playlist and content are each rebuilt as new wrappers on every call, and each is
			// read from its own native accessor on this schedule.
			playlist = new stPlaylist ();
			IntPtr temp = Interop.MICommonApis.mi_common_xml_get_schedule_playlist (Schedule_Unmanaged_Ptr);
			playlist.SetUnManagedPtr (temp);

			content = new stContent ();
			temp = Interop.MICommonApis.mi_common_xml_get_schedule_content (Schedule_Unmanaged_Ptr);
			content.SetUnManagedPtr (temp);

			// The date and time structs are filled through ref by the native calls, while duration
			// is the native call's return value.
			Interop.MICommonApis.mi_common_xml_get_frame_schedule_start_date (Schedule_Unmanaged_Ptr, ref start_date);
			Interop.MICommonApis.mi_common_xml_get_frame_schedule_stop_date (Schedule_Unmanaged_Ptr, ref stop_date);
			Interop.MICommonApis.mi_common_xml_get_frame_schedule_start_time (Schedule_Unmanaged_Ptr, ref start_time);
			duration = Interop.MICommonApis.mi_common_xml_get_frame_schedule_duration (Schedule_Unmanaged_Ptr);
		}
	}

	public class stFrame
	{
		public IntPtr Frame_Unmanaged_Ptr;
		public List<stSchedule> frame_schedule = new List<stSchedule>();

		public stFrame()
		{
			Log.Info (MICommonDef.LogTag, "Frame : ");
		}

		public void SetUnManagedPtr (IntPtr ptr)
		{
			Frame_Unmanaged_Ptr = ptr;

			// Same count-then-fill pattern as the playlist, here producing one stSchedule per
			// frame schedule, each of which recurses into its playlist and content.
			int no_frame_schedule = Interop.MICommonApis.mi_common_xml_get_frame_schedules_size (Frame_Unmanaged_Ptr);
			Log.Info (MICommonDef.LogTag, "channel_frame_size : " + no_frame_schedule);
			IntPtr[] ptrPtr = new IntPtr[no_frame_schedule];
			Interop.MICommonApis.mi_common_xml_get_frame_schedules (Frame_Unmanaged_Ptr, ptrPtr);
			for (int i = 0; i < no_frame_schedule; i++) {
				Log.Info (MICommonDef.LogTag, "IntPtr : " + ptrPtr [i].ToString());
				stSchedule temp = new stSchedule ();
				temp.SetUnManagedPtr (ptrPtr [i]);
				frame_schedule.Add (temp);
			}
		}
	}

	public class stChannel
	{
		public IntPtr Channel_Unmanaged_Ptr;
		public int channel_no;
		public string channel_name;
		public List<stFrame> frame = new List<stFrame>();

		public stChannel()
		{
			Log.Info (MICommonDef.LogTag, "Channel : ");
		}

		public void SetUnManagedPtr (IntPtr ptr)
		{
			Channel_Unmanaged_Ptr = ptr;

			// Frames are walked first, and the channel number and name are read only after every
			// frame subtree has been built.
			int no_frame = Interop.MICommonApis.mi_common_xml_get_channel_frame_size (Channel_Unmanaged_Ptr);
			Log.Info (MICommonDef.LogTag, "channel_frame_size : " + no_frame);
			IntPtr[] ptrPtr = new IntPtr[no_frame];
			Interop.MICommonApis.mi_common_xml_get_channel_frames (Channel_Unmanaged_Ptr, ptrPtr);
			for (int i = 0; i < no_frame; i++) {
				Log.Info (MICommonDef.LogTag, "IntPtr : " + ptrPtr [i].ToString());
				stFrame temp = new stFrame ();
				temp.SetUnManagedPtr (ptrPtr [i]);
				frame.Add (temp);
			}


			channel_no = Interop.MICommonApis.mi_common_xml_get_channel_no (Channel_Unmanaged_Ptr);

			// The name comes back through a buffer of capacity 256 and is copied into a string.
			StringBuilder channelName = new StringBuilder ("", 256);
			Interop.MICommonApis.mi_common_xml_get_channel_name (Channel_Unmanaged_Ptr, channelName);
			channel_name = channelName.ToString();
		}
	}

	public class stProgram
	{
		/// <summary>
		/// Starts as IntPtr.Zero, so the finalizer frees nothing for a program that never received
		/// a pointer.
		/// </summary>
		public IntPtr Program_Unmanaged_Ptr = IntPtr.Zero;
		public List<stChannel> channel = new List<stChannel>();

		public stProgram()
		{
			Log.Info (MICommonDef.LogTag, "Program : ");
		}

		~stProgram()
		{
			// One delete on the program pointer is the only release in this tree.
			if (Program_Unmanaged_Ptr != IntPtr.Zero)
			{
				Interop.MICommonApis.mi_common_delete_program_object_memory (Program_Unmanaged_Ptr);
			}
		}

		/// <summary>
		/// The recursion below reads every channel, frame, schedule, playlist and content at once,
		/// so the whole tree is built during this call.
		/// </summary>
		public void SetUnManagedPtr (IntPtr ptr)
		{
			Program_Unmanaged_Ptr = ptr;
			int no_channel = Interop.MICommonApis.mi_common_xml_get_program_channel_size (Program_Unmanaged_Ptr);
			Log.Info (MICommonDef.LogTag, "program_channel_size : " + no_channel);
			IntPtr[] ptrPtr = new IntPtr[no_channel];
			Interop.MICommonApis.mi_common_xml_get_program_channels (Program_Unmanaged_Ptr, ptrPtr);
			for (int i = 0; i < no_channel; i++) {
				Log.Info (MICommonDef.LogTag, "IntPtr : " + ptrPtr [i].ToString());
				stChannel temp = new stChannel ();
				temp.SetUnManagedPtr (ptrPtr [i]);
				channel.Add (temp);
			}
		}
	}

}
