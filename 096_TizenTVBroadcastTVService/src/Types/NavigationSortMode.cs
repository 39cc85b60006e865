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
    }
}
