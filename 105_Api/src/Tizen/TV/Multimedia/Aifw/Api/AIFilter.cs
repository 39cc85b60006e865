namespace Tizen.TV.Multimedia.Aifw.Api
{
    /// <summary>
    /// Filter property type
    /// </summary>
    public enum AiFilterPropertyType
    {
        None,
        /// <summary>
        /// Selects what the value pointer in SetFilterProperty carries.
        /// </summary>
        Enable,
        DetectionType,
    }
    /// <summary>
    /// Framework error code
    /// </summary>
    /// int32
    internal enum AifwApiResult
    {
        /// <summary>
        /// Success is 1 and Fail is 0, so a zero return means failure, unlike the C convention of
        /// zero for success.
        /// </summary>
        Success = 1,
        Fail = 0,
    }
}
