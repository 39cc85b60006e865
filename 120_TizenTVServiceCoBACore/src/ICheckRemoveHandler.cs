/*
 * Handler contract with Begin and End calls and a per-URL CheckRemove query that returns a
 * boolean.
 */
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    interface ICheckRemoveHandler
    {
        void Begin();
        void End();
        bool CheckRemove(string url);
    }
}
