using System;
using System.Collections.Generic;
using System.IO;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Security.CA.Interop;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Security.CA
{
    /// <summary>
    /// Provides the Operator Profile CA API's
    /// </summary>
    public class OperatorProfile
    {
        /// <summary>
        /// Logo Types
        /// </summary>
        public enum OPLogoType
        {
            /// <summary>
            /// Guide application logo
            /// </summary>
            OP_LOGO_GUIDE,
            /// <summary>
            /// Source application logo
            /// </summary>
            OP_LOGO_SOURCE,
            /// <summary>
            /// EDEN logo
            /// </summary>
            OP_LOGO_EDEN
        }

        /// <summary>
        /// Operator Profile Types
        /// </summary>
        public enum OPProfileType
        {
            /// <summary>
            /// Profile type 0, for internal usage
            /// </summary>
            OP_PROFILE_TYPE_0,
            /// <summary>
            /// Profile type 1, for internal usage
            /// </summary>
            OP_PROFILE_TYPE_1,
            /// <summary>
            /// Profile type 2, for internal usage
            /// </summary>
            OP_PROFILE_TYPE_2,
        }

        /// <summary>
        /// Antenna Modes
        /// Check \ref tv_tvmode_get_default_antennamode() for more information
        /// </summary>
        public enum AntennaMode
        {
            /// <summary>
            /// Invalid/Unknown antenna mode
            /// </summary>
            ANTENNA_MODE_UNDEFINED = -1,
            /// <summary>
            /// Air antenna
            /// </summary>
            ANTENNA_MODE_AIR,
            /// <summary>
            /// Cable antenna
            /// </summary>
            ANTENNA_MODE_CABLE,
            /// <summary>
            /// Satellite antenna
            /// </summary>
            ANTENNA_MODE_SATELLITE,
            /// <summary>
            /// Max antenna mode
            /// </summary>
            ANTENNA_MODE_MAX
        }

        /// <summary>
        /// Possible Service Modes configured for the profile
        /// </summary>
        public enum ServiceMode
        {
            /// <summary>
            /// Unknown/Invalid Service Mode
            /// </summary>
            SERVICE_MODE_UNKNOWN = -1,
            /// <summary>
            /// ATSC service mode
            /// </summary>
            SERVICE_MODE_ATSC,
            /// <summary>
            /// DVB service mode
            /// </summary>
            SERVICE_MODE_DVB,
            /// <summary>
            /// ISDB service mode
            /// </summary>
            SERVICE_MODE_ISDB,
            /// <summary>
            /// Freesat service mode
            /// </summary>
            SERVICE_MODE_FREESAT,
            /// <summary>
            /// Canadigital service mode
            /// </summary>
            SERVICE_MODE_CANALDIGITAL_SAT,
            /// <summary>
            /// Tivusat service mode
            /// </summary>
            SERVICE_MODE_TIVUSAT,
            /// <summary>
            /// Canal digital mode
            /// </summary>
            SERVICE_MODE_CD_TVV_TELESAT,
            /// <summary>
            /// Astra mode
            /// </summary>
            SERVICE_MODE_ASTRA_192E,
            /// <summary>
            /// Digital plus mode
            /// </summary>
            SERVICE_MODE_DIGITAL_PLUS,
            /// <summary>
            /// Dsmart mode
            /// </summary>
            SERVICE_MODE_DSMART,
            /// <summary>
            /// Digiturk mode
            /// </summary>
            SERVICE_MODE_DIGITURK,
            /// <summary>
            /// Fransat mode
            /// </summary>
            SERVICE_MODE_FRANSAT,
            /// <summary>
            /// Freeview NZ service mode
            /// </summary>
            SERVICE_MODE_FREEVIEWNZ_SAT,
            /// <summary>
            /// NC plus mode
            /// </summary>
            SERVICE_MODE_NC_PLUS,
            /// <summary>
            /// NNK mode
            /// </summary>
            SERVICE_MODE_NNK,
            /// <summary>
            /// Skylink mode
            /// </summary>
            SERVICE_MODE_SKYLINK,
            /// <summary>
            /// Airtel mode
            /// </summary>
            SERVICE_MODE_AIRTEL,
            /// <summary>
            /// HD Austria mode
            /// </summary>
            SERVICE_MODE_HD_AUSTRIA,
            /// <summary>
            /// OTAU mode
            /// </summary>
            SERVICE_MODE_OTAU,
            /// <summary>
            /// CI Plus Operator 1 mode
            /// </summary>
            SERVICE_MODE_CIOP1,
            /// <summary>
            /// CI Plus Operator 2 mode
            /// </summary>
            SERVICE_MODE_CIOP2,
            /// <summary>
            /// Nagsam operator 1 mode
            /// </summary>
            SERVICE_MODE_NAGSAM_OP1,
            /// <summary>
            /// Nagsam operator 2 mode
            /// </summary>
            SERVICE_MODE_NAGSAM_OP2,
            /// <summary>
            /// Nagsam operator 3 mode
            /// </summary>
            SERVICE_MODE_NAGSAM_OP3,
            /// <summary>
            /// Nagsam operator 4 mode
            /// </summary>
            SERVICE_MODE_NAGSAM_OP4,
            /// <summary>
            /// DVBNT mode
            /// </summary>
            SERVICE_MODE_DVBNT,
            /// <summary>
            /// Magyarorszag mode
            /// </summary>
            SERVICE_MODE_MAGYARORSZAG,
            /// <summary>
            /// Max Service mode
            /// </summary>
            SERVICE_MODE_MAX
        }

        /// <summary>
        /// Operator Profile data
        /// </summary>
        public struct OperatorProfileData
        {
            /// <summary>
            /// ID of the profile i.e. 1, 2, 3, etc.
            /// </summary>
            public byte profileId;
            /// <summary>
            /// Operator Profile type
            /// </summary>
            public OPProfileType profileType;
            /// <summary>
            /// Name of the profile
            /// </summary>
            public string name;
            /// <summary>
            /// List of supported antenna modes
            /// </summary>
            public List<AntennaMode> supportedAntennaModes;
            /// <summary>
            /// currently selected antenna mode for this profile
            /// </summary>
            public AntennaMode antennaMode;
            /// <summary>
            /// value of the service mode
            /// </summary>
            public ServiceMode serviceMode;
            /// <summary>
            /// value of the SlotID
            /// </summary>
            public byte slotId;
            /// <summary>
            /// contains Antenna and Service mode.
            /// </summary>
            public TvMode tvMode;
            /// <summary>
            /// launcher position
            /// </summary>
            public int launcher_position;
            /// <summary>
            /// file path for launcher logo
            /// </summary>
            public string launcher_logo_path;
            /// <summary>
            /// file path for guide logo
            /// </summary>
            public string guide_logo_path;
            /// <summary>
            /// file path for source logo
            /// </summary>
            public string source_logo_path;
            /// <summary>
            /// that defines whether it is an active profile or not.
            /// </summary>
            public bool active;
            /// <summary>
            /// that defines the UUID of the profile.
            /// </summary>
            public string m_uuid;
        }

        /// <summary>
        /// Same privilege check as in API, run once when OperatorProfile is first used.
        /// </summary>
        internal class CAPrivilegeCheck
        {
            public CAPrivilegeCheck()
            {
                string selfPrivilegeAppPath = "";
                string myuid = "";
                string zero = "";

                try
                {
                    if (Cynara.CynaraInitialize(false) != 0)
                    {
                        Log.Info("Tizen.TV.Security.CA", "Failed to initialize Cynara API");
                    }
                    try { selfPrivilegeAppPath = File.ReadAllText("/proc/self/attr/current"); }
                    catch (IOException) { selfPrivilegeAppPath = ""; } // a host without a security module has no label: the check runs unlabelled
                    myuid = Cynara.GetUid();

                    // Check if application has privilege to call the API
                    if (Cynara.CynaraCheck(selfPrivilegeAppPath, zero, myuid, "http://tizen.org/privilege/internal/default/platform") == 2)
                    {
                        Log.Info("Tizen.TV.Security.CA", "Cynara Privilege Check success : App has privilege");
                    }
                    else
                    {
                        Log.Info("Tizen.TV.Security.CA", "Cynara Privilege Check success : App doesn't have privilege");
                        throw new MethodAccessException("http://tizen.org/privilege/internal/default/platform");
                    }
                    Cynara.CynaraFinish();
                }
                catch (ObjectDisposedException ex)
                {
                    Log.Info("Tizen.TV.Security.CA", "Failed to initialize Cynara API : Failed to perform privilege check, exception:" + ex);
                    throw new MethodAccessException("http://tizen.org/privilege/internal/default/platform", ex);
                }
            }
        }
        static OperatorProfile()
        {
            CAPrivilegeCheck privCheck = new CAPrivilegeCheck();
        }

        /// <summary>
        /// Retrieves the Logo data path for Guide, Source or Eden application
        /// </summary>
        /// <param name="type">copy of type member</param>
        /// <param name="path">pointer to path member</param>
        /// <param name="name">pointer to name member</param>
        /// <returns>return true when successful</returns>
        public unsafe bool GetOperatorLogo(OPLogoType type, out string path, out string name)
        {
            char* epath = null;
            char* ename = null;

            path = null;
            name = null;

            // Native fills its second out argument into ename and its third into epath.
            bool ret = Interop.Internal.ca_op_profile_get_logo((int)type, out ename, out epath);
            if (ret)
            {
                // The names are crossed: path is taken from ename and name from epath. Both
                // strings are copied before the native memory is released.
                path = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)ename);
                name = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)epath);
                // This release happens only when the call succeeded. On failure, path and name
                // stay null.
                Interop.Internal.ca_op_profile_release_logo_mem(ename, epath);
                Log.Info("Tizen.TV.Security.CA", "GetOperatorLogo path: " + path);
                Log.Info("Tizen.TV.Security.CA", "GetOperatorLogo name: " + name);
            }
            Log.Info("Tizen.TV.Security.CA", "GetOperatorLogo returning: " + ret);
            return ret;
        }

        /// <summary>
        /// Selects the next source and gets its logo path and file name.
        /// </summary>
        /// <param name="path">pointer to var, which receives formatted logo path string</param>
        /// <param name="name">pointer to var, which receives formatted logo file name</param>
        /// <returns>operation result</returns>
        public unsafe bool SelectNextSource(out string path, out string name)
        {
            char* epath = null;
            char* ename = null;

            path = null;
            name = null;

            // Same pointer pairing as GetOperatorLogo, with path copied from ename and name from
            // epath.
            bool ret = Interop.Internal.ca_op_profile_select_next_source(out ename, out epath);
            if (ret)
            {
                path = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)ename);
                name = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)epath);
                // This runs after both strings have been copied, so the returned values stay valid
                // after the native buffers are freed.
                Interop.Internal.ca_op_profile_release_next_source_mem(ename, epath);
                Log.Info("Tizen.TV.Security.CA", "SelectNextSource path: " + path);
                Log.Info("Tizen.TV.Security.CA", "SelectNextSource name: " + name);
            }
            Log.Info("Tizen.TV.Security.CA", "SelectNextSource returning: " + ret);
            return ret;
        }

        /// <summary>
        /// Get information about installed profiles.
        /// </summary>
        /// <param name="profiles">Operator profile data read from the system</param>
        /// <returns>Returns true for success, false otherwise</returns>
        public unsafe bool GetInstalledOperatorProfiles(out List<OperatorProfileData> profiles)
        {
            bool ret = false;
            operator_profile_data* operator_profiles = null;
            // The list is created before the native call, so callers get an empty list, not null,
            // when the call fails.
            profiles = new List<OperatorProfileData>();

            ret = Interop.Internal.ca_op_profile_get_installed_operator_profiles_v2(out operator_profiles, out int numberOfOpProfiles);
            if (ret == true)
            {
                // The array only holds the marshaled copies for this loop. A count of zero or less
                // skips the loop, and the release still runs.
                operator_profile_data[] opProfile = new operator_profile_data[numberOfOpProfiles];

                for (int i = 0; i < numberOfOpProfiles; i++)
                {
                    OperatorProfileData profileData = new OperatorProfileData();
                    // The native result is a contiguous array, so the address of element i is base
                    // + i * sizeof(struct). For example, with a 64-byte struct, element 2 starts
                    // at byte 128.
                    IntPtr ptr = new IntPtr((byte*)operator_profiles + i * sizeof(Interop.operator_profile_data));
                    opProfile[i] = (Interop.operator_profile_data)System.Runtime.InteropServices.Marshal.
                                        PtrToStructure(ptr, typeof(Interop.operator_profile_data));

                    profileData.profileId = opProfile[i].profileId;
                    profileData.profileType = (OperatorProfile.OPProfileType)opProfile[i].profileType;
                    // The name is UTF-16 of name_length characters. It is not a null-terminated
                    // ANSI string like the paths.
                    profileData.name = System.Runtime.InteropServices.Marshal.PtrToStringUni
                                            ((IntPtr)opProfile[i].name, (int)opProfile[i].name_length);

                    profileData.supportedAntennaModes = new List<AntennaMode>();

                    // Only the first numberOfSupportedAntennaModes entries are read. Each value is
                    // cast without range checking, so unknown values pass through as undeclared
                    // enum values.
                    for (int j = 0; j < opProfile[i].numberOfSupportedAntennaModes; j++)
                    {
                        AntennaMode antennaMode = (AntennaMode)opProfile[i].supportedAntennaModes[j];
                        profileData.supportedAntennaModes.Add(antennaMode);
                    }

                    profileData.antennaMode = (AntennaMode)opProfile[i].antennaMode;
                    profileData.serviceMode = (ServiceMode)opProfile[i].serviceMode;
                    profileData.slotId = opProfile[i].slotId; // Slot id where the card is present
                    // TvMode uses the TVService enum types, which are separate from this class's
                    // AntennaMode and ServiceMode even when the names match.
                    profileData.tvMode = new TvMode();
                    profileData.tvMode.antennaMode = (Broadcast.TVService.Types.AntennaMode)opProfile[i].tvMode.antennaMode;
                    profileData.tvMode.serviceMode = (Broadcast.TVService.Types.ServiceMode)opProfile[i].tvMode.serviceMode;
                    profileData.launcher_position = opProfile[i].launcher_position;
                    profileData.launcher_logo_path = System.Runtime.InteropServices.Marshal.PtrToStringAnsi
                                                        ((IntPtr)opProfile[i].launcher_logo_path);
                    profileData.guide_logo_path = System.Runtime.InteropServices.Marshal.PtrToStringAnsi
                                                        ((IntPtr)opProfile[i].guide_logo_path);
                    profileData.source_logo_path = System.Runtime.InteropServices.Marshal.PtrToStringAnsi
                                                        ((IntPtr)opProfile[i].source_logo_path);
                    // Any nonzero native value counts as active.
                    profileData.active = (opProfile[i].active != 0);
                    profileData.m_uuid = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)opProfile[i].UUID);
                    profiles.Add(profileData);
                    
                }
                // All strings are copied before this point. The native array and its buffers must
                // not be touched after release.
                Interop.Internal.ca_op_profile_release_installed_operator_profiles_mem_v2(operator_profiles, numberOfOpProfiles);
                Log.Info("Tizen.TV.Security.CA", "GetInstalledOperatorProfiles number of installed profiles: " + profiles.Count);
            }
            Log.Info("Tizen.TV.Security.CA", "GetInstalledOperatorProfiles returning: " + ret);
            return ret;
        }

    }
}
