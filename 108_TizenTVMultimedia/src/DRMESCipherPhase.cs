namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// This enumeration defines the phase of decrypt.
    /// </summary>
    public enum DRMESCipherPhase
    {
        /// <summary>
        /// Required only for centralized WRM host and native decrypt case 
        /// </summary>
        None,

        /// <summary>
        /// This phase is used for acquiring the decrypted content master key from the CAS/DRM agent based on key-id. 
        /// Decrypt_init method saves in interior the decrypted content master key and it can be use in the next update phases.
        /// </summary>
        Init,

        /// <summary>
        /// This phase is used for executing the decrypt process for a sample in restricted track. 
        /// As input fills original data and key-id. As output, plain-text data are acquired from CAS/DRM resource or directly with separate host.
        /// </summary>
        Update ,

        /// <summary>
        /// It indicates the final of decrypting movie file, at this time content key is deallocated. Decrypt_init is needed in the next decryption.
        /// </summary>
        Final
    }
}
