using System.Runtime.InteropServices;

namespace Tizen.TV.Broadcast.Pvr.Types
{
    /// @brief FastForward Type. it can be enabled bit wise operation
    public enum PsPlayForwardType : uint
    {
        /// @brief FastForward with 0 speed is not used in CNXT platform, Should not display.
        /// @brief No FastForward. In CNXT platform, it is same with ForwardNOne.
        ForwardNone = 0,
        /// @brief FastForward with 1X speed.
        Forward1X = 1,
        /// @brief FastForward with 2X speed.
        Forward2X = 2,
        /// @brief FastForward with 3X speed.
        Forward3X = 3,
        /// @brief FastForward with 4X speed.  It is not used in CNXT platform.
        Forward4X = 4,
        /// @brief FastForward with 5X speed.  It is not used in CNXT platform.
        Forward5X = 5,
        /// @brief FastForward with 6X speed.  It is not used in CNXT platform.
        Forward6X = 6,
        /// @brief FastForward with 7X speed.  It is not used in CNXT platform.
        Forward7X = 7,
        /// @brief FastForward with 1/2X speed
        Forward1Underline2X = 8,
        /// @brief FastForward with 1/4X speed
        Forward1Underline4X = 9,
        /// @brief FastForward with 1/8X speed
        Forward1Underline8X = 10,
        /// <summary>
        /// This takes the implicit value 11, one past the last forward speed, and the rewind speeds
        /// then start at 12, so the forward and rewind values never overlap within the one speed
        /// range.
        /// </summary>
        ForwardMax
    }

    /// @brief FastRewind Type.
    public enum PsPlayRewindType : uint
    {
        /// @brief FastRewind with 0 speed is not used in CNXT platform, Should not display.
        /// @brief No FastRewind. In CNXT platform, it is same with RewindNOne.
        RewindNone = 12,
        /// @brief FastRewind with 1X speed.
        Rewind1X = 13,
        /// @brief FastRewind with 2X speed.
        Rewind2X = 14,
        /// @brief FastRewind with 3X speed.
        Rewind3X = 15,
        /// @brief FastRewind with 4X speed.  It is not used in CNXT platform.
        Rewind4X = 16,
        /// @brief FastRewind with 5X speed.  It is not used in CNXT platform.
        Rewind5X = 17,
        /// @brief FastRewind with 6X speed.  It is not used in CNXT platform.
        Rewind6X = 18,
        /// @brief FastRewind with 7X speed.  It is not used in CNXT platform.
        Rewind7X = 19,
        /// @brief FastRewind with 1/2X speed
        Rewind1Underline2X = 20,
        /// @brief FastRewind with 1/4X speed
        Rewind1Underline4X = 21,
        /// @brief FastRewind with 1/8X speed
        Rewind1Underline8X = 22,
        /// <summary>
        /// This takes the implicit value 23, so the rewind codes cover 12 to 22 and sit just above
        /// the forward codes, which cover 0 to 10.
        /// </summary>
        RewindMax
    }

    /// @brief SKIP Type.
    public enum PsPlaySkipType : uint
    {
        /// @brief Play from the absolute time of the file.
        AbsPos = 0x00,     // SKIP_ABS
        /// @brief Play from time played currently by the file.
        OffsetPos = 0x01   // SKIP_OFFSET
    }
}
