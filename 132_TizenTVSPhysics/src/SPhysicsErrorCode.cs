namespace Tizen.TV.SPhysics
{
    /// <summary>
    /// Enumeration for error code in SPhysics
    /// </summary>
    public enum SPhysicsErrorCode
    {
        /// <summary>
        /// The method documentation promises 0 for NoError and 1 for InvalidArgument, so these
        /// numeric values must stay fixed.
        /// </summary>
        NoError = 0,
        InvalidArgument = 1
    }
}
