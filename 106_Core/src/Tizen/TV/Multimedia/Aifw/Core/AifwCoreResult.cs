namespace Tizen.TV.Multimedia.Aifw.Core
{
    /// <summary>
    /// Enumeration for aifw core result values.
    /// </summary>
    internal enum AifwCoreResult
    {
        /// <summary>
        /// Aifw core result, Success
        /// </summary>
        Success = 1,

        /// <summary>
        /// Aifw core result, Failed
        /// </summary>
        Fail = 0,
    }
}
