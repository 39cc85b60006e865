using System;

namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Rectangle Size
    /// </summary>
    public enum RectangleSize
    {
        /// <summary>
        /// Values are implicit from PIPSmall = 0. Defalut is 8 and Custom is 9, and the two PC
        /// sizes come last at 10 and 11, so insert new members only after PC4x3.
        /// </summary>
        PIPSmall, ///< TV Display Menu: Pip size Small
        PIPMedium, ///< TV Display Menu: Pip size Medium
        PIPLarge, ///< TV Display Menu: Pip size Large
        PIPDoubleSmall, ///< TV Display Menu: Pip size Double Small Vertical
        PIPDoubleSmall2, ///< TV Display Menu: Pip size Double Small Horizontal
        PIPDoubleLarge, ///< TV Display Menu: Pip size Double Large
        PIG, ///< TV Display Menu: Pip size PIG
        PIPPOP, ///< TV Display Menu: Pip size PoP
        Defalut, ///< TV Display Menu: Pip size Default
        Custom, ///< TV Display Menu: Pip size Custom
        WidePC, ///< TV Display Menu: PC size Wide 16:9
        PC4x3, ///< TV Display Menu: PC size 4:3
    }
}
