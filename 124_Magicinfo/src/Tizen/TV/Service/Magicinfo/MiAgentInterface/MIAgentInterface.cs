namespace Tizen.TV.Service.Magicinfo.MiAgentInterface
{
	using System;
	using System.Collections.Generic;
    using Tizen.TV.Service.Magicinfo.MiCommonApi;
    public class  MIAGENTINTERFACE
    {
		public MIAGENTINTERFACE()
		{
		}
		~MIAGENTINTERFACE()
		{
		}
		/// <summary>  
			/// Playing the contents added in play mode with Single file mode.
			/// </summary>  
			/// <param name="nMode"></param>
			public static void PlayLastMode(int nMode) {
            Interop.MIAgentInterface.mi_agent_interface_play_last_mode(nMode);
        }

		/// <summary>  
			/// Start Play mode with Direct-Play role
			/// </summary>  
			/// <param name="listFileContent"></param>
			public static void StartDirectPlay(ref List<FileContent> listFileContent) {

            // The native list is created here and deleted after the play call, so it only lives
            // for this method.
            IntPtr clsObjectArray = Interop.MIAgentInterface.mi_agent_interface_create_file_content_object();

            // Files are added in list order; an empty list still starts direct play with an empty
            // object.
            foreach (FileContent data in listFileContent)
            {
                 Interop.MIAgentInterface.mi_agent_interface_add_file_object(clsObjectArray, data.strcontent, data.strfilename, data.strFilePath, data.strduration, data.DurationOfFile);
            }

            Interop.MIAgentInterface.mi_agent_interface_start_direct_play(clsObjectArray);
            Interop.MIAgentInterface.mi_agent_interface_delete_file_content_object(clsObjectArray);

        }

		/// <summary>  
			/// Start Play mode with Internal-Play role
			/// </summary>
			public static void StartInternalPlay() {

            Interop.MIAgentInterface.mi_agent_interface_start_internal_play();
        }

		/// <summary>  
			/// Start play mode with Local-Play-Mode role
			/// </summary>  
			/// <param name="eMode"></param>
			public static void StartLocalPlay(eLocalModePath eMode) {
            // The enum is passed as its integer value, so its members must match the native mode
            // numbers.
            Interop.MIAgentInterface.mi_agent_interface_start_local_play((int)eMode);
        }

		/// <summary>  
			///  Start play mode with Network-Play-mode role
			/// </summary>  
			public static void StartNetworkPlay() {
            Interop.MIAgentInterface.mi_agent_interface_start_network_play();
        }

		/// <summary>  
			///  Start USB-Play in play mode with UsbPlay-Role role
			/// </summary>  
			public static void StartUSBPlay() {
            Interop.MIAgentInterface.mi_agent_interface_start_usb_play();
        }
    }
}
