namespace Tizen.TV.Security.DrmDecrypt
{
    /// <summary>
    ///  eDrmApiReturnType
    /// </summary>
    public enum eDrmApiReturnType
    {
        /// <summary>
        /// DRM_API_ERROR = -1
        /// </summary>
        DRM_API_ERROR = -1,
        /// <summary>
        /// DRM_API_SUCCESS = 0
        /// </summary>
        DRM_API_SUCCESS = 0,
    };
}
