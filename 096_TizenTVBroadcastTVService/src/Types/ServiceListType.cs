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
        DisplayableWithHidden,
        // Named by the CoBA engine's source and TV-service managers (120); they stand after the
        // last member so that no value above changes.
        ALL,
        StbService,
        ToStoreTvs,
        // The name VRView (142) uses for the plain list.
        Idle = Displayable,
    }
}
