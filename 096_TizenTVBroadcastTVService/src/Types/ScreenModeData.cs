using System;

namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Picture Size Menu: Screen Mode Type
    /// </summary>
    public enum ScreenModeData
    {
        /// <summary>
        /// Values are implicit from M16x9 = 0 up to M21x9 = 4, so reordering changes the numbers in
        /// use.
        /// </summary>
        M16x9, ///< Picture Size Menu: Screen Mode Type 16:9
        WideZoom, ///< Picture Size Menu: Screen Mode Type Wide Zoom
        Zoom, ///< Picture Size Menu: Screen Mode Type Zoom
        M4x3, ///< Picture Size Menu: Screen Mode Type 4:3
        M21x9, ///< Picture Size Menu: Screen Mode Type 21:9
    }
}
