/*
 * Declares a single callback that receives a process, a function name and a Bundle.
 */
using Tizen.Applications;

namespace Tizen.TV.Service.ViewPlugin.Common
{
    public interface IReceived
    {
        void Received(string process, string funcName, Bundle data);
    }
}
