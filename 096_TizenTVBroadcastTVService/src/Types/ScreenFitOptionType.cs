using System;

namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Picture Size Menu: Screen Fit Type
    /// </summary>
    public enum ScreenFitOptionType
    {
        /// <summary>
        /// Values are implicit (Off = 0, On = 1, Auto = 2), so a default value reads as Off.
        /// </summary>
        Off,
        On,
        Auto
    }
}
