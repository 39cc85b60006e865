namespace Tizen.TV.Service.Magicinfo.EpCommonApi
{
    using System;
	using System.Collections.Generic;
	using System.Text;
    public class EPCommonDef
    {
        public EPCommonDef()
        {
        }
        public static string LogTag = "ep-common-api-cs";

    }
    /// <summary>
    /// Static wrappers over native player settings; string results come back through fixed-size
    /// buffers.
    /// </summary>
    public class ep_setting
    {
        public ep_setting()
        {
        }
        ~ep_setting()
        {
        }
        /// <summary>  
        /// Get the file path of the currently playing network schedule
        /// </summary>  
        /// <returns> current playing file path</returns> 
        public static string GetRunningNetworkSchedule()
        {
            StringBuilder strFileName;
            strFileName = new StringBuilder("", 256);
            // The native call reports no result, so a failed call returns whatever the buffer
            // holds.
            Interop.EPCommonApis.ep_setting_get_running_network_schedule(strFileName);
            return strFileName.ToString();
        }
        /// <summary>  
        /// Get the default content
        /// </summary>  
        /// <param name="strPath">the file or directory path of default content</param>
        /// <returns> result of the native call</returns> 
        public static bool GetDefaultContent(ref string strPath)
        {
            StringBuilder path;
            // The path is limited to the 256-character buffer capacity.
            path = new StringBuilder("", 256);
            // strPath is assigned even when the call returns false.
            bool returnValue = Interop.EPCommonApis.ep_setting_get_default_content(path);
            strPath = path.ToString();
            return returnValue;
        }
        /// <summary>  
        ///  Get the default storage path
        /// </summary>  
        /// <returns> the default storage path</returns> 
        public static string GetDefaultStoragePath()
        {
            StringBuilder path;
            path = new StringBuilder("", 256);
            Interop.EPCommonApis.ep_setting_get_default_storage_path(path);
            return path.ToString();
        }
        /// <summary>  
        /// Set the default content
        /// </summary>  
        /// <param name="strPath">the file or directory path of default content</param>
        public static void SetDefaultContent(string strPath)
        {
            Interop.EPCommonApis.ep_setting_set_default_content(strPath);
        }
        /// <summary>  
        /// Get the last local channel numbers by media
        /// </summary>  
        /// <param name="channelMap"> map of media to channel number</param>
        /// <returns> true if success,
        /// false if failed</returns> 
        public static bool GetLastLocalChannelNo(ref Dictionary<string, int> channelMap)
        {
            // A negative size means failure; zero yields true with nothing added.
            int channelMapSize = Interop.EPCommonApis.ep_setting_get_last_local_channel_no_size();

            if (channelMapSize < 0)
                return false;

            // Entries are indexed from 1 to the size inclusive, as the native entry call expects.
            for (int i = 1; i <= channelMapSize; ++i)
            {
                StringBuilder strMedia;
                // Each media name gets its own 1024-character buffer so no text carries over from
                // the previous entry.
                strMedia = new StringBuilder("", 1024);

                int channelIndex = 0;

                int returnValue = Interop.EPCommonApis.ep_setting_get_last_local_channel_no_entry(strMedia, ref channelIndex, i);

                // Stops at the first failing entry; entries added before it stay in the map.
                if (returnValue != (int)sec_setting_error_e.SEC_SETTING_ERROR_NONE)
                    return false;

                // Dictionary.Add throws if two entries share a media name, and also if the map
                // already held that key.
                channelMap.Add(strMedia.ToString(), channelIndex);
            }

            return true;
        }
        /// <summary>  
        /// Get the count of channels that loaded current program.
        /// </summary>  
        /// <param name="channelCount"> the count of channels that loaded current program.</param>
        /// <returns> true if success,
        /// false if failed</returns> 
        public static bool GetChannelCount(ref int channelCount)
        {
          bool returnValue = Interop.EPCommonApis.ep_setting_get_channel_count(ref channelCount);
          return returnValue;
        }
        /// <summary>  
        /// Get the last network channel number
        /// </summary> 
        /// <param name="channelNo"> Last network channel no</param>
        /// <returns> true if success,
        /// false if failed</returns> 
        public static bool GetLastNetworkChannelNo(ref int channelNo)
        {
            bool returnValue = Interop.EPCommonApis.ep_setting_get_last_network_channel_no(ref channelNo);
            return returnValue;
        }
    }        
    /// <summary>
    /// Holds a pointer into the parser's document and frees nothing, so it is only meaningful while
    /// its EPDomParser is alive.
    /// </summary>
    public class EPXmlElement
    {
        public IntPtr EPXmlElement_Unmanaged_Ptr;
        public EPXmlElement()
        {
        }
        ~EPXmlElement()
        {
        }
    }

    /// <summary>
    /// Owns the native parser object: created in the constructor, deleted in the finalizer.
    /// </summary>
    public class EPDomParser
    {
        public IntPtr EPDomParser_Unmanaged_Ptr;
        public EPDomParser()
        {
            Log.Info(EPCommonDef.LogTag, "EPDomParser()");
            EPDomParser_Unmanaged_Ptr = Interop.EPCommonApis.ep_xmlparser_create_object();
        }
        ~EPDomParser()
        {
            Log.Info(EPCommonDef.LogTag, "~EPDomParser()");
            Interop.EPCommonApis.ep_xmlparser_delete_object(EPDomParser_Unmanaged_Ptr);
        }

        /// <summary>  
        /// Reads a XML file and makes an in-memory document
        /// </summary>  
        /// <param name="path"> XML file path</param>
        /// <returns> true if success,
        /// false if failed</returns> 
		public bool ReadXmlFromFile(string path)
        {
            bool returnValue = Interop.EPCommonApis.ep_xmlparser_read_xml_from_file(EPDomParser_Unmanaged_Ptr, path);
            return returnValue;
        }

        /// <summary>  
        /// Gets the list of element in document.
        /// </summary>  
        /// <param name="strName">name of elements</param>
        /// <param name="elementList">List of elements</param>
        /// <returns> result of the native list call</returns> 
		public int GetElementList(string strName, ref List<EPXmlElement> elementList)
        {
            // The element count sizes the array the native list call fills; the list call's own
            // result is returned as is, and the elements are added whatever it returns.
            int element_size = Interop.EPCommonApis.ep_xmlparser_get_element_size(EPDomParser_Unmanaged_Ptr, strName);
            Log.Info(EPCommonDef.LogTag, "element_size : " + element_size);
            IntPtr[] ptrPtr = new IntPtr[element_size];
            int returnValue = Interop.EPCommonApis.ep_xmlparser_get_element_list(EPDomParser_Unmanaged_Ptr, strName, ptrPtr);
            for (int i = 0; i < element_size; i++)
            {
                Log.Info(EPCommonDef.LogTag, "IntPtr : " + ptrPtr[i].ToString());
                EPXmlElement temp = new EPXmlElement();
                temp.EPXmlElement_Unmanaged_Ptr = ptrPtr[i];
                // Elements are appended, so a list passed in with items keeps them.
                elementList.Add(temp);
            }
            return returnValue;
        }


        /// <summary>  
        /// Gets the element by the name of element
        /// </summary>    
        /// <param name="element">parent element</param>
        /// <param name="name">name of element</param>
        /// <returns> element</returns> 
        public EPXmlElement GetElement(EPXmlElement element, string name)
        {
            IntPtr IntPtrElement = Interop.EPCommonApis.ep_xmlparser_get_element(EPDomParser_Unmanaged_Ptr,
                element.EPXmlElement_Unmanaged_Ptr,
                name);
            // A wrapper is returned even when the native lookup finds nothing, so callers see that
            // only in the pointer.
            EPXmlElement elementtemp = new EPXmlElement();
            elementtemp.EPXmlElement_Unmanaged_Ptr = IntPtrElement;
            return elementtemp;
        }

        /// <summary>  
        /// Gets the value of element
        /// </summary>  
        ///<param name="element">element</param>
        /// <returns> return string of element value</returns> 
        public string GetElementValue(EPXmlElement element)
        {
            StringBuilder strValue;
            // Element values longer than the 256-character buffer capacity cannot be returned in
            // full.
            strValue = new StringBuilder("", 256);
            Interop.EPCommonApis.ep_xmlparser_get_element_value(EPDomParser_Unmanaged_Ptr,
                element.EPXmlElement_Unmanaged_Ptr,
                strValue);

            return strValue.ToString();
        }

        /// <summary>  
        /// Gets the root element in document.
        /// </summary>  
        /// <returns> return the root element</returns> 
		 public EPXmlElement GetRootElement()
        {
            IntPtr IntPtrElement = Interop.EPCommonApis.ep_xmlparser_get_root_element(EPDomParser_Unmanaged_Ptr);
            EPXmlElement elementtemp = new EPXmlElement();
            elementtemp.EPXmlElement_Unmanaged_Ptr = IntPtrElement;
            return elementtemp;
        }
    }
}
