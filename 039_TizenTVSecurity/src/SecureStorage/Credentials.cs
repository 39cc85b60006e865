namespace Tizen.TV.Security.SecureStorage
{
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel;

    /// <summary>
    /// Structure of securestorage credentials.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    [Description("@So : libsecurestorage-client.so@Function : get_size_of_ss_credential_s")]
    public struct Credentials
    {
        /// <summary>
        /// Structure of Version Info.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        [Description("@So : libsecurestorage-client.so@Function : get_size_of_version_info")]
        public struct ver_info
        {
            /// <summary>
            /// Major version
            /// </summary>
            public uint ver_major;

            /// <summary>
            /// Minor version
            /// </summary>
            public uint ver_minor;
        }

        /// <summary>
        /// Structure of version info.
        /// </summary>
        public ver_info version;

        /// <summary>
        /// Module ID
        /// </summary>
        public uint module_id;

        /// <summary>
        /// System UUID1
        /// </summary>
        public ulong UUID1;

        /// <summary>
        /// System UUID2
        /// </summary>
        public ulong UUID2;
    }
}
