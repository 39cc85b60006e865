/*
 * Carries a received app control, the caller's app ID and an optional string map of its values.
 */
using System.Collections.Generic;

using Tizen.Applications;

namespace Tizen.TV.Service.CoBA.BPI
{
    public class AppControlEventArgs
    {
        public ReceivedAppControl receivedApp;

        public string CallerAppId { get; set; }
        public Dictionary<string, string> control = null;
    }
}
