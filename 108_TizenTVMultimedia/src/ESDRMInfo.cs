namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Holds the DRM(Digital Rights Management)&amp; CAS(Conditional Access System) information.
    /// </summary>
    public struct ESDRMInfo
    {
        /// <summary>
        /// Outbuffer gst memory.
        /// </summary>
        public int handle;

        /// <summary>
        /// The elements of encrypt/decrypt algorithm.
        /// </summary>
        public DRMESCipherAlgorithm algorithm;

        /// <summary>
        /// The type of media_format.
        /// </summary>
        public DRMESMediaFormat format;

        /// <summary>
        /// Process phase during the decryption process.
        /// </summary>
        public DRMESCipherPhase phase;

        /// <summary>
        /// The identity of encrypted key.For PlayReady, it will be set to XWmv file key ID.
        /// </summary>
        public byte[] kid;

        /// <summary>
        /// Input/Output buffer for decryption.
        /// </summary>
        public byte[] iv;

        /// <summary>
        /// Input buffer for get addition data from fmp4 stream.
        /// It's only used in CbcsCassandra case.
        /// </summary>
        public ESFmp4Data? subFmp4Data;

        /// <summary>
        /// Input buffer for multi subsample PES.
        /// It's only used in WidevineCassandra case.
        /// </summary>
        public int[] splitOffsets;

        /// <summary>
        /// Flag of using out buffer for multi subsample PES.
        /// </summary>
        public bool useOutBuffer;

        /// <summary>
        /// Flag to indicate using pattern encryption
        /// </summary>
        public bool usePattern;

        /// <summary>
        /// Number of encrypted blocks for pattern encryption
        /// </summary>
        public uint cryptByteBlock;

        /// <summary>
        /// Number of skip blocks for pattern encryption
        /// </summary>
        public uint skipByteBlock;
    }
}
