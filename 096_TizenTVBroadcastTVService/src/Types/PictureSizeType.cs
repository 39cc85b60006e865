/*
 * Picture size choices numbered implicitly from P16x9 = 0 to P24x10 = 16, with the WSS members
 * holding 8 to 14.
 */
using System;

namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Picture Size Type
    /// </summary>
    public enum PictureSizeType
    {
        P16x9,
        Zoom,
        Custom,
        P4x3,
        Normal21x9,
        Auto21x9,
        Caption21x9,
        OriginalRatio,
        WSS4x3,
        WSS16x9,
        WSSZoom1,
        WSSZoom1DN,
        WSSZoom2,
        WSSWidezoom,
        WSS14x9,
        P32x9,
        P24x10
    }
}
