namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Holds the amount of data to encrypt/deencrypt.
    /// </summary>
    public struct ESSubsampleInfo
    {
        /// <summary>
        /// Total number of unencrypted bytes in the stream
        /// </summary>
        public uint bytesOfClearData;

        /// <summary>
        /// Total number of encrypted bytes in the stream.
        /// </summary>
        public uint bytesOfEncryptedData;
    }
}
