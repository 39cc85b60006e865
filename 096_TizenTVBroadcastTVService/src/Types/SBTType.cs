using System;

namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Subtitle Menu: SBT Type
    /// </summary>
    public enum SBTType
    {
        /// <summary>
        /// Values are implicit from 0, which places MAX at 2, after the two real types.
        /// </summary>
        Normal, ///< Subtitle Menu: SBT Type Normal
        HardOfHearing, ///< Subtitle Menu: SBT Type Hard of Hearing
        MAX, ///< Subtitle Menu: SBT Type Not Supported
    }
}
