using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using Tizen.TV.Security.Privilege;
using Tizen;

namespace Tizen.TV.Network.Speaker
{
    /// <summary>
    /// AcmApi class provides methods to connect, disconnect, and used to provide networkspeaker functionality
    /// </summary>
    /// <since_tizen> 3 </since_tizen>
    public class AcmApi
    {
        /// <summary>
        /// Size of a speaker mac address.
        /// </summary>
        public const int SpeakerMacSize = 6;
        /// <summary>
        /// Maximum size of a speaker name.
        /// </summary>
        public const int MaxSpeakerNameSize = 65;
        /// <summary>
        /// Maximum size of a speaker type.
        /// </summary>
        public const int MaxSpeakerTypeSize = 23;
        /// <summary>
        /// Maximum size of a speaker model name.
        /// </summary>
        public const int MaxSpeakerModelNameSize = 33;
        /// <summary>
        /// Maximum size of a speaker icon path.
        /// </summary>
        public const int MaxSpeakerIconPathSize = 73;
        /// <summary>
        /// Maximum size of a speaker list name.
        /// </summary>
        public const int MaxSpeakerListNameSize = 128;
        /// <summary>
        /// Maximum number of speakers in a group.
        /// </summary>
        public const int MaxSpeakerCountInGroup = 5;

        /// <summary>
        /// NetSpkInfo network speaker information structure.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
        [Description("@So : libacm-interface-api.so@Function : get_size_of_spk_info_s")]
        public unsafe struct NetSpkInfo
        {
            /// <summary>
            /// MacAddress.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public fixed byte m_strMac[SpeakerMacSize];
            /// <summary>
            /// p2p mac.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public fixed byte m_strP2pMac[SpeakerMacSize];
            /// <summary>
            /// Speaker name.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxSpeakerNameSize)]
            public string m_strName;
            /// <summary>
            /// speaker modelName.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxSpeakerModelNameSize)]
            public String m_strModelName;
            /// <summary>
            /// Speaker IconPath.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxSpeakerIconPathSize)]
            public String m_strIconPath;
        }
        /// <summary>
        /// NetSpkListInfo network speaker list information structure.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
        [Description("@So : libacm-interface-api.so@Function : get_size_of_spk_list_info_s")]
        public struct NetSpkListInfo
        {
            /// <summary>
            /// List id.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public int m_nID;
            /// <summary>
            /// List selected status.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public int m_nSelected;
            /// <summary>
            /// List updated status.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public int m_nUpdate;
            /// <summary>
            /// List name.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxSpeakerListNameSize)]
            public string m_strListName;
            /// <summary>
            /// type.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public int m_nType;
            /// <summary>
            /// speaker Type.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxSpeakerTypeSize)]
            public String m_strSpeakerType;
            /// <summary>
            /// Number of speakers present in the List.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public int m_nSpeakerCount;
            /// <summary>
            /// SpeakerList with 5fixed size array.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxSpeakerCountInGroup)]
            public NetSpkInfo[] m_SpeakerList;
        }

        /// <summary>
        /// Byte-exact view of one native list node; offsets follow the packed layout: three ints (0
        /// to 11), a 128-byte name (12 to 139), an int at 140, a 23-byte type (144 to 166), then
        /// the count at 167.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 1066)]
        [Description("@So : libacm-interface-api.so@Function : get_size_of_spk_list_info_s")]
        private unsafe struct internal_NetSpkListInfo
        {
            /// <summary>
            /// List id.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            [FieldOffset(0)]
            public int m_nID;
            /// <summary>
            /// List selected status.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            [FieldOffset(4)]
            public int m_nSelected;
            /// <summary>
            /// List updated status.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            [FieldOffset(8)]
            public int m_nUpdate;
            /// <summary>
            /// List name.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            [FieldOffset(12)]
            public fixed byte m_strListName[MaxSpeakerListNameSize];
            /// <summary>
            /// type.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            [FieldOffset(140)]
            public int m_nType;
            /// <summary>
            /// speaker Type.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            [FieldOffset(144)]
            public fixed byte m_strSpeakerType[MaxSpeakerTypeSize];
            /// <summary>
            /// Number of speakers present in the List.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            [FieldOffset(167)]
            public int m_nSpeakerCount;
            /// <summary>
            /// SpeakerList with 5fixed size array.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            [FieldOffset(171)]
            public fixed byte m_SpeakerList[915];
        }
        /// <summary>
        /// Passed to every Cynara check as the client session.
        /// </summary>
        private static string clientSession = "";
        /// <summary>
        /// Privilege name for permission.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        private static string privilege = "http://tizen.org/privilege/internal/default/platform";
        /// <summary>
        /// Filled once by InitialiseCynaraCheck and reused for every later check in this process.
        /// </summary>
        private static string smackLabel;
        private static string uid;
        private static bool cynaraInitialised = false;
        /// <summary>
        /// Only native events with this code are turned into MultiroomChanged notifications; all
        /// others are dropped.
        /// </summary>
        private const int NAMSERVICE_MULTIROOM_STATE = 33685543;

        /// <since_tizen> 3 </since_tizen>
        private static void InitialiseCynaraCheck()
        {
            try
            {
                // A non-zero result means Cynara could not be set up, so no access check is
                // possible and the call is refused.
                if(Tizen.TV.Security.Privilege.Cynara.CynaraInitialize(false) != 0)
                {
                    throw new UnauthorizedAccessException("Unable to Check Access, Try later");
                }
                // The process's own security label identifies the caller to Cynara.
                try { smackLabel = File.ReadAllText("/proc/self/attr/current"); }
                catch (IOException) { smackLabel = ""; } // a host without a security module has no label: the check runs unlabelled
                uid = Tizen.TV.Security.Privilege.Cynara.GetUid();
                // Set last, so a failure in any earlier step leaves the flag false and the next
                // call retries the whole setup.
                cynaraInitialised = true;
            }
            catch (ObjectDisposedException ex)
            {
                Console.WriteLine("Acm API: cynara INIT failed");
                throw ex;
            }
        }
        /// <summary>
        /// Every public entry point calls this first; it throws unless Cynara grants the platform
        /// privilege to this process.
        /// </summary>
        private static void CheckSecurityAccess()
        {
            try
            {
                if(!cynaraInitialised)
                {
                    InitialiseCynaraCheck();
                }
                // The check runs on every call; only the Cynara setup is cached.
                int response = Tizen.TV.Security.Privilege.Cynara.CynaraCheck(smackLabel, clientSession, uid, privilege);
                // Only a response of 2 counts as access granted; any other value throws
                // MethodAccessException carrying the privilege name.
                if(response == 2)
                {
                    Console.WriteLine("Acm API: Access Accept");
                }
                else
                {
                    throw new MethodAccessException("http://tizen.org/privilege/internal/default/platform");
                }
            }
            catch(ObjectDisposedException ex)
            {
                Console.WriteLine("Acm API: Access Denied");
                throw ex;
            }
        }
        /// <summary>
        /// Returns the native setting mode unchanged, after the privilege check.
        /// </summary>
        public static int GetNetSpkSystemMode()
        {
            int nResult;
            try
            {
                CheckSecurityAccess();
            }
            catch(ObjectDisposedException ex)
            {
                throw ex;
            }
            nResult = -1;
            nResult = Interop.AcmApi.GetNetSpkSettingMode();
            return nResult;
        }
        /// <summary>
        /// gets the last connected soundbar.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public static int GetLastConnectSatIdx()
        {
            int nResult;
            try
            {
                CheckSecurityAccess();
            }
            catch(ObjectDisposedException ex)
            {
                throw ex;
            }
            nResult = -1;
            Log.Info(LogTag, "GetLastConnectSatIdx");
            nResult = Interop.AcmApi.GetLastConnectSatIdx();
            Log.Info(LogTag, $"22 event {nResult}");
            return nResult;
        }
        /// <summary>
        /// Returns the native multi-room link UI mode unchanged, after the privilege check.
        /// </summary>
        public static int GetMultiroomLinkUiMode()
        {
            int nResult;
            try
            {
                CheckSecurityAccess();
            }
            catch(ObjectDisposedException ex)
            {
                throw ex;
            }
            nResult = -1;
            nResult = Interop.AcmApi.GetMultiroomLinkUIMode();
            return nResult;
        }
        /// <summary>
        /// Passes the mode straight to the native layer and returns its result unchanged.
        /// </summary>
        public static int SetMultiroomLinkUiMode(int multiroomUiMode)
        {
            int nResult;
            try
            {
                CheckSecurityAccess();
            }
            catch(ObjectDisposedException ex)
            {
                throw ex;
            }
            nResult = -1;
            nResult = Interop.AcmApi.SetMultiroomLinkUIMode(multiroomUiMode);
            return nResult;
        }
       /// <summary>
        /// Checks for network speaker switch status.
        /// </summary>
        /// <returns>true if switch is enabled and false if switch us disabled</returns>
        /// <since_tizen> 3 </since_tizen>
        public static bool FlagEnableNetworkSpeaker()
        {
            Log.Info(LogTag, "FlagEnableNetworkSpeaker start");
            bool isResult;
            try
            {
                CheckSecurityAccess();
            }
            catch(ObjectDisposedException ex)
            {
                throw ex;
            }

            isResult = Interop.AcmApi.FlagEnableNetworkSpeaker();
            return isResult;
        }
       /// <summary>
        /// gets the status of multirooom link.
        /// </summary>
        /// <returns>true if its high or false if its low.</returns>
        /// <since_tizen> 3 </since_tizen>
        public static bool CanEnterMultiroomLinkSettings()
        {
            bool isResult;
            try
            {
                CheckSecurityAccess();
            }
            catch(ObjectDisposedException ex)
            {
                throw ex;
            }
            isResult = Interop.AcmApi.CanEnterMultiroomLinkSettings();
            return isResult;
        }
        /// <summary>
        /// gets the status of soundbar
        /// </summary>
        /// <returns>true if connected else false.</returns>
        /// <since_tizen> 3 </since_tizen>
        public static bool CanSelectMultiroomLink()
        {
            bool isResult;
            try
            {
                CheckSecurityAccess();
            }
            catch(ObjectDisposedException ex)
            {
                throw ex;
            }
            isResult = Interop.AcmApi.CanSelectMultiroomLink();
            return isResult;
        }
       /// <summary>
        /// Checks whether high bandwidth or low bandwidth suppported and selects selectSoundbar
        /// </summary>
        /// <returns>true if bandwidth is high</returns>
        /// <since_tizen> 3 </since_tizen>
        public static bool PreSelectMultiroomlink()
        {
            bool isResult;
            try
            {
                CheckSecurityAccess();
            }
            catch(ObjectDisposedException ex)
            {
                throw ex;
            }
            isResult = Interop.AcmApi.PreSelectMultiroomlink();
            return isResult;
        }
       /// <summary>
        /// Checks ofWifi,wifi network is reachable state
        /// </summary>
        /// <returns>true if network is in reachable state</returns>
        /// <since_tizen> 3 </since_tizen>
        public static bool CanCancelMultiroomLink()
        {
            bool isResult;
            try
            {
                CheckSecurityAccess();
            }
            catch(ObjectDisposedException ex)
            {
                throw ex;
            }
            isResult = Interop.AcmApi.CanCancelMultiroomLink();
            return isResult;
        }
       /// <summary>
        /// Checks for reachable state of WiFi network and handling termination of registered sound bar
        /// </summary>
        /// <returns>0 if NGU_ERROR_NONE,else NGU_ERROR</returns>
        /// <since_tizen> 3 </since_tizen>
        public static int DisableSurround()
        {
            Log.Info(LogTag, "DisableSurround start");
            int nResult;
            try
            {
                CheckSecurityAccess();
            }
            catch(ObjectDisposedException ex)
            {
                throw ex;
            }
            nResult = Interop.AcmApi.DisableSurround();
            return nResult;
        }
        /// <summary>
        /// gets the list of soundbar across different locations.
        /// </summary>
        /// <returns>the list of soundbar speakers and their info.</returns>
        /// <since_tizen> 3 </since_tizen>
        public static NetSpkListInfo[] GetNetSpkListInfo(out int listCount)
        {
            Log.Info(LogTag, "GetNetSpkListInfo start 1008");
            int nNodeSizeOfNetSpkList;
            IntPtr pListInfo;
            NetSpkListInfo[] returnListInfo;
            internal_NetSpkListInfo[] mNetSpkListInfo;

            try
            {
                CheckSecurityAccess();
            }
            catch(ObjectDisposedException ex)
            {
                throw ex;
            }
            listCount = -1;
            // Room for 50 nodes is reserved, more than the 20 nodes accepted below, so the native
            // call has spare room to write into.
            nNodeSizeOfNetSpkList = Marshal.SizeOf(typeof(internal_NetSpkListInfo)) * 50;
            pListInfo = Marshal.AllocHGlobal(nNodeSizeOfNetSpkList);
            Log.Info(LogTag, "malloc 50 size of node");

            /* Query the list to NGU */
            listCount = Interop.AcmApi.GetNetSpkListInfoArray(pListInfo);

            // A count below 1 or above 20 is treated as no data: the buffer is freed and one
            // all-zero entry with empty strings is returned, with no speaker array.
            if (listCount < 1 || listCount > 20)
            {
                Marshal.FreeHGlobal(pListInfo);
                returnListInfo = new NetSpkListInfo[1];
                returnListInfo[0].m_nID = 0;
                returnListInfo[0].m_nSelected = 0;
                returnListInfo[0].m_nUpdate = 0;
                returnListInfo[0].m_strListName = "";
                returnListInfo[0].m_nType = 0;
                returnListInfo[0].m_strSpeakerType = "";
                returnListInfo[0].m_nSpeakerCount = 0;
                return returnListInfo;
            }

            // Native nodes are read one by one at a stride of the managed node size.
            mNetSpkListInfo = new internal_NetSpkListInfo[listCount];

            /* Change to C# structure from C structure */
            /* copy multiple structs into array */
            for (int i = 0; i < listCount; i++)
            {
                IntPtr pAddrNow = new IntPtr(pListInfo.ToInt64() + Marshal.SizeOf(typeof(internal_NetSpkListInfo)) * i);
                mNetSpkListInfo[i] = (internal_NetSpkListInfo)Marshal.PtrToStructure(pAddrNow, typeof(internal_NetSpkListInfo));
            }

            // Every node has been copied out by this point, so the native buffer can be released
            // before the strings are decoded.
            Marshal.FreeHGlobal(pListInfo);

            returnListInfo = new NetSpkListInfo[listCount];

            /* copy nested structs into array */
            int structSize = Marshal.SizeOf(typeof(NetSpkInfo));
            for (int i = 0; i < listCount; i++)
            {
                byte[] buffer = new byte[MaxSpeakerNameSize];
                unsafe
                {
                    fixed (byte* ptr = mNetSpkListInfo[i].m_strListName)
                    {
                        for (int k = 0; k < MaxSpeakerNameSize; k++)
                        {
                            buffer[k] = *(ptr + k);
                        }
                    }
                }

                StreamReader strListname = new StreamReader(new MemoryStream(buffer));
                // Bytes are decoded with StreamReader's default encoding, and embedded NULs are
                // removed rather than used as a terminator.
                returnListInfo[i].m_strListName = strListname.ReadToEnd().Replace("\0", "");


                buffer = new byte[MaxSpeakerTypeSize];
                unsafe
                {
                    fixed (byte* ptr = mNetSpkListInfo[i].m_strSpeakerType)
                    {
                        for (int k = 0; k < MaxSpeakerTypeSize; k++)
                        {
                            buffer[k] = *(ptr + k);
                        }
                    }
                }

                StreamReader strSpeakerType = new StreamReader(new MemoryStream(buffer));
                returnListInfo[i].m_strSpeakerType = strSpeakerType.ReadToEnd().Replace("\0", "");

                returnListInfo[i].m_nID = mNetSpkListInfo[i].m_nID;
                returnListInfo[i].m_nSelected = mNetSpkListInfo[i].m_nSelected;
                returnListInfo[i].m_nUpdate = mNetSpkListInfo[i].m_nUpdate;
                returnListInfo[i].m_nType = mNetSpkListInfo[i].m_nType;
                returnListInfo[i].m_nSpeakerCount = mNetSpkListInfo[i].m_nSpeakerCount;
                // The array is sized by the native speaker count, not by MaxSpeakerCountInGroup.
                returnListInfo[i].m_SpeakerList = new NetSpkInfo[returnListInfo[i].m_nSpeakerCount];

                unsafe
                {
                    fixed (byte* pSpeakerList = mNetSpkListInfo[i].m_SpeakerList)
                    {

                        for (int j = 0; j < returnListInfo[i].m_nSpeakerCount; j++)
                        {
                            // Each speaker record starts at j * 183; the MAC takes bytes 0 to 5
                            // and the P2P MAC takes bytes 6 to 11.
                            fixed (byte* pM_strMac = returnListInfo[i].m_SpeakerList[j].m_strMac)
                            {
                                for (int k = 0; k < SpeakerMacSize; k++)
                                {
                                    pM_strMac[k] = pSpeakerList[j * structSize + k];
                                }
                            }

                            fixed (byte* pM_strP2pMac = returnListInfo[i].m_SpeakerList[j].m_strP2pMac)
                            {
                                for (int k = 0; k < SpeakerMacSize; k++)
                                {
                                    pM_strP2pMac[k] = pSpeakerList[j * structSize + SpeakerMacSize + k];
                                }
                            }

                            buffer = new byte[MaxSpeakerNameSize];
                            for (int k = 0; k < MaxSpeakerNameSize; k++)
                            {
                                // The name starts at offset 12, the two MACs of 6 bytes each.
                                buffer[k] = pSpeakerList[j * structSize + SpeakerMacSize + SpeakerMacSize + k];
                            }

                            StreamReader strM_strName = new StreamReader(new MemoryStream(buffer));
                            returnListInfo[i].m_SpeakerList[j].m_strName = strM_strName.ReadToEnd().Replace("\0", "");

                            buffer = new byte[MaxSpeakerModelNameSize];
                            for (int k = 0; k < MaxSpeakerModelNameSize; k++)
                            {
                                // The model name starts at offset 77, which is 12 + 65.
                                buffer[k] = pSpeakerList[j * structSize + SpeakerMacSize + SpeakerMacSize + MaxSpeakerNameSize + k];
                            }

                            StreamReader strM_strModelName = new StreamReader(new MemoryStream(buffer));
                            returnListInfo[i].m_SpeakerList[j].m_strModelName = strM_strModelName.ReadToEnd().Replace("\0", "");

                            buffer = new byte[MaxSpeakerIconPathSize];
                            for (int k = 0; k < MaxSpeakerIconPathSize; k++)
                            {
                                // The icon path starts at offset 110, which is 77 + 33.
                                buffer[k] = pSpeakerList[j * structSize + SpeakerMacSize + SpeakerMacSize + MaxSpeakerNameSize + MaxSpeakerModelNameSize + k];
                            }

                            StreamReader strM_strIconPath = new StreamReader(new MemoryStream(buffer));
                            returnListInfo[i].m_SpeakerList[j].m_strIconPath = strM_strIconPath.ReadToEnd().Replace("\0", "");
                            Console.WriteLine(returnListInfo[i].m_SpeakerList[j].m_strName + "::" + returnListInfo[i].m_SpeakerList[j].m_strModelName + "::" + returnListInfo[i].m_SpeakerList[j].m_strIconPath);
                        }
                    }
                }
                Console.Write(returnListInfo[i].m_strListName + ":" + returnListInfo[i].m_strSpeakerType + ":");
                Console.Write(": {0}, {1}, {2}, {3},\n", returnListInfo[i].m_nID, returnListInfo[i].m_nSelected, returnListInfo[i].m_nType,
                returnListInfo[i].m_nSpeakerCount);
            }
            Log.Info(LogTag, "GetNetSpkListInfo end");
            return returnListInfo;
        }

        /// <summary>
        /// Gets the connection type either wifi or p2p by the soundbar id.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public static int GetSpksConnectionTypeByID(int multiroomId)
        {
            int nResult;
            try
            {
                CheckSecurityAccess();
            }
            catch(ObjectDisposedException ex)
            {
                throw ex;
            }
            nResult = Interop.AcmApi.GetSpksConnectionTypeByID(multiroomId);
            return nResult;
        }

        /// <summary>
        /// Starts connection with the soundbar specified by id
        /// </summary>
        /// <param name="speakerListItemID">soundbar id</param>
        /// <param name="pushDirect">this will disable soundbar loading screen if its true</param>
        /// <param name="showLoading">shows loading screen if it is true,else it will not show loading screen</param>
        /// <returns>ble to connect to soundbar</returns>
        /// <since_tizen> 3 </since_tizen>
        public static int StartNetworkSpeakerByID(int speakerListItemID, bool pushDirect, bool showLoading)
        {
            int nResult;
            try
            {
                CheckSecurityAccess();
            }
            catch(ObjectDisposedException ex)
            {
                throw ex;
            }
            nResult = Interop.AcmApi.StartNetworkSpeakerByID(speakerListItemID, pushDirect, showLoading);
            return nResult;
        }

        /// <summary>
        /// gets the list of active soundbar whos count is set on the list.
        /// </summary>
        /// <param name="speakerList">list of speakers.</param>
        /// <param name="number">count of soundbar.</param>
        /// <since_tizen> 3 </since_tizen>
        private static int GetNetSpkListInfoArrayOnly(ref NetSpkListInfo[] speakerList, out int number)
        {
            int nResult = -1;
            byte[] buffContainer = new byte[2000];

            /* Query the ACM interface */
            nResult = Interop.AcmApi.GetNetSpkListInfoArrayOnly(ref buffContainer, out number);

            /* Check the result */
            if (nResult == -1)
            {
                throw new InvalidOperationException("Normal operation failed");
            }

            for (int i = 0; i < nResult; i++)
            {
                // Each entry reads the same first 12 bytes of the buffer: ID, selected and update
                // flags at offsets 0, 4 and 8.
                speakerList[i].m_nID = BitConverter.ToInt32(buffContainer, 0);
                speakerList[i].m_nSelected = BitConverter.ToInt32(buffContainer, 4);
                speakerList[i].m_nUpdate = BitConverter.ToInt32(buffContainer, 8);
                Console.WriteLine();
            }
            return nResult;
        }

        /// <summary>
        /// Copies count bytes after checking both ranges, so it throws rather than reading or
        /// writing past either array.
        /// </summary>
        private static unsafe void ByteArrayCopy(byte[] source, int sourceOffset,byte[] target, int targetOffset,int count)
        {
            if (source == null || target == null)
            {
                throw new Exception("ArgumentException: null");
            }

            if (sourceOffset < 0 || targetOffset < 0 || count < 0)
            {
                throw new Exception("ArgumentException < 0");
            }

            if (source.Length - sourceOffset < count ||
                target.Length - targetOffset < count)
            {
                throw new Exception("ArgumentException");
            }
            fixed (byte* pSource = source, pTarget = target)
            {
                byte* ps = pSource + sourceOffset;
                byte* pt = pTarget + targetOffset;
                for (int i = 0; i < count; ++i)
                {
                    *pt = *ps;
                    pt++;
                    ps++;
                }
            }
        }

        /// <summary>
        /// Only the starting offsets and the count are checked; no bounds are checked, so the
        /// caller must supply valid buffers.
        /// </summary>
        private static unsafe void ByteArrayPointerCopy(byte* source,int sourceOffset,byte* target,int targetOffset,int count)
        {
            if (source == null || target == null)
            {
                throw new Exception("ArgumentException: null");
            }

            if (sourceOffset < 0 || targetOffset < 0 || count < 0)
            {
                throw new Exception("ArgumentException: < 0");
            }
            byte* ps = source + sourceOffset;
            byte* pt = target + targetOffset;

            for (int i = 0; i < count; ++i)
            {
                if (ps == null || pt == null)
                {
                    throw new Exception("ArgumentException: null");
                }
                *pt = *ps;
                pt++;
                ps++;
            }
        }

        /// <summary>
        /// Declare event type
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public static event EventHandler<MultiroomChangeEvent> MultiroomChanged
        {
            add
            {
                // The native callback is subscribed only for the first handler, so the native side
                // holds one subscription however many handlers are added.
                if (null == MultiroomChangeEventHandlers)
                {
                    RegisterMultiroomChangeEvent();
                }
                MultiroomChangeEventHandlers += value;
            }
            remove
            {
                MultiroomChangeEventHandlers -= value;
                // The native subscription is dropped once the last handler is removed.
                if (null == MultiroomChangeEventHandlers)
                {
                        UnregisterMultiroomChangeEvent();
                }
            }
        }

        private static event EventHandler<MultiroomChangeEvent> MultiroomChangeEventHandlers;
        private static string LogTag= "Tizen.TV.Network.Speaker";
        /// <summary>
        /// The delegate is kept in a static field so that it is not garbage-collected while native
        /// code still holds a pointer to it.
        /// </summary>
        private static Interop.AcmApi.NamServiceCallback MultiroomChangeEventCallback;

        private static void RegisterMultiroomChangeEvent()
        {
            Log.Info(LogTag, "register event");
            MultiroomChangeEventCallback = (int nEvent, IntPtr pData, int nDataLen) =>
            {
                Log.Info(LogTag, $"11 event {nEvent}");
                if (nEvent != NAMSERVICE_MULTIROOM_STATE)
                {
                    return;
                }
                Log.Info(LogTag, $"22 event {nEvent}");
                MultiroomChangeEvent multi_event = new MultiroomChangeEvent();
                // The change type is taken from the length argument; pData is never read.
                multi_event.MultiroomChangeType = (uint)nDataLen;
                Log.Info(LogTag, $"Index none PtrToStructure {multi_event.MultiroomChangeType}");
                // The event is raised with a null sender because the event is static.
                MultiroomChangeEventHandlers?.Invoke(null, multi_event);
            };
            Log.Error(LogTag, "register event to NAM");
            // Native subscriptions are keyed by the subscriber name, so unsubscribing must use the
            // same name.
            Interop.AcmApi.SubscribeNamServiceCallback("FTS", MultiroomChangeEventCallback);
        }
        private static void UnregisterMultiroomChangeEvent()
        {
            // Unlike registration, removing the last handler requires the privilege check and
            // throws if it fails.
            CheckSecurityAccess();
            Log.Info(LogTag, "unregister event");
            Interop.AcmApi.UnsubscribeNamServiceCallback("FTS");
        }

        /// <summary>
        /// Invokes StartingNetworkSpeakerById command from FTV to Soundbar app with VSID
        /// </summary>
        /// <returns>0 if Normal and 1 if abnormal</returns>
        /// <since_tizen> 5 </since_tizen>
        public static int Multiscreen_StartNetworkSpeakerByID(string vsid, int speakerListItemID, bool pushDirect, bool showLoading)
        {
            int NGUResult;
            try
            {
                CheckSecurityAccess();
            }
            catch(ObjectDisposedException ex)
            {
                throw ex;
            }

            Log.Info(LogTag, "Multiscreen_StartNetworkSpeakerByID");
            NGUResult = Interop.AcmApi.Multiscreen_StartNetworkSpeakerByID(vsid, speakerListItemID, pushDirect, showLoading);
            return NGUResult;
        }
    }
}
