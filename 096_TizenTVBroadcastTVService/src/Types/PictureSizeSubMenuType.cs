using System;

namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Picture Size Sub Menu Type
    /// </summary>
    public enum PictureSizeSubMenuType
    {
        /// <summary>
        /// Values are implicit from AutoWide = 0, so reordering members changes their numbers.
        /// </summary>
        AutoWide,
        ScreenMode4x3,
        ScreenFit,
        ZoomPosition,
        Panorama,
        PictureSize
    }
}
