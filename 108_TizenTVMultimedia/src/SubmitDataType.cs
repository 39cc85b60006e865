namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Enumeration containing types of submitted data.
    /// </summary>
    public enum SubmitDataType
    {
        /// <summary>
        /// Clean data.
        /// </summary>
        CleanData = 0,

        /// <summary>
        /// Encrypted data.
        /// </summary>
        EncryptedData,

        /// <summary>
        /// Trust zone data.
        /// </summary>
        TrustZoneData
    }
}
