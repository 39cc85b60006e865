using System.Collections.Generic;

namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Sort order for navigation lists, with values implicit from Default = 0.
    /// </summary>
    public enum NavigationSortMode
    {
        Default,
        BYNAmE, /// By Name
        IMCLOrder, /// IMCL List Order
        // Named by the CoBA engine's source and TV-service managers (120); they stand after the
        // last member so that no value above changes.
        All,
        ByNumberAsc,
    }
}
