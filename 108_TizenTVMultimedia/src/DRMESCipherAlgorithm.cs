namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// This enumeration defines the various forms of cipher encryption and decryption.
    /// </summary>
    public enum DRMESCipherAlgorithm
    {
        /// <summary>
        /// Unknown algorithm
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// RC4 algorithm
        /// </summary>
        Rc4,

        /// <summary>
        /// AES128 in CTR encrypt/decrypt mode
        /// </summary>
        Aes128CTR,

        /// <summary>
        /// AES128 in CBC encrypt/decrypt mode
        /// </summary>
        Aes128CBC
    }
}
