/*
 * Event data with a parameter bundle, an integer handler key and a settable string response.
 */
using System;
using Tizen.Applications;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    public class BixbyActionRequestEventArgs : EventArgs
    {
        public Tizen.Applications.Bundle Parameters { get; set; }
        public int ActionHandlerKey { get; set; }
        public string Response { get; set; }
    }
}
