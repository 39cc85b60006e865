using System;
using System.Collections.Generic;

namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Service List Type
    /// </summary>
    public enum ServiceListType
    {
        /// <summary>
        /// Displayable is 0 and is the default; DisplayableWithHidden is 2.
        /// </summary>
        Displayable,
        Navigable,
        DisplayableWithHidden
    }
}
