namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// An Enum specifying privilege check result.
    /// </summary>
    internal enum ResultOfPrivilegeCheck
    {
        /// <summary>
        /// Whether it has privilege is not certain.
        /// </summary>
        NotDecidedYet = 0,

        /// <summary>
        /// Privilege is allowed. It has privilege.
        /// </summary>
        Allowed = 1,

        /// <summary>
        /// Privilege is denied. It doesn't have privilege.
        /// </summary>
        Denied = 2
    }
}
