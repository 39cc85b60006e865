#pragma warning disable 1591
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    /// <summary>
    /// Raw bindings to the player bridge. The int mode arguments carry the numeric values of
    /// enMIScheduleMode or eLocalModePath.
    /// </summary>
    internal static class MIAgentInterface
    {
        [DllImport(Libraries.MIAGENTINTERFACE_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_agent_interface_play_last_mode(int nMode);

        /// <summary>
        /// Build a direct-play list with these steps: create the object, add files with
        /// mi_agent_interface_add_file_object, start it with mi_agent_interface_start_direct_play,
        /// then release it with mi_agent_interface_delete_file_content_object.
        /// </summary>
        [DllImport(Libraries.MIAGENTINTERFACE_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr mi_agent_interface_create_file_content_object();

        [DllImport(Libraries.MIAGENTINTERFACE_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_agent_interface_delete_file_content_object(IntPtr ptr);

        /// <summary>
        /// The strings have no MarshalAs attribute, so they use the default marshaling for the
        /// platform. The arguments match the fields of FileContent.
        /// </summary>
        [DllImport(Libraries.MIAGENTINTERFACE_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_agent_interface_add_file_object(IntPtr ptr, string content, string filename, string filepath, string duration, int durationoffile);

        [DllImport(Libraries.MIAGENTINTERFACE_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr mi_agent_interface_start_direct_play(IntPtr ptr);

        [DllImport(Libraries.MIAGENTINTERFACE_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_agent_interface_start_internal_play();

        /// <summary>
        /// eMode takes an eLocalModePath value.
        /// </summary>
        [DllImport(Libraries.MIAGENTINTERFACE_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_agent_interface_start_local_play(int eMode);

        [DllImport(Libraries.MIAGENTINTERFACE_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_agent_interface_start_network_play();

        [DllImport(Libraries.MIAGENTINTERFACE_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mi_agent_interface_start_usb_play();
    }
}

namespace Tizen.TV.Service.Magicinfo.MiAgentInterface
{
    /// <summary>
    /// Enumerations for schedule modes
    /// </summary>
    public enum enMIScheduleMode
    {
        /// <summary>
        /// The values are implicit ordinals, numbered from 0 and passed to native code as int.
        /// Inserting or reordering a member changes the number of every member after it. MIN and
        /// MAX are range bounds only.
        /// </summary>
        MI_SCH_MODE_MIN = 0,              // Dummy min value
        MI_SCH_MODE_NETWORK,              /* Start network scheduling from NETWORK Interface */
        MI_SCH_MODE_LOCAL,                /* Plays schedule in INTERNAL & EXTERNAL(USB) and NETWORK Folder */
        MI_SCH_MODE_INTERNAL_AUTOPLAY,    /* Plays listed scheduel from SCI request */
        MI_SCH_MODE_USB_AUTOPLAY,         /* Plays listed scheduel from SCI request */
        MI_SCH_DCM_DEPLOY_TO_INTERNAL,    /* DCM deployment to internal memory */
        MI_SCH_DCM_DEPLOY_TO_USB,         /* DCM deployment to USB */
        MI_SCH_MODE_TEMPLATE,             /* Saved template play at boot time */
        MI_SCH_MODE_BROCHURE,             /* Mode to play list of active checked schedules */
        MI_SCH_SELECT_PLAY,               /* Playing user selected content from UI */
        MI_SCH_DIRECT_PLAY,               /* API for direct playing schedule */
        MI_SCH_ONTIMER_SELECT_PLAY,       /* OnTimer Selected Content */
        MI_SCH_MODE_BROCHURE_PLAY,		  /* Brochure. from WAPI */
        MI_SCH_MODE_BROCHURE_SLIDESHOW,	  /* Slide Show in Brochure mode. from WAPI */
        MI_SCH_MULTI_CH_MODE_INTERNAL,    /* Internal Schedule Multi Channel Play */
        MI_SCH_MULTI_CH_MODE_USB,         /* USB Schedule Multi Channel Play */
        MI_SCH_MODE_MAGICINFOSLIDE_AUTOPLAY, /* AutoPlay MagicInfo Slide contents*/
        MI_SCH_MODE_MAX,                /* Dummy Max Value */
    }

    /// <summary>
    /// Enumerations for Local Play modes
    /// </summary>
    public enum eLocalModePath
    {
        /// <summary>
        /// NO_LAST_PLAY is 0. ePathInternal is 1 and ePathUSB is 2.
        /// </summary>
        NO_LAST_PLAY,
        ePathInternal,      // internal storage
        ePathUSB,           // USB (e.g. /opt/storage/usb/EXTSTOR.xxx/schedule.xml)
    }

    /// <summary>
    /// These fields feed mi_agent_interface_add_file_object one argument at a time. The struct
    /// itself is never marshaled.
    /// </summary>
    public struct FileContent
    {
        public string strFilePath;
        public string strfilename;
        public string strcontent;
        public string strduration;
        public int DurationOfFile;
    }
}
