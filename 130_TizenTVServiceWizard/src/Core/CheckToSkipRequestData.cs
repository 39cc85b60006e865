/*
 * Holds a request message made of version, featureVersion, step and seqNum fields plus a nested
 * Request. That Request pairs an action with a Data payload holding a direction string and a list
 * of strings.
 */
using System.Collections.Generic;

namespace Tizen.TV.Service.Wizard.Core
{
    internal class CheckToSkipRequestData
    {
        public double version { get; set; }
        public string featureVersion { get; set; }
        public string step { get; set; }
        public int seqNum { get; set; }
        public Request request { get; set; }

        internal class Request
        {
            public string action { get; set; }
            public Data data { get; set; }
        }

        internal class Data    
        {
            public string direction { get; set; }
            public List<string> list { get; set; }
        }
    }
}
